/*
 * Toggles between two cameras with a timed cross-fade. swap records which camera is current and
 * inProgress blocks a second fade, so a call during a fade only flips the two cameras instantly.
 */
using UnityEngine;
using System.Collections;

public class CrossFadeProExample : MonoBehaviour
{
	public float fadeTime = 2.0f;
	public Camera camera1;
	public Camera camera2;
	private bool inProgress;
	private bool swap;

	// Use this for initialization
	void Start ()
	{
		camera2.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void makeMeFade ()
	{
		StartCoroutine (DoFade ());
	}

	IEnumerator DoFade ()
	{
		if (inProgress) {
			swap = !swap;
			if (!swap) {
				camera2.enabled = false;
				camera1.enabled = true;
			} else {
				camera2.enabled = true;
				camera1.enabled = false;
			}
			yield break;
		}
		inProgress = true;
		swap = !swap;
	
		camera1.enabled = true;
		camera2.enabled = true;
		// When swap is true the fade runs from camera1 to camera2, otherwise back; both cameras
		// stay enabled until it ends.
		yield return StartCoroutine (ScreenWipe.use.CrossFadePro (swap ? camera1 : camera2, swap ? camera2 : camera1, fadeTime));
		if (!swap) {
			camera2.enabled = false;
		}
		inProgress = false;

	}
}
