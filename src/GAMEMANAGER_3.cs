using UnityEngine;

/// <summary>
/// Drives the multi-animal smell maze: arrow presses nudge the lead animal, the other animal trails
/// behind it, and touching a smell reveals it. The game is won on one smell and lost when the timer
/// runs out.
/// </summary>
public class GAMEMANAGER_3 : MonoBehaviour
{
	/* 
	 * Script for part 8
	 * Connects part 8's gameplay functionality (movement, object placement, etc.) with the UI
	 * Handles the win and lose functionalities
	 * Handles the audios used in part 8
	 */

	public enum Directions {Right, Left, Up, Down, Stop};
	/// <summary>
	/// Seconds since the level started. A bad smell adds 10 to it, so the timer can jump forward as
	/// well as count.
	/// </summary>
	private float timer;
	
	//audios
	public AudioClip smellFlip; //Flipping the smells
	public AudioClip arrowClick; //Clicking of arrow buttons
	public AudioClip badSmell; //Reached a bad smell
	public AudioSource ticking; //Countdown audio
	
	//screens
	public GameObject winScreen;
	public GameObject loseScreen;
	
	public GameObject Bear;
	public GameObject Gorilla;

	//arrow buttons
	public GameObject ButtonR;
	public GameObject ButtonL;
	public GameObject ButtonU;
	public GameObject ButtonD;
	public Directions Direction = Directions.Stop;
	
	//smell items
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

	//Variables for the timer
	public GameObject TimeFiller;
	float timeFillerScaleX; //x scale of the time bar
	float maxTimer; //Maximum time (in number of seconds)
	/// <summary>
	/// Set on every overlap found and never reset here, so it keeps the last smell touched.
	/// CheckFlip uses it.
	/// </summary>
	int smellID; //ID of the smell object that bear (or gorilla) has contact with

	/// <summary>
	/// Index 0 is the face-down cover sprite. Smell item i shows smellNames[i + 1] when it is
	/// revealed.
	/// </summary>
	string[] smellNames;
	/// <summary>
	/// Indexed like smellNames, so smellItems[i] uses slot i + 1 and slot 0 is never set.
	/// </summary>
	bool[] smellContact;
	bool[] isFlip; //True if the object (bear or gorilla) is flipping the smell
	bool isMove;
	bool isCountdown; //The time to do sth
	bool isCount;
	public bool isEnd; //True if the game ends

	//Variables for switching the lead animal
	string dirName; //Name of the current direction
	int dirCount; //Number of moves made
	bool isLeadCheck; //True if the lead may be switched on this move
	string animalLead; //Name of the animal that leads
	/// <summary>
	/// One entry per arrow press, indexed by dirCount. The array has a fixed 1000 slots.
	/// </summary>
	string[] moveDirs = new string[1000]; //Directions of the moves made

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

		// This order fixes the index rules in CheckSmells: Smell4 (i = 3) wins, and Smell1 and
		// Smell2 (i = 0, 1) carry no penalty.
		smellItems = new GameObject[]{Smell1,Smell2,Smell3,Smell4,Smell5,Smell6,Smell7,Smell8,Smell9};

		Direction = Directions.Stop;
		
		// Keeps the full-time width of the time bar, so CheckTime can scale it down from this
		// value.
		timeFillerScaleX = TimeFiller.transform.localScale.x;
		
		maxTimer = 90f;
		
		for (int i = 0; i < 10; i++) 
		{
			smellContact [i] = false;
		}

		isFlip = new bool[2];
		
		isMove = false;
		
		isCountdown = false;
		
		isEnd = false;

		dirCount = 0;

		isCount = false;

		isLeadCheck = false;

