/*
 * Pauses the listed sprite animations at start and, on the first click only, plays them all after
 * delayTime seconds.
 */
using UnityEngine;

public class delayAndPlayAnim : MonoBehaviour
{
	public float delayTime;
	
	public GameObject[] OBJSToPlay;
	
	private bool played;
	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < OBJSToPlay.Length; i++) 
		{
			OBJSToPlay[i].GetComponent<UISpriteAnimation>().Pause();
		}
	}
	
		
	// Update is called once per frame
	void Update ()
	{
	}
	
	void playAnim()
	{
		for (int i = 0; i < OBJSToPlay.Length; i++) 
		{
			OBJSToPlay[i].GetComponent<UISpriteAnimation>().Play();
		}
	}
	
	void OnClick()
	{
		if (!played)
		{
			Invoke("playAnim", delayTime);
			// Set right away so repeated clicks during the delay schedule nothing more.
			played = true;
		}
	}
}
