/*
 * Narrows x scale by the native-to-screen aspect ratio, e.g. 0.75 on a 16:9 screen.
 */
using UnityEngine;

public class GuiRatioFixer : MonoBehaviour 
{
	public float m_NativeRatio = 4f/3f;
	// Use this for initialization
	void Start () 
	{
		float screenRatio = (float)Screen.width / (float)Screen.height;
		
		Vector3 localScale = transform.localScale;
		localScale.x = localScale.x * (m_NativeRatio/screenRatio);
		transform.localScale = localScale;
	}
	
}
