using UnityEngine;

public class ClickToContinue : MonoBehaviour {
	float timeStarted;
	public float timeout = 3.0f;
	public string strLvl = "<lvl to load>";

	// Use this for initialization
	void Start () {
		timeStarted = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		// timeout counts down in place, so it holds the time left, not the start value.
		timeout -= Time.deltaTime;
		if (timeout <= 0.0f || Input.anyKeyDown || (Input.GetButtonDown("Select"))) {
			// Needs 0.1 s since Start, so input held from the scene before does not skip the
			// screen at once.
			if (Time.time - timeStarted > 0.1f) { 
				Application.LoadLevel (strLvl);
			}
		}	
	}
}
