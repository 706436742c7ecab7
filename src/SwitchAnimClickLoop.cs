/*
 * Loops a normal sprite animation and, on click, plays a switch animation once before returning to
 * the normal loop; isSwitch records which sequence runs, and Update watches for each one's last
 * frame.
 */
using UnityEngine;

public class SwitchAnimClickLoop : MonoBehaviour
{

	public UISpriteAnimation animation;
	public UISprite sprite;
	
	public string spriteNormalPrefix;
	public string spriteNormalStart;
	public string spriteNormalEnd;
	
	public string spriteSwitchPrefix;
	public string spriteSwitchStart;
	public string spriteSwitchEnd;
	
	
	private bool isSwitch;
	// Use this for initialization
	void Start ()
	{
		sprite.spriteName = spriteNormalStart;
		animation.namePrefix = spriteNormalPrefix;
		
		isSwitch = false;
	
	}
	
	
	void OnClick()
	{
		// Clicks during the switch sequence are ignored until it reaches its end frame.
		if (!isSwitch)
		{
			sprite.spriteName = spriteSwitchStart;
			animation.namePrefix = spriteSwitchPrefix;
			
			animation.ResetToBeginning();
			isSwitch = true;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		if (!isSwitch)
		{
			// Restarts the normal sequence on its last frame so it keeps looping.
			if (sprite.spriteName == spriteNormalEnd)
			{
				animation.ResetToBeginning();
			}
		}
		
		if (isSwitch)
		{
			if (sprite.spriteName == spriteSwitchEnd)
			{
				//loop back to normal
				sprite.spriteName = spriteNormalStart;
				animation.namePrefix = spriteNormalPrefix;
				
				animation.ResetToBeginning();
				isSwitch = false;
			}
		}
	
	}
}
