using UnityEngine;

public class GAMEMANAGER_4_Caio : MonoBehaviour {
	
	public GAMEMANAGER_4V2 game;	
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Only sets flags; GAMEMANAGER_4V2 decides win or lose each frame from them.
	/// </summary>
	void OnTriggerEnter2D(Collider2D objectHit)
	{
		if(objectHit.gameObject.tag == "BlockWin"){
			game.inBlockWin = true;
		}
		if(objectHit.gameObject.tag == "BlockVisible"){
			game.inBlockVisible = true;
		}
	}
	
	/// <summary>
	/// Clearing on exit means the player is only caught while still inside the visible area.
	/// </summary>
	void OnTriggerExit2D(Collider2D objectHit)
	{
		if(objectHit.gameObject.tag == "BlockWin")
		{
			game.inBlockWin = false;
		}
		if(objectHit.gameObject.tag == "BlockVisible")
		{
			game.inBlockVisible = false;
		}
	}
	
}
