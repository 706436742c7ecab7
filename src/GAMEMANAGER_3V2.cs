using UnityEngine;

/// <summary>
/// Single-animal version of the smell maze. One object moves with no lead switching, and the sounds
/// are AudioSources played in place.
/// </summary>
public class GAMEMANAGER_3V2 : MonoBehaviour
{
	/* 
	 * Script for part 8 with 1 animal
	 * Connects part 8's gameplay functionality (movement, object placement, etc.) with the UI
	 * handles the win and lose functionalities
	 * handles the audios used in part 8
	 */

	public enum Directions {Right, Left, Up, Down, Stop};
	private float timer;
	
	//Audios
	public AudioSource smellFlip; //Flipping the smells
	public AudioSource arrowClick; //Clicking of arrow buttons
	public AudioSource badSmell; //Reached a bad smell
	public AudioSource ticking; //Countdown audio
	
	//Screens
	public GameObject winScreen;
	public GameObject loseScreen;

	//Animal
	public GameObject BearGorilla;
	
	//ARROW BUTTONS
	public GameObject ButtonR;
	public GameObject ButtonL;
	public GameObject ButtonU;
	public GameObject ButtonD;
	public Directions Direction = Directions.Stop;
	
	//SMELL ITEMS
	public GameObject Smell1;
	public GameObject Smell2;
	public GameObject Smell3;
	public GameObject Smell4;
	public GameObject Smell5;
	public GameObject Smell6;
	public GameObject Smell7;
	public GameObject Smell8;
	public GameObject Smell9;
	GameObject[] smellItems;
	
	//BLUEPRINT
	public GameObject Blueprint;

	//TIMER
	public GameObject TimeFiller;
	float timeFillerScaleX;
	float maxTimer;

	/// <summary>
	/// Starts at -1 so CheckFlip does nothing until a smell has been touched.
	/// </summary>
	int smellID; //ID of the smells the bear (and gorilla) object(s) has contact with
	string[] smellNames;
	bool[] smellContact;
	bool[] isFlip;
	bool isMove;
	bool isCountdown;
	bool isCount;

	public bool isEnd;

	float speed = 0.015f;
	
	// Use this for initialization
	void Start ()
	{
		//SET SMELLS ARRAY
		smellNames = new string[10];
		smellContact = new bool [10];
		smellNames [0] = "P8_smell_cover";
		smellNames [1] = "P8_smell_good_rose";
		smellNames [2] = "P8_smell_good_pineapple-drink";
		smellNames [3] = "P8_smell_bad_bad-cheese";
		smellNames [4] = "P8_smell_good_va";
		smellNames [5] = "P8_smell_bad_rotten-fish";
		smellNames [6] = "P8_smell_bad_smelly-sock";
		smellNames [7] = "P8_smell_bad_rotten-fruit";
		smellNames [8] = "P8_smell_bad_garbage";
		smellNames [9] = "P8_smell_bad_skunk";
		
		// Order matters: Smell4 (i = 3) is the winner, and Smell1 and Smell2 (i = 0, 1) are good
		// smells with no penalty.
		smellItems = new GameObject[]{Smell1,Smell2,Smell3,Smell4,Smell5,Smell6,Smell7,Smell8,Smell9};
		
		Direction = Directions.Stop;
		
		timeFillerScaleX = TimeFiller.transform.localScale.x;
		
		maxTimer = 90f;

		smellID = -1;

		for (int i = 0; i < 10; i++) 
		{
			smellContact [i] = false;
		}
		
		isFlip = new bool[2];
		
		isMove = false;
		
		isCountdown = false;

		isCount = false;
		
		isEnd = false;
	}
	
	//PRESSED RIGHT BUTTON
	public void OnMouseDownButtonR()
	{
		Direction = Directions.Right;
		SetButtons();
		ButtonR.GetComponent<UIButton>().normalSprite = "P8_arrow_right";
		
		isMove = true;
	}
	
	//PRESSED LEFT BUTTON
	public void OnMouseDownButtonL()
	{
		Direction = Directions.Left;
		SetButtons();
		ButtonL.GetComponent<UIButton>().normalSprite = "P8_arrow_left";
		
		isMove = true;
	}
	
	//PRESSED UP BUTTON
	public void OnMouseDownButtonU()
	{
		Direction = Directions.Up;
		SetButtons();
		ButtonU.GetComponent<UIButton>().normalSprite = "P8_arrow_up";
		
		isMove = true;
	}
	
	//PRESSED DOWN BUTTON
	public void OnMouseDownButtonD()
	{
		Direction = Directions.Down;
		SetButtons();
		ButtonD.GetComponent<UIButton>().normalSprite = "P8_arrow_down";
		
		isMove = true;
	}

	//SET BUTTON SPRITES
	public void SetButtons()
	{
		ButtonR.GetComponent<UIButton>().normalSprite = "P8_arrow_right_container";

		ButtonL.GetComponent<UIButton>().normalSprite = "P8_arrow_left_container";

		ButtonU.GetComponent<UIButton>().normalSprite = "P8_arrow_up_container";

		ButtonD.GetComponent<UIButton>().normalSprite = "P8_arrow_down_container";

	}
	 
