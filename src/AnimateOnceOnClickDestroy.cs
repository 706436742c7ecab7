/*
 * A click plays the sprite animation and its sound once; after that, Update destroys this object
 * as soon as the animation stops playing.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AnimateOnceOnClickDestroy : MonoBehaviour {
	
	public UISpriteAnimation spriteToAnimate;
	public AudioSource audio;
	private bool isPlay;

	// Use this for initialization
	void Start () 
	{
		spriteToAnimate.Pause();
		isPlay = false;
	}
	
	void OnClick() 
	{
		if(!isPlay)
		{
			spriteToAnimate.Play();
			audio.Play();
			isPlay = true;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// isPlay keeps this check from destroying the object before the first click.
		if(!spriteToAnimate.isPlaying && isPlay)
		{
			Destroy(this.gameObject);
		}
	}
}
