/*
 * Runs a chase level. Each frame it checks the win and lose flags, moves Caio by gyroscope tilt or
 * keyboard axes, then walks Mae back and forth. The lose test reads MaeRight before UpdateMae can
 * flip it, so it uses the direction Mae had at the end of the previous frame. Both endings show a
 * screen and deactivate the object tagged GameManager.
 */
using UnityEngine;

public class GAMEMANAGER_4 : MonoBehaviour {
	/* 
	 * Script for part 13
	 * Connects part 13's gameplay functionality (movement, etc.) with the UI
	 * Handles the win and lose functionalities
	 */
	public enum Directions {Right, Left, Up, Down};
	private float timer;

	//screen
	public GameObject winScreen;
	public GameObject loseScreen;
	
	/// <summary>
	/// Set by GAMEMANAGER_4_Caio (through its gameV1) from Caio's triggers.
	/// </summary>
	public bool inBlockWin;
	/// <summary>
	/// While true, losing depends on whether Mae is facing Caio; see UpdateBlocks.
	/// </summary>
	public bool inBlockVisible;
	
	/// <summary>
	/// Swaps the gyroscope attitude x and y before they are used as horizontal and vertical tilt.
	/// </summary>
	public bool changeOrientation;

	public GameObject Caio;
	public GameObject Mae;

	/// <summary>
	/// True while Mae walks toward +x; UpdateMae reverses it at each end of her patrol.
	/// </summary>
	bool MaeRight = true;

	private Vector3 gyroOffset;
	
	/// <summary>
	/// Mae moves at this many units per second and Caio at three times it, 0.6.
	/// </summary>
	float speed = 0.2f;
	/// <summary>
	/// Dead zone: a tilt component between -0.2 and 0.2 leaves Caio still on that axis.
	/// </summary>
	float minRotate = 0.2f;
	
	// Use this for initialization
	void Start ()
	{
		// The gyro is enabled only after 0.1 s and only on supporting devices; until then
		// UpdateCaio reads keyboard axes.
		Input.gyro.enabled = false;
		Invoke ("EnableGyro", .1f);
	}
	
	//ENABLE GYRO AFTER 0.1s
	void EnableGyro()
	{
		if (SystemInfo.supportsGyroscope)
			Input.gyro.enabled = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		UpdateBlocks ();
		
		UpdateCaio ();

		UpdateMae ();
	}
	
	//UPDATE BLOCKS
	void UpdateBlocks()
	{
		//VISIBLE TELL YOU LOSE
		if (inBlockVisible) 
		{
			// Mae sees Caio when he is on the side she is walking toward: walking right with Caio
			// at or right of her x, or walking left with Caio at or left of it.
			if ((MaeRight && Mae.transform.position.x <= Caio.transform.position.x) || ( !MaeRight && Mae.transform.position.x >= Caio.transform.position.x))
			{
				loseScreen.SetActive(true);
				GameObject.FindGameObjectWithTag ("GameManager").SetActive (false);
			}
		}
		
		//WIN SINGLE USE
		if (inBlockWin) 
		{
			winScreen.SetActive(true);
			
			//The game will no longer check anything else;
			
			GameObject.FindGameObjectWithTag ("GameManager").SetActive (false);
		}
	}

	//Update MAE object (i.e. sprite animation and placement)
	void UpdateMae()
	{
		if (MaeRight) 
		{
			Mae.GetComponent<UISprite>().spriteName = "P13_mae_head_right";
			Mae.transform.Translate (Vector3.right * speed * Time.deltaTime);
			// The patrol spans x from -1.5 to 0, so at 0.2 units per second one leg takes about
			// 7.5 s.
			if (Mae.transform.position.x >= 0f) 
			{
				MaeRight = false;
			}
		} 
		else 
		{
			Mae.GetComponent<UISprite>().spriteName = "P13_mae_head_left";
			Mae.transform.Translate (Vector3.left * speed * Time.deltaTime);
			if (Mae.transform.position.x <= -1.5) 
			{
				MaeRight = true;
			}
		}
	}

