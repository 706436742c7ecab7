/*
 * Runs a shooting minigame. The player drags a gun left and right within a symmetric boundary and
 * clicks to fire. GunClick tests the Bear first and then the Gorilla by horizontal distance. A hit
 * stops the animal's iTween motion, switches it to its hit sprite and places glue on it. A miss
 * sends GlueBullet upward, and no new shot can fire until the bullet clears y 0.8. Update keeps
 * animal draw depth in line with height, wins 1 s after both animals are hit, and loses if either
 * drops below y -0.55. isEnd then blocks further input.
 */
using UnityEngine;

public class GAMEMANAGER_6 : MonoBehaviour {
	
	public GameObject winScreen;
	public GameObject loseScreen;
	public GameObject Bear;
	public GameObject Gorilla;
	public GameObject Gun;
	public GameObject Glue1;
	public GameObject Glue2;
	public GameObject GlueBullet;
	
	public UIAtlas animalHit;
	
	public GameObject boundary;
	/// <summary>
	/// The gun handle's height at Start; dragging keeps the gun at this y.
	/// </summary>
	private float startPosY;
	
	public AudioClip shot;
	public AudioClip hit;
	
	private bool bearHit;
	
	private bool gorillaHit;
	
	private bool isEnd;
	
	/// <summary>
	/// Only one missed shot can be in flight; hits do not use it up.
	/// </summary>
	private bool bulletAvailable = true;
	
	// Use this for initialization
	void Start ()
	{
		bearHit = false;
		gorillaHit = false;
		bulletAvailable = true;

		// This object's collider is laid over the gun so clicks and drags on the gun reach these
		// handlers.
		GetComponent<BoxCollider>().transform.position = Gun.GetComponent<BoxCollider>().transform.position;
		GetComponent<BoxCollider>().transform.localScale = Gun.GetComponent<BoxCollider>().transform.localScale; 
		startPosY = GetComponent<BoxCollider>().transform.position.y;
	
	}
	
	void OnClick(){
		if(!isEnd){
			GunClick();
			AudioSource.PlayClipAtPoint(shot, transform.position);
		}
	}
	
	void OnMouseDrag()
	{
		if(!isEnd){

			Vector3 screenPos = new Vector3();
			screenPos.x = Input.mousePosition.x;
			screenPos.z = transform.position.z - Camera.main.transform.position.z;
			screenPos.y = startPosY;
			Vector3 worldPos = Camera.main.ScreenToWorldPoint(screenPos);
			
			// The limit mirrors the boundary's x: boundary at 1.2 keeps the gun in [-1.2, 1.2], so
			// the boundary must sit at positive x.
			float gunPosX = Mathf.Clamp(worldPos.x, -boundary.GetComponent<BoxCollider>().transform.position.x, boundary.GetComponent<BoxCollider>().transform.position.x);
			Vector3 gunPos = new Vector3(gunPosX, startPosY, worldPos.z);
			GetComponent<BoxCollider>().transform.position = gunPos;
			Gun.transform.position = gunPos;
		}
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Lower animals draw in front: Bear below -0.12 gets depth 6, between -0.12 and 0 gets 4,
		// and at 0 or above keeps its depth; Gorilla uses -0.101 and 0.44.
		if(Bear.transform.position.y < -0.12f)
			Bear.GetComponent<UISprite>().depth = 6;
		
		else if(Bear.transform.position.y < 0)
			Bear.GetComponent<UISprite>().depth = 4;
		
		if(Gorilla.transform.position.y < -0.101f)
			Gorilla.GetComponent<UISprite>().depth = 6;
		
		else if(Gorilla.transform.position.y < 0.44f)
			Gorilla.GetComponent<UISprite>().depth = 4;
		
		if(!bulletAvailable){
			GlueBullet.transform.Translate(0,0.05f,0);
			// The bullet climbs 0.05 and shrinks 5% each frame, so its speed follows the frame
			// rate.
			GlueBullet.transform.localScale *= 0.95f;
			
			if(GlueBullet.transform.position.y > 0.8){
				// At the top the bullet is pushed 2 higher, restored to scale 1 and hidden, then a
				// new shot is allowed.
				GlueBullet.transform.Translate(new Vector3(0, 2, 0));
				GlueBullet.transform.localScale = new Vector3(1, 1, 1);
				GlueBullet.SetActive(false);
				bulletAvailable = true;
			}
		}
		
		// Both flags stay true, so winGame is scheduled again every later frame.
		if(bearHit && gorillaHit){
			isEnd = true;
			Invoke("winGame", 1f);
		}
		
		if(Bear.transform.position.y < -0.55f || Gorilla.transform.position.y < -0.55f){
			loseScreen.SetActive(true);
			isEnd = true;
		}
	}
	
