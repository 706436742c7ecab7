/*
 * Pauses both sprite animations at start; each click replays the first one, and the first click
 * alone schedules awakeCaio, 0.7 seconds later, to start the second animation together with the
 * attached sound.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AnimateOnClick2 : MonoBehaviour {
	
	public UISpriteAnimation spriteToAnimate1;
	public UISpriteAnimation spriteToAnimate2;
	AudioSource caioYawn;
	int count;
	
	// Use this for initialization
	void Start () {
		spriteToAnimate1.Pause();
		spriteToAnimate2.Pause();
		caioYawn = this.GetComponent<AudioSource>();
		count = 0;
	}
	
	void OnClick() {
		count++;
		spriteToAnimate1.Play();
		// count keeps rising on later clicks, so awakeCaio is never scheduled twice.
		if(count == 1)
		{
			Invoke("awakeCaio",0.7f);
		}
	}
	
	void awakeCaio(){
		spriteToAnimate2.GetComponentInParent<UISprite>().spriteName = "P10_sprite_caio_yawn1";
		spriteToAnimate2.Play();
		caioYawn.Play();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
