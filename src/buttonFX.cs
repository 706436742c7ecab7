using UnityEngine;

public class buttonFX : MonoBehaviour
{

	public GameObject target;
	public enum buttonCommand
	{
		tweenScale,
		playParticle
	}
	public buttonCommand myBTNCMD;
	// Use this for initialization
	void Start () 
	{

	}

	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnClick()
	{
		// Enabling the target's TweenScale is what starts it. Each button runs exactly one
		// command.
		if (myBTNCMD == buttonCommand.tweenScale)
		{
			target.GetComponent<TweenScale>().enabled = true;
		}	
		
		if (myBTNCMD == buttonCommand.playParticle)
		{
			target.GetComponent<ParticleSystem>().Play();
		}
	}
}