	//Update CAIO object (i.e. sprite animation and placement)
	void UpdateCaio()
	{
		// Expects at least three PolygonCollider2D: index 0 is used facing front, 1 facing right,
		// 2 facing left, and each branch enables exactly one.
		PolygonCollider2D[] colliders = Caio.GetComponents<PolygonCollider2D>();

		if (Input.gyro.enabled)
		{
			// grab the orientation
			float horiz = Input.gyro.attitude.x;
			// The attitude's y steers left and right and its x up and down. For example, vert -0.3
			// is below -0.2 and moves Caio right at 0.6 units per second.
			float vert = Input.gyro.attitude.y;
			
			if (changeOrientation)
			{
				float temp = horiz;
				horiz = vert;
				vert = temp;
			}

			// apply the orientation
			if (vert < -1f * minRotate)
			{
				Caio.transform.Translate (Vector3.right * 3f * speed * Time.deltaTime);
				Caio.GetComponent<UISprite> ().spriteName = "P13_caio_head_right";
				Caio.GetComponent<UIWidget> ().SetDimensions(121,105);
				colliders[0].enabled = false;
				colliders[1].enabled = true;
				colliders[2].enabled = false;
			}
			else if (vert > minRotate) 
			{
				Caio.transform.Translate (Vector3.left * 3f * speed * Time.deltaTime);
				Caio.GetComponent<UISprite> ().spriteName = "P13_caio_head_left";
				Caio.GetComponent<UIWidget> ().SetDimensions(121,105);
				colliders[0].enabled = false;
				colliders[1].enabled = false;
				colliders[2].enabled = true;
			}
			else 
			{
				Caio.GetComponent<UISprite> ().spriteName = "P13_caio_head_front";
				Caio.GetComponent<UIWidget>().SetDimensions(109,114);
				colliders[0].enabled = true;
				colliders[1].enabled = false;
				colliders[2].enabled = false;
			}
			
			// Checked apart from the left and right test, so Caio can move diagonally.
			if (horiz < -1f * minRotate)
			{
				Caio.transform.Translate (Vector3.down * 3f * speed * Time.deltaTime);			
			}
			else if (horiz > minRotate) 
			{
				Caio.transform.Translate (Vector3.up * 3f * speed * Time.deltaTime);
			}
		}
		else 
		{
			// GetAxisRaw is unsmoothed, so keys start and stop Caio at once.
			if (Input.GetAxisRaw("Horizontal") > 0)
			{
				Caio.transform.Translate (Vector3.right * 3f * speed * Time.deltaTime);
				Caio.GetComponent<UISprite> ().spriteName = "P13_caio_head_right";
				Caio.GetComponent<UIWidget> ().SetDimensions(121,105);
				colliders[0].enabled = false;
				colliders[1].enabled = true;
				colliders[2].enabled = false;
			}
			else if (Input.GetAxisRaw("Horizontal") < 0)
			{
				Caio.transform.Translate (Vector3.left * 3f * speed * Time.deltaTime);
				Caio.GetComponent<UISprite> ().spriteName = "P13_caio_head_left";
				Caio.GetComponent<UIWidget> ().SetDimensions(121,105);
				colliders[0].enabled = false;
				colliders[1].enabled = false;
				colliders[2].enabled = true;
			}
			else 
			{
				Caio.GetComponent<UISprite> ().spriteName = "P13_caio_head_front";
				Caio.GetComponent<UIWidget>().SetDimensions(109,114);
				colliders[0].enabled = true;
				colliders[1].enabled = false;
				colliders[2].enabled = false;
			}
			
			if (Input.GetAxisRaw("Vertical") > 0)
			{
				Caio.transform.Translate (Vector3.up * 3f * speed * Time.deltaTime);
			}
			else if (Input.GetAxisRaw("Vertical") < 0)
			{
				Caio.transform.Translate (Vector3.down * 3f * speed * Time.deltaTime);			
			}
		}
	}
}
