using UnityEngine;

[RequireComponent (typeof (AudioSource))]

public class ToggleSounds : MonoBehaviour
{
	
	public AudioSource audio1;
	public AudioSource audio2;
	
	private bool isOpen;
	// Use this for initialization
	void Start ()
	{
		
		isOpen = false;
	
	}
	
		
	void OnClick ()
	{
		// Clicks alternate: the first plays audio1, the second audio2, and so on.
		if (!isOpen)
		{
			audio1.Play();
			isOpen = true;
		}
		else if (isOpen)
		{
			audio2.Play();
			isOpen = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
