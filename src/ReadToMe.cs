/*
 * Narration toggle button: Start shows the sprite matching Globals.readToMe, and each click flips
 * that flag between 0 and 1, saves it under the ReadToMe preference and swaps the sprite.
 */
using UnityEngine;

public class ReadToMe : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
		
		if (Globals.readToMe == 0) {
			gameObject.GetComponent<UISprite> ().spriteName = "btn_narration_off";
		} else {
			gameObject.GetComponent<UISprite> ().spriteName = "btn_narration_on";
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void OnClick ()
	{
		if (Globals.readToMe == 0) {
			Globals.readToMe = 1;
			PlayerPrefs.SetInt ("ReadToMe", 1);
			gameObject.GetComponent<UISprite> ().spriteName = "btn_narration_on";

		} else {
			Globals.readToMe = 0;
			PlayerPrefs.SetInt ("ReadToMe", 0);
			gameObject.GetComponent<UISprite> ().spriteName = "btn_narration_off";
		}
	}
}
