using UnityEngine;
using MadLevelManager;

public class CheckResetGame : MonoBehaviour {

	public GameObject resetGamePopup;
	public string levelName;

	// Use this for initialization
	void Start () {
	
	}

	void OnClick()
	{
		// With saved progress the reset popup opens after 0.3 seconds; otherwise the level loads
		// straight away.
		if(PlayerPrefs.HasKey("progress"))
		{
			Invoke("ShowPopup",0.3f);
		}
		else
		{
			MadLevel.LoadLevelByName(levelName);
		}
	}

	void ShowPopup()
	{
		resetGamePopup.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
