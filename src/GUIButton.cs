/*
 * Runs on-screen controls, choosing each action by the object's name. Update greys the texture to
 * 0.2 when disabled and brightens it to 0.5 when re-enabled, changing color only on a transition;
 * clicks do nothing while disabled.
 */
using UnityEngine;

public class GUIButton : MonoBehaviour
{
	// Use this for initialization
	void Start () 
	{
		Globals.Init();
	}
	
	// Update is called once per frame
	void Update () 
	{
		bool fDisable = false;
		bool fEnable = false;
		if( Globals.board.IsDialogShowing() )
		{
			fDisable = true;
		}
		else if( name == "btnFF" )
		{
			// Fast-forward works only while playing and not rewind-only.
			fDisable = fEnabled && ( !Globals.controller.IsPlaying() || Globals.controller.IsRewindOnly() );
			fEnable = !fEnabled && Globals.controller.IsPlaying();
		}
		else if( Globals.controller.IsRewindOnly() )
		{
			if( name == "btnPlay" || name == "btnPause" ) fDisable = true;
			else fEnable = true;
		}
		else if( !Globals.controller.IsRewindOnly() )
		{
			fEnable = true;
		}

		if( fEnabled && fDisable )
		{
			GUITexture gt = (GUITexture)GetComponent(typeof(GUITexture));
			gt.color = new Color(0.2f, 0.2f, 0.2f, 1f);
			fEnabled = false;
		}
		else if( !fEnabled )
		{
			if( fEnable )
			{
				GUITexture gt = (GUITexture)GetComponent(typeof(GUITexture));
				gt.color = new Color(0.5f, 0.5f, 0.5f, 1f);
				fEnabled = true;
			}
		}
	}
	/// <summary>
	/// Click feedback plays only when the controller accepts the command; releasing btnFF just
	/// restores normal speed.
	/// </summary>
	void OnMouseUp() 
	{
		if( fEnabled )
		{
			bool fValidCommand = false;
			if( name == "btnPause" )
			{
				// Pauses when playing, resumes when paused.
				fValidCommand = Globals.controller.SetPause(Globals.controller.IsPlaying());
			}
			else if( name == "btnPlay" )
			{
				fValidCommand = Globals.controller.SetPause( false );
			}
			else if( name == "btnRewind" )
			{
				fValidCommand = Globals.controller.Rewind();
			}
			else if( name == "btnExit" )
			{
				Globals.controller.ResetTime();
				Application.LoadLevel("MainMenu");
				fValidCommand = true;
			}
			else if( name == "btnFF" )
			{
				Globals.controller.SetNormalSpeed();
			}
			
			if( fValidCommand ) 
			{
				Globals.controller.DoClick();
			}
		}
	}
	/// <summary>
	/// btnFF runs fast only while held; release or leaving the button restores normal speed.
	/// </summary>
	void OnMouseDown() 
	{
		if( fEnabled )
		{
			if( name == "btnFF" )
			{
				Globals.controller.SetFastSpeed();
			}
		}
	}
	void OnMouseExit() 
	{
		if( name == "btnFF" )
		{
			Globals.controller.SetNormalSpeed();
		}
	}
	public bool fEnabled = true;
}
