using UnityEngine;
using MadLevelManager;

public class DataManager : MonoBehaviour {


	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Marks the currently loaded level as completed in the Mad Level Manager profile.
	/// </summary>
	public static void beatCurrentLevel()
	{
		MadLevelProfile.SetCompleted(MadLevel.currentLevelName,true);
	}

	public static void beatCurrentLevel(string levelBeat)
	{
		MadLevelProfile.SetCompleted(levelBeat,true);
	}

	/// <summary>
	/// Passing false clears the completed mark.
	/// </summary>
	public static void beatCurrentLevel(string levelBeat,bool _state)
	{
		MadLevelProfile.SetCompleted(levelBeat,_state);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
