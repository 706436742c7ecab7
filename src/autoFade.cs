using UnityEngine;

public class autoFade : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		Fader.Instance.FadeOut(1);
		// Repeats a short fade-out just after the one-second fade ends.
		Invoke("ensureFade", 1.1f);
	}
	
	void ensureFade()
	{
		Fader.Instance.FadeOut(.1f);	
	}
	
	
	// Update is called once per frame
	void Update () {
	
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
	
	}
}
