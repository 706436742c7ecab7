/*
 * On click, swaps the sprite's atlas, starting sprite and animation frame prefix, then rebuilds
 * the frame list and plays; clicks are ignored while it plays.
 */
using UnityEngine;

public class SwitchAnimClick2 : MonoBehaviour
{
	public UIAtlas newAtlas;
	
	private UIAtlas origAtlas;
	
	public string newSpriteName;
	
	private UISprite origSpriteName;

	private string origNamePrefix;
	
	public string newNamePrefix;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnClick ()
	{
		if (!GetComponent<UISpriteAnimation>().isPlaying)
		{
			GetComponent<UISpriteAnimation>().namePrefix = newNamePrefix;
			
			GetComponent<UISprite>().atlas = newAtlas;
			GetComponent<UISprite>().spriteName = newSpriteName;
			
			// Rebuilding after the prefix change makes the frames come from the new atlas.
			GetComponent<UISpriteAnimation>().RebuildSpriteList();
			GetComponent<UISpriteAnimation>().Play();
		}
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
