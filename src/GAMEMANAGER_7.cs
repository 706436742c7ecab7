/*
 * Runs a round of finding five turtles in turn. Only the hiding spot at index count is active, and
 * a click counts when a small box at the click point overlaps it. Each find lowers the on-screen
 * counter and shows the next spot a second later, while each miss fills one of three life icons.
 * Five finds win and a third miss loses, each after 1.25 seconds.
 */
using UnityEngine;

public class GAMEMANAGER_7 : MonoBehaviour {

	public GameObject winScreen;
	public GameObject loseScreen;

	public GameObject[] TurtleSpot = new GameObject[5];
	public GameObject[] Turtle = new GameObject[5];
	public GameObject[] Life = new GameObject[3];

	public GameObject Parent;
	public GameObject hidingCounterLbl;
	public GameObject locFail;
	public GameObject locSuccess;

	public Texture lifeActive;

	private Vector3 initSize;
	private Vector3 initPos;

	private int lifeCount;
	private int hidingCount;
	/// <summary>
	/// Index of the current spot and the number found so far; it runs from 0 to 5.
	/// </summary>
	private int count;

	private bool isFail;
	private bool isSuccess;
	private bool isClick;
	private bool isEnd;

	// Use this for initialization
	void Start () {
		count = 0;
		lifeCount = 0;

		hidingCount = 5;

		initPos = GetComponent<BoxCollider>().transform.position;
		initSize = GetComponent<BoxCollider> ().size;
		
		UpdateLabel ();
		GetHidingSpot ();

		isFail = false;
		isSuccess = false;
		isClick = true;
		isEnd = false;
	}

	void OnClick(){
		Debug.Log ("Clicked");
		Vector3 mousePos = Input.mousePosition;
		mousePos.z = this.transform.position.z - Camera.main.transform.position.z;
		
		if (isClick && !isEnd) {
			
			// For the test the collider is moved to the click point and shrunk to 0.2 by 0.2;
			// ResetCollider restores it 0.2 seconds later.
			GetComponent<BoxCollider>().transform.position = Camera.main.ScreenToWorldPoint(mousePos);
			GetComponent<BoxCollider>().size = new Vector3 (.2f, .2f, 1f);

			if (GetComponent<BoxCollider>().bounds.Intersects(TurtleSpot[count].GetComponent<BoxCollider>().bounds)) {
				Debug.Log("Hiding spot found");	
				GameObject success = Instantiate(locSuccess, transform.position, Quaternion.identity) as GameObject;
				success.transform.parent = Parent.transform;
				
				hidingCount--;
				count++;
				
				if(count > 4){
					isClick = false;
					isEnd = true;
					Invoke("GameWin", 1.25f);
				}
				else{
					Invoke ("GetHidingSpot", 1f);
				}
				UpdateLabel ();
			}
			else {
				Debug.Log("Wrong hiding spot");
				GameObject fail = Instantiate(locFail, transform.position, Quaternion.identity) as GameObject;
				fail.transform.parent = Parent.transform;
				
				UpdateLife ();
			}
			
			// Clicks are blocked for 0.2 seconds after each one; once the game ends, isEnd keeps
			// them blocked even after EnableClick runs.
			isClick = false;
			Invoke("EnableClick", .2f);
			Invoke("ResetCollider", .2f);
		}
	}
	
	void ResetCollider(){
		GetComponent<BoxCollider> ().transform.position = initPos;
		GetComponent<BoxCollider> ().size = initSize;
	}

	void EnableClick(){
		Debug.Log ("Click enabled");
		isClick = true;
	}
	
	void UpdateLabel(){
		hidingCounterLbl.GetComponent<UILabel>().text = hidingCount.ToString ();
	}
	
	void GetHidingSpot(){
		// The loop runs over TurtleSpot's length but also indexes Turtle, so Turtle needs at least
		// as many entries. The shown turtle starts at alpha 0 with its TweenAlpha enabled.
		for(int spot = 0; spot < TurtleSpot.Length; spot++){
			TurtleSpot[spot].SetActive(false);
			Turtle[spot].SetActive(false);
		}
		TurtleSpot[count].SetActive(true);
		Turtle[count].SetActive(true);
		
		Turtle[count].GetComponent<UITexture>().alpha = 0;
		Turtle [count].GetComponent<TweenAlpha> ().enabled = true;
	}
	
	void UpdateLife(){
		// The check comes before the icon is filled, so the third miss (lifeCount 2) both ends the
		// game and fills the last icon.
		if (lifeCount == 2) {
			isClick = false;
			isEnd = true;
			Invoke ("GameLoss", 1.25f);
		}
		Life[lifeCount].GetComponent<UITexture>().mainTexture = lifeActive;
		Life[lifeCount].GetComponent<UITexture>().alpha = 255;
		lifeCount++;
	}
	
	void GameWin(){
		winScreen.SetActive (true);		
		GameObject.FindGameObjectWithTag ("GameManager").SetActive (false);
	}
	
	void GameLoss(){
		loseScreen.SetActive (true);
		GameObject.FindGameObjectWithTag ("GameManager").SetActive (false);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
