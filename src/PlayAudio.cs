/*
 * Plays every AudioSource on the object and treats the last one as narration. With narration on,
 * the others start at volume 0.04, and Update raises them by 0.01 per frame once two seconds past
 * the narration clip's length have gone by.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour
{
	private float startTime;
	private AudioSource read;
	private int n;
	private AudioSource[] AllAudioSources;
	private float volume;
	// Use this for initialization
	void Start ()
	{
		volume = 0.04f;
		AllAudioSources = gameObject.GetComponents<AudioSource> ();
		n = AllAudioSources.GetLength (0);
		read = AllAudioSources [n - 1];
		if (n == 1) {
			AllAudioSources [0].Play ();
			volume = 1.0f;
		} else {
			if (Globals.readToMe == 0) {
				volume = 1.0f;
				for (int i = 0; i < n - 1; i++) {
					AllAudioSources [i].Play ();
				}
			} else {
				// Narration starts one second after the others; at 0.01 per frame the background
				// takes 96 frames to climb from 0.04 to 1.
				AllAudioSources [n - 1].PlayDelayed (1.0f);
				for (int i = 0; i < n - 1; i++) {
					AllAudioSources [i].volume = volume;
					AllAudioSources [i].Play ();
				}	
			}
			startTime = Time.time;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		float t = Time.time;

		// increase volume 
		if (t - startTime > read.clip.length + 2f && volume < 1.0f) {
			volume = volume + 0.01f;
			for (int i = 0; i < n - 1; i++) {
				AllAudioSources [i].volume = volume;
			}
		}
	}
}
