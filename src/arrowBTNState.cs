/*
 * At start, shows an arrow button as disabled and strips its level loading and click sound when it
 * is on the very first page, or when it is flagged disabled and the current level isn't completed;
 * clicking can also mark the current level beaten.
 */
using UnityEngine;

public class arrowBTNState : MonoBehaviour
{
	public enum turnDirection
	{
		turnLeft,
		turnRight
	}
	public turnDirection directionToTurn;
	public bool btnDisabled;
	public string disabledName;

	
	public bool veryFirstPage;
	
	public bool autoBeatLevel;
	// Use this for initialization
	void Start ()
	{
		if (veryFirstPage)
		{
			GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
			GetComponent<UIButton>().normalSprite = disabledName;
			GetComponent<UIButton>().hoverSprite = disabledName;
			GetComponent<UIButton>().pressedSprite = disabledName;
			// Once these components are removed, clicking the button neither loads a level nor
			// plays a sound.
			Destroy(GetComponent<LoadLevelOnClick>());
			Destroy(GetComponent<UIPlaySound>());
		}
		else
		{
			//if level not beaten
			if (!MadLevelManager.MadLevelProfile.IsCompleted(MadLevelManager.MadLevel.currentLevelName))
			{
				if (btnDisabled)
				{
					
					GetComponent<UIButton>().state = UIButtonColor.State.Disabled;
					GetComponent<UIButton>().normalSprite = disabledName;
					GetComponent<UIButton>().hoverSprite = disabledName;
					GetComponent<UIButton>().pressedSprite = disabledName;
					Destroy(GetComponent<LoadLevelOnClick>());
					Destroy(GetComponent<UIPlaySound>());
				}	
			}
		}
	
	}
	
	void OnClick()
	{
		if (autoBeatLevel)
		{
			DataManager.beatCurrentLevel();
		}
	}
	// Update is called once per frame
	void Update ()
	{
		
	}
}
