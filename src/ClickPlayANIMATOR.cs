using UnityEngine;


public class ClickPlayANIMATOR : MonoBehaviour {

	public float timeToStop;
	private float timer;
	public bool isPlayingAnimator;
	public GameObject obj;

	// used to store the original speed
	private float initialAnimSpeed;
	
	// Use this for initialization
	void Start () {

		if(obj.GetComponent<Animator>() != null)
		{
			// get the speed and store it
			initialAnimSpeed = obj.GetComponent<Animator>().speed;
			// freeze animation
			obj.GetComponent<Animator>().speed = 0;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isPlayingAnimator)
		{
			// Uses scaled time, so a timeScale of 0 also halts the countdown.
			timer += Time.deltaTime;
			
			if(timer > timeToStop )
			{
				isPlayingAnimator = false;
				timer = 0;
                                // freeze animation
				obj.GetComponent<Animator>().speed = 0;
			}
		}
	}
	
	/// <summary>
	/// A click during playback does not reset timer, so playback still stops timeToStop seconds
	/// after the earlier click.
	/// </summary>
	void OnClick()
	{   // we check if the animator component is not enabled 
		if(obj.GetComponent<Animator>().enabled == false)
		{
			obj.GetComponent<Animator>().enabled  = true;
		}

                // set the boolean for exit after timeToStop seconds 
		isPlayingAnimator = true;
		// set the speed back to the original
		obj.GetComponent<Animator>().speed = initialAnimSpeed;
	}
}
