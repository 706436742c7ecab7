using UnityEngine;

public class AnimateOnceOnClick : MonoBehaviour {
	
	public UISpriteAnimation spriteToAnimate;
	private bool isAnim;
	
	// Use this for initialization
	void Start () {
		spriteToAnimate.Pause();
		isAnim = false;
	}
	
	void OnClick() {

		// The flag is never cleared, so only the first tap plays the animation.
		if(!isAnim)
		{
			spriteToAnimate.Play();
			isAnim = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
