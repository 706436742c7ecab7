/*
 * Passes arrow input to the GAMEMANAGER_3V2 component on game until its isEnd flag is set: a click
 * plays its arrowClick sound, and each frame a ray from the mouse picks a collider by name,
 * calling the matching direction handler on button press and SetButtons on release.
 */
using UnityEngine;

public class ArrowsClick : MonoBehaviour {
	
	public GameObject game;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () 
	{ 	
		if(!game.GetComponent<GAMEMANAGER_3V2>().isEnd)
		{
			game.GetComponent<GAMEMANAGER_3V2>().arrowClick.Play();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		// The ray is built every frame, even after the game has ended, but is only used while
		// isEnd is false.
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		if(!game.GetComponent<GAMEMANAGER_3V2>().isEnd)
		{
			RaycastHit hit;
			// Down
			if (Input.GetMouseButtonDown (0) && Physics.Raycast (ray, out hit)) {
				if(hit.collider.name == "arrowR")
				{
					game.GetComponent<GAMEMANAGER_3V2>().OnMouseDownButtonR();
				}
				if(hit.collider.name == "arrowL")
				{
					game.GetComponent<GAMEMANAGER_3V2>().OnMouseDownButtonL();
				}
				if(hit.collider.name == "arrowU")
				{
					game.GetComponent<GAMEMANAGER_3V2>().OnMouseDownButtonU();
				}
				if(hit.collider.name == "arrowD")
				{
					game.GetComponent<GAMEMANAGER_3V2>().OnMouseDownButtonD();
				}
			}
			// Up
			if (Input.GetMouseButtonUp (0) && Physics.Raycast (ray, out hit)) {
				if(hit.collider.name == "arrowR")
				{
					game.GetComponent<GAMEMANAGER_3V2>().SetButtons();
				}
				if(hit.collider.name == "arrowL")
				{
					game.GetComponent<GAMEMANAGER_3V2>().SetButtons();
				}
				if(hit.collider.name == "arrowU")
				{
					game.GetComponent<GAMEMANAGER_3V2>().SetButtons();
				}
				if(hit.collider.name == "arrowD")
				{
					game.GetComponent<GAMEMANAGER_3V2>().SetButtons();
				}
			}
		}
	}
}
