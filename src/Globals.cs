using UnityEngine;

public class Globals : MonoBehaviour {
	public static int readToMe;

	// Use this for initialization
	void Start () {
	
	}

	void Awake() {

		// The setting defaults to 1 when no ReadToMe preference is saved. Awake runs before any
		// Start.
		if (PlayerPrefs.HasKey ("ReadToMe")) {
			readToMe= PlayerPrefs.GetInt("ReadToMe");

		} else {
			readToMe = 1;
		}


	}

	// Update is called once per frame
	void Update () {
	
	}
}
