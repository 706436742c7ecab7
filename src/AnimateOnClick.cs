using UnityEngine;

public class AnimateOnClick : MonoBehaviour {

	public UISpriteAnimation spriteToAnimate;
	public bool pingPong;
	private bool forward;

	// Use this for initialization
	void Start () {
		// Paused so nothing moves before the first tap.
		spriteToAnimate.Pause();
	}

	void OnClick() {
		if(pingPong)
		{
			// With pingPong, taps alternate between playing forward and reversing, starting with
			// forward.
			if(forward)
			{
				spriteToAnimate.Reverse();
			}
			else
			{
				spriteToAnimate.Play();
			}
			forward = !forward;
		}
		else
		{
			spriteToAnimate.Play();
		}
	}

	// Update is called once per frame
	void Update () {
	}
}