		animalLead = "Bear";
	}
	
	//PRESSED RIGHT BUTTON
	public void OnMouseDownButtonR()
	{
		Direction = Directions.Right;
		SetButtons();
		ButtonR.GetComponent<UIButton>().normalSprite = "P8_arrow_right";
		
		isMove = true;
		// Allows at most one lead switch per press, even though Update repeats the reversal check
		// every frame of the move.
		isLeadCheck = true;
	}
	
	//PRESSED LEFT BUTTON
	public void OnMouseDownButtonL()
	{
		Direction = Directions.Left;
		SetButtons();
		ButtonL.GetComponent<UIButton>().normalSprite = "P8_arrow_left";
		
		isMove = true;
		isLeadCheck = true;
	}
	
	//PRESSED UP BUTTON
	public void OnMouseDownButtonU()
	{
		Direction = Directions.Up;
		SetButtons();
		ButtonU.GetComponent<UIButton>().normalSprite = "P8_arrow_up";
		
		isMove = true;
		isLeadCheck = true;
	}

	//PRESSED DOWN BUTTON
	public void OnMouseDownButtonD()
	{
		Direction = Directions.Down;
		SetButtons();
		ButtonD.GetComponent<UIButton>().normalSprite = "P8_arrow_down";
		
		isMove = true;
		isLeadCheck = true;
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
		
		// A press moves the animal only for about 0.1 s. Every frame schedules GetCount, and the
		// first call to run clears isMove and cancels the later calls.
		if (isMove) 
		{
			if (Direction == Directions.Right) 
			{
				dirName = "Right";
			}
			if (Direction == Directions.Left) 
			{
				dirName = "Left";
			}
			if (Direction == Directions.Up) 
			{
				dirName = "Up";
			}
			if (Direction == Directions.Down) 
			{
				dirName = "Down";
			}

			// Written on every frame of the move, but to the same slot, because dirCount only
			// advances in GetCount.
			moveDirs [dirCount] = dirName;

			//SWITCH THE LEAD WHEN THE DIRECTION IS REVERSED
			if (dirCount > 0) 
			{
				if (moveDirs [dirCount - 1] == "Up" && moveDirs [dirCount] == "Down") 
				{
					SwitchLead ();
				}
				if (moveDirs [dirCount - 1] == "Down" && moveDirs [dirCount] == "Up") 
				{
					SwitchLead ();
				}
				if (moveDirs [dirCount - 1] == "Right" && moveDirs [dirCount] == "Left") 
				{
					SwitchLead ();
				}
				if (moveDirs [dirCount - 1] == "Left" && moveDirs [dirCount] == "Right") 
				{
					SwitchLead ();
				}
			}

			if (animalLead == "Bear") 
			{
				MoveObject(Bear,Direction);
			}
			if (animalLead == "Gorilla") 
			{
				MoveObject(Gorilla,Direction);
			}
			
			// The follower sits on the side opposite the move, 0.3 behind horizontally or 0.25
			// behind vertically. For example, moving Right puts it at x - 0.3 from the lead.
			Vector3 dxy = new Vector3(0f,0f,0f);
			
			if (Direction == Directions.Right) 
			{
				dxy.x = -0.3f;
			}
			if (Direction == Directions.Left) 
			{
				dxy.x = 0.3f;
			}
			if (Direction == Directions.Up) 
			{
				dxy.y = -0.25f;
			}			
			if (Direction == Directions.Down) 
			{
				dxy.y = 0.25f;
			}

			if (animalLead == "Bear") 
			{
				FollowObject (Gorilla, Bear, dxy);
				CheckSmells (Bear);
			}
			if (animalLead == "Gorilla") 
			{
				FollowObject (Bear, Gorilla, dxy);
				CheckSmells (Gorilla);
			}

			isCount = true;
			
			// Called again on every frame while moving. Only the first call to run has an effect,
			// because StopMove cancels the others.
			Invoke ("GetCount", 0.1f);
		}
	}

	//GET COUNT
	void GetCount()
	{
		// Guards against the queued duplicate calls, so dirCount rises by exactly one per press.
		if (isCount) 
		{
			Debug.Log ("Step " + dirCount);

			if (dirCount > 0) 
			{
				Debug.Log ("Directions:" + moveDirs [dirCount - 1] + ", " + moveDirs [dirCount]);
			}

			dirCount++;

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

	//SWITCH THE LEAD ANIMAL
	void SwitchLead()
	{
		// A second reversal check in the same press is ignored once the switch has happened.
		if (isLeadCheck) 
		{
			if (animalLead == "Bear") 
			{
				animalLead = "Gorilla";
			} 
			else if (animalLead == "Gorilla") 
			{
				animalLead = "Bear";
			}

			Debug.Log ("Lead: " + animalLead);

			isLeadCheck = false;
		}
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

		// Maps world units to blueprint pixels at 360 per unit, centred on (640, 360). The y value
		// is then stretched by 800/720. For example, world (0, 0) gives pixel (640, 400).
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
	
	//TO MOVE ANOTHER OBJECT A CERTAIN DISTANCE AWAY FROM THE FIRST OBJECT
	void FollowObject(GameObject followObj, GameObject leadObj, Vector3 dv)
	{
		// Snaps the follower straight to the lead position plus the offset, with no wall check.
		// Only the lead animal respects the blueprint.
		followObj.transform.Translate (leadObj.transform.position + dv - followObj.transform.position);
	}
	
	//CHECK TIME TO CREATE THE COUNT DOWN
	void CheckTime()
	{
		//CHECK TIME FILLER
		Vector3 tfScale = TimeFiller.transform.localScale;
		// Shrinks the bar in step with the time left. For example, at 45 of 90 s the width is half
		// of timeFillerScaleX. Bad-smell penalties shrink it at once.
		tfScale.x = timeFillerScaleX * (maxTimer - timer) / maxTimer;
		TimeFiller.transform.localScale = tfScale;
		
		//COUNTDOWN
		if (timer > maxTimer - 15 && !isCountdown) 
		{
			Debug.Log ("countdown");
			ticking.Play();
			isCountdown = true;
		}
		
		//WHEN TIME IS UP
		if (timer >= maxTimer) 
		{
			loseScreen.SetActive (true);
			// Disabling the object tagged GameManager ends the level. This assumes that object
			// carries this script, so Update stops.
			GameObject.FindGameObjectWithTag("GameManager").SetActive(false);
			
			isEnd = true;
			
			if (ticking.isPlaying)
				ticking.Stop ();
		}
	}

	//CHECK IF THE LEAD OBJECT HAS MADE CONTACT WITH THE SMELLS
	void CheckSmells(GameObject leadObj)
	{
		// Scans all nine items every frame the lead moves. An item that is no longer touched flips
		// back to the cover and clears its contact flag, so touching it again reveals it again.
		for (int i = 0; i < smellItems.Length; i++) 
		{
			if (leadObj.GetComponent<BoxCollider>().bounds.Intersects(smellItems[i].GetComponent<BoxCollider>().bounds))
			{
				smellID = i;
				
				// Reacts only on the first frame of contact. Without this check the sound and the
				// 10 s penalty would repeat on every frame of overlap.
				if (!smellContact[i+1])
				{
					smellContact[i+1] = true;
					smellItems [i].GetComponent <UISprite> ().spriteName = smellNames [i + 1];
					AudioSource.PlayClipAtPoint (smellFlip,transform.position);
					
					// Smell4 shows smellNames[4], the winning good smell.
					if (i == 3)
					{
						winScreen.SetActive (true);
						GameObject.FindGameObjectWithTag("GameManager").SetActive(false);
						
						isEnd = true;
						
						if (ticking.isPlaying)
							ticking.Stop ();
						
						//YOU WIN :)
					} 
					else if (i != 0 && i != 1) //BAD SMELLS
					{
						AudioSource.PlayClipAtPoint (badSmell,transform.position);
						// Costs 10 s, clamped to maxTimer so the bar never goes negative. A
						// clamped value also meets the time-up check on the next frame.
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

		CheckFlip (leadObj, smellID);
	}
	
	//MAKE THE SMELL FLIP AS LONG AS THE OBJECT MAKES CONTACT WITH IT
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
					AudioSource.PlayClipAtPoint (smellFlip,transform.position);
				}
				isFlip[0] = false;
			}
		}
	}
}