	// Update is called once per frame
	void Update ()
	{
		// Total game time
		timer += Time.deltaTime;
		
		CheckTime ();
		
		// A press moves the animal for about 0.1 s. The first queued GetCount clears isMove and
		// cancels the later calls.
		if (isMove) 
		{
			MoveObject(BearGorilla,Direction);
			
			CheckSmells (BearGorilla);
			
			isCount = true;
			
			Invoke ("GetCount", 0.1f);


		}
	}

	//GET COUNT
	void GetCount()
	{
		if (isCount) 
		{
			//StopMove after the game counts the object has stopped
			StopMove ();
		}
	}

	//STOP MOVE
	void StopMove()
	{
		isMove = false;
		isCount = false;
		CancelInvoke ("GetCount");
	}

	//MOVE OBJECT
	void MoveObject(GameObject o, Directions d)
	{
		float dx = 0f;
		float dy = 0f;
		
		if (d == Directions.Right) 
		{
			dx = speed;
		}
		if (d == Directions.Left) 
		{
			dx = -1f * speed;
		}
		if (d == Directions.Up) 
		{
			dy = speed;
		}
		if (d == Directions.Down) 
		{
			dy = -1f * speed;
		}
		
		float x = o.transform.position.x;
		float y = o.transform.position.y;
		
		Texture2D tex2d = Blueprint.GetComponent<UITexture> ().mainTexture as Texture2D;
		
		// Maps world units to blueprint pixels at 360 per unit, centred on (640, 360), with y
		// stretched by 800/720. For example, world (0, 0) gives pixel (640, 400).
		int texX = (int) ((x + dx)*360f + 640f);
		int texY = (int) ((y + dy)*360f + 360f);
		texY = texY * 800 / 720;

		Color c = tex2d.GetPixel (texX, texY);
		
		//move object unless the pixel is white
		if (c.r < 0.9 || c.g < 0.9 || c.b < 0.9) 
		{
			o.transform.Translate (dx,dy,0f);
		}

	}

	//CHECK TIME TO CREATE THE COUNT DOWN
	void CheckTime()
	{
		//CHECK TIME FILLER
		Vector3 tfScale = TimeFiller.transform.localScale;
		// The bar width is timeFillerScaleX times the fraction of time left. For example, at 60 of
		// 90 s it is one third of timeFillerScaleX.
		tfScale.x = timeFillerScaleX * (maxTimer - timer) / maxTimer;
		TimeFiller.transform.localScale = tfScale;
		
		//COUNTDOWN
		if (timer > maxTimer-15 && !isCountdown) 
		{
			Debug.Log ("countdown");
			ticking.Play();
			isCountdown = true;
		}
		
		//WHEN TIME IS UP
		if (timer >= maxTimer) 
		{
			loseScreen.SetActive (true);
			GameObject.FindGameObjectWithTag("GameManager").SetActive(false);
			
			// Resets all arrows to their unselected sprites so the screen shows no active
			// direction after the level ends.
			SetButtons();
			
			isEnd = true;
			
			if (ticking.isPlaying)
				ticking.Stop ();
		}
	}

	//CHECK IF THE OBJECT HAS MADE CONTACT WITH THE SMELLS
	void CheckSmells(GameObject obj)
	{
		// An item that is no longer touched goes back to the cover sprite and clears its contact
		// flag, so touching it again reveals it again.
		for (int i = 0; i < smellItems.Length; i++) 
		{
			if (obj.GetComponent<BoxCollider>().bounds.Intersects(smellItems[i].GetComponent<BoxCollider>().bounds))
			{
				smellID = i;
				
				// Acts only on the first frame of contact. Otherwise the sound and the 10 s
				// penalty would repeat every frame.
				if (!smellContact[i+1])
				{
					smellContact[i+1] = true;
					smellItems [i].GetComponent <UISprite> ().spriteName = smellNames [i + 1];
					smellFlip.Play();
					
					if (i == 3) 
					{
						winScreen.SetActive (true);
						GameObject.FindGameObjectWithTag("GameManager").SetActive(false);
						
						SetButtons();

						isEnd = true;
						
						if (ticking.isPlaying)
							ticking.Stop ();

						//YOU WIN :)
					} 
					else if (i != 0 && i != 1) 
					{
						badSmell.Play();
						// Penalty of 10 s, clamped at maxTimer. A clamped value ends the level on
						// the next CheckTime.
						timer += 10;
						if (timer > maxTimer) 
							timer = maxTimer;
					}
				}
			}
			else
			{
				smellItems [i].GetComponent <UISprite> ().spriteName = smellNames [0];
				smellContact[i+1] = false;
			}
		}

		CheckFlip (obj, smellID);
	}
	
	//MAKE THE SMELL FLIP AS LONG AS BEAR MAKES CONTACT WITH IT
	void CheckFlip(GameObject obj, int smellID)
	{
		if (smellID != -1)
		{
			if (obj.GetComponent<BoxCollider>().bounds.Intersects(smellItems[smellID].GetComponent<BoxCollider>().bounds))
			{
				isFlip[0] = true;
				isFlip[1] = false;
			}
			else
			{
				isFlip[1] = true;
			}
			
			if (isFlip[1]) //WhEn no longer colliding THEN NEUTRAL
			{
				if (isFlip[0]) 
				{
					smellFlip.Play();
				}
				isFlip[0] = false;
			}
		}
	}
}
