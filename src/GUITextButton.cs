using UnityEngine;

public class GUITextButton : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	/// <summary>
	/// Name of the controller method that SendMessage calls on press.
	/// </summary>
	public string strAction = "<Set message>";
	public Color origColor = Color.white;
	public Color highlightColor = Color.green;

	public void OnMouseEnter() 
	{
		// Hover colour. It is restored to origColor when the pointer leaves.
		guiText.material.color = highlightColor;
	}
	public void OnMouseExit() 
	{
		guiText.material.color = origColor;
	}
	public void OnMouseDown() 
	{
		Globals.controller.SendMessage(strAction);
	}
}