	public void winGame(){
			winScreen.SetActive(true);
	}

	public void GunClick()
	{
		if(bulletAvailable){
			float animalX, animalY;
			float distX;
			bool lastChance = false;
			
			// Get Bear coordinates
			animalX = Bear.transform.position.x;
			animalY = Bear.transform.position.y;
			
			// Bear last chance to survive
			if((animalX > 0.35f && animalX < 0.55f && animalY < 0.1f && animalY > 0) || (animalX > 1)){
				lastChance = true;
			}
				
			// Check if x coordinates are close enough
			distX = (Gun.transform.position.x - animalX) * (Gun.transform.position.x - animalX);
			
			if(distX < 0.05f && !lastChance)
			{
				iTween.Stop(Bear);
				Destroy(Bear.GetComponent<UISpriteAnimation>());
				Bear.GetComponent<UISprite>().atlas = animalHit;
				// Change sprite to hit
				Bear.GetComponent<UISprite>().spriteName = "P20_bear_hit";
				AudioSource.PlayClipAtPoint(hit, transform.position);
				bearHit = true;
				// Activate glue
				Glue1.transform.position = Bear.transform.position;
				Glue1.transform.localScale = Bear.transform.localScale;
				// Glue draws one depth above the animal it covers.
				Glue1.GetComponent<UISprite>().depth = Bear.GetComponent<UISprite>().depth + 1;
				Glue1.SetActive(true);
			}
			
			// Same for Gorilla
			else
			{
				
				// The Gorilla is tested only when the Bear was not hit, so one shot hits at most
				// one animal.
				lastChance = false;
				
				// Get Gorilla coordinates
				animalX = Gorilla.transform.position.x;
				animalY = Gorilla.transform.position.y;

				// Gorilla last chance to survive
				if((animalX < -0.65f && animalX > -0.95f && animalY < 0.6f && animalY > 0.45f) || (animalX < -1.1)){
					lastChance = true;
				}
				
				// Check if x coordinates are close enough
				distX = (Gun.transform.position.x - animalX) * (Gun.transform.position.x - animalX);
				
				if(distX < 0.05f && !lastChance)
				{
					iTween.Stop(Gorilla);
					Destroy(Gorilla.GetComponent<UISpriteAnimation>());
					Gorilla.GetComponent<UISprite>().atlas = animalHit;
					// Change sprite to hit
					Gorilla.GetComponent<UISprite>().spriteName = "P20_gorilla_hit";
					// Play hit sound
					AudioSource.PlayClipAtPoint(hit, transform.position);
					// Set gorillaHit to true
					gorillaHit = true;
					// Activate glue
					Glue2.transform.position = Gorilla.transform.position;
					Glue2.transform.localScale = Gorilla.transform.localScale;
					Glue2.GetComponent<UISprite>().depth = Gorilla.GetComponent<UISprite>().depth + 1;
					Glue2.SetActive(true);
					
				}
				else{
					// Moves the bullet by its x and y offset to the gun, keeping its z, before it
					// starts rising.
					GlueBullet.transform.Translate(new Vector3(Gun.transform.position.x - GlueBullet.transform.position.x, Gun.transform.position.y - GlueBullet.transform.position.y, 0));
					GlueBullet.SetActive(true);
					bulletAvailable = false;
				}
			}
		}
	}
}
