/*
 * Corrects an object's width for screen aspect, then grows it while the mouse hovers and shrinks
 * it back on exit, using timed coroutines. For example, on a 16:9 screen with the 4:3 native
 * ratio, X scales by 1.333/1.778 = 0.75.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; // List


public class MouseOverGrow : MonoBehaviour {

	Vector3 origScale;
	bool fIsMouseOver; 
	public float resizeFactor = 1.3f;
	public float resizeRate = 0.1f;
	public  float m_NativeRatio = 4.0f/3.0f;
	// Use this for initialization
	void Start () {
		float ratio = (float)Screen.width / (float)Screen.height;
		Vector3 newsize = transform.localScale;
		newsize.x *= m_NativeRatio / ratio;
		transform.localScale = newsize;

		// Captured after the aspect correction, so hover scaling multiplies the corrected size.
		origScale = transform.localScale;
	}
		
	void Update () {
	}

	public void OnMouseEnter () {
		fIsMouseOver = true;
		StartCoroutine("ScaleUp");
	}

	public void OnMouseExit() {
		fIsMouseOver = false;
		StartCoroutine("ScaleDown");
	}

	IEnumerator ScaleUp() {
		float timeStarted = Time.time ;
		float newScale;
		// The loop ends if the mouse leaves, so it yields to ScaleDown. Otherwise it runs
		// resizeRate seconds, though the last frame may stop short of the full resizeFactor.
		while (fIsMouseOver && Time.time - timeStarted <= resizeRate) {
			newScale = Mathf.Lerp(1.0f, resizeFactor, (Time.time - timeStarted) / resizeRate);
			gameObject.transform.localScale = origScale * newScale;
			yield return 0;
		}

	}


	IEnumerator ScaleDown() {
		float timeStarted = Time.time ;
		float newScale;
		while (!fIsMouseOver && Time.time - timeStarted <= resizeRate) {
			// Shrinking always starts from resizeFactor, whatever scale ScaleUp had reached.
			newScale = Mathf.Lerp(resizeFactor, 1.0f , (Time.time - timeStarted) / resizeRate);
			gameObject.transform.localScale = origScale * newScale;
			yield return 0;
		}
		
	}

	
}
