/*
 * Plays an iTween event on obj from a button click; in toggle mode, clicks alternate between
 * tweenName and tweenName2 and can swap the button's sprites between the hide and show names.
 */
using UnityEngine;

public class nguiPlayTweenClick : MonoBehaviour
{

	public string tweenName;
	
	public bool isToggleAnim;
	public string tweenName2;
	
	bool internalSwitch;
	public GameObject obj;
	
	public bool toggleTexture;
	
	public UISprite mySprite;
	public string hideTexName = "btn_hide";
	public string showTexName = "btn_show";
	// Use this for initialization
	void Start ()
	{
		// Starts as true because Start also plays tweenName, so the first click plays tweenName2.
		internalSwitch = !internalSwitch;
		
		iTweenEvent.GetEvent(obj, tweenName).Play();
		
		// The button begins with the hide sprite, matching the state after tweenName.
		GetComponent<UIButton>().normalSprite = hideTexName;
			GetComponent<UIButton>().hoverSprite = hideTexName;
			GetComponent<UIButton>().pressedSprite = hideTexName;
	}
	
		
	// Update is called once per frame
	void Update ()
	{
	}
	
	void OnClick()
	{
		if (isToggleAnim)
		{
			if (internalSwitch)
			{
				iTweenEvent.GetEvent(obj, tweenName2).Play();
				internalSwitch = false;
				
				if (toggleTexture)
				{
					mySprite.spriteName = showTexName;
					GetComponent<UIButton>().normalSprite = showTexName;
					GetComponent<UIButton>().hoverSprite = showTexName;
					GetComponent<UIButton>().pressedSprite = showTexName;
				}
			}
			else
			{
				iTweenEvent.GetEvent(obj, tweenName).Play();
				internalSwitch = true;
				
				if (toggleTexture)
				{
				mySprite.spriteName = hideTexName;
					GetComponent<UIButton>().normalSprite = hideTexName;
					GetComponent<UIButton>().hoverSprite = hideTexName;
					GetComponent<UIButton>().pressedSprite = hideTexName;
				}
			}
		}
		else{
		
		// Without toggle mode, each click replays tweenName.
		iTweenEvent.GetEvent(obj, tweenName).Play();
		}
	}
}
