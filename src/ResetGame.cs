using UnityEngine;
using MadLevelManager;

public class ResetGame : MonoBehaviour {

	// Use this for initialization
	void Start ()
	{
	
	}

	void OnClick(){
		// Clears all saved level progress in the Mad Level profile.
		MadLevelProfile.Reset ();
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
