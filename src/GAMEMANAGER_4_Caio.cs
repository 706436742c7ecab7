using UnityEngine;

public class GAMEMANAGER_4_Caio : MonoBehaviour {
	
	public GAMEMANAGER_4V2 game;	
	public GAMEMANAGER_4 gameV1;
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// Only sets flags; GAMEMANAGER_4V2, or GAMEMANAGER_4 through gameV1, decides win or lose each
	/// frame from them.
	/// </summary>
	void OnTriggerEnter2D(Collider2D objectHit)
	{
		if(objectHit.gameObject.tag == "BlockWin"){
			if(game) game.inBlockWin = true;
			if(gameV1) gameV1.inBlockWin = true;
		}
		if(objectHit.gameObject.tag == "BlockVisible"){
			if(game) game.inBlockVisible = true;
			if(gameV1) gameV1.inBlockVisible = true;
		}
	}
	
	/// <summary>
	/// Clearing on exit means the player is only caught while still inside the visible area.
	/// </summary>
	void OnTriggerExit2D(Collider2D objectHit)
	{
		if(objectHit.gameObject.tag == "BlockWin")
		{
			if(game) game.inBlockWin = false;
			if(gameV1) gameV1.inBlockWin = false;
		}
		if(objectHit.gameObject.tag == "BlockVisible")
		{
			if(game) game.inBlockVisible = false;
			if(gameV1) gameV1.inBlockVisible = false;
		}
	}
	
}
