/*
 * Runs a drag-and-drop dressing game from mouse events on this object's BoxCollider, which serves
 * as a handle kept over the current floor piece onfloor[count]. Dragging moves handle and piece
 * together. On release, touching blocks[count] removes the piece, shows onCaio[count] and advances
 * to the next piece; missing sends the piece back to its start. Pieces go in order 0 to 7, and the
 * win screen appears 1.5 s after the last. onfloor, onCaio and blocks must line up by index.
 */
using UnityEngine;

public class GAMEMANAGER_5V2 : MonoBehaviour
{
	public GameObject [] onfloor = new GameObject[8];
	public GameObject [] onCaio = new GameObject[8];
	public GameObject [] blocks = new GameObject[8];
	public GameObject winScreen;
	public GameObject loseScreen;
	public AudioSource drop;
	public AudioSource worn;
	
	public GameObject hair;
	public GameObject shorts;
	public GameObject undershirt;
	public GameObject body;
	public GameObject face;
	public Sprite maskFinal;
	
	private int count;
	/// <summary>
	/// Each floor piece's position at Start, used to return a missed drop.
	/// </summary>
	private Vector3[] startPos = new Vector3[8];
	
	
	// Use this for initialization
	void Start ()
	{
		count = 0;
		for(int i = 0; i < onfloor.Length;i++){
			startPos[i] = onfloor[i].transform.position;
		}
		// The first piece is shown before the handle is moved onto it, so the first drag lands on
		// that piece.
		toggleVisibility();
		getCollider(); 
	}
	
	private void OnClick(){
		
	}
	
	void OnMouseDrag()
	{
		Vector3 screenPos = new Vector3();
		screenPos.x = Input.mousePosition.x;
		// z is the distance from the camera, so ScreenToWorldPoint lands on the piece's plane.
		screenPos.z = transform.position.z - Camera.main.transform.position.z;
		screenPos.y = Input.mousePosition.y;
		Vector3 worldPos = Camera.main.ScreenToWorldPoint(screenPos);
		GetComponent<BoxCollider>().transform.position = worldPos;
		onfloor[count].transform.position = worldPos;
		
		// Setting from and to to 1 leaves the piece's alpha tween able only to hold it fully
		// visible while dragged.
		if(onfloor[count].GetComponent<TweenAlpha>()){
			onfloor[count].GetComponent<TweenAlpha>().from = 1.0f;
			onfloor[count].GetComponent<TweenAlpha>().to = 1.0f;
			onfloor[count].GetComponent<TweenAlpha>().style = UITweener.Style.Once;
		}
	}
	
	void OnMouseUp(){
		// Success is judged by the handle's bounds, not the piece's, against the current target
		// block.
		if(GetComponent<BoxCollider>().bounds.Intersects(blocks[count].GetComponent<BoxCollider2D>().bounds)){
			worn.Play();
			Destroy(onfloor[count]);
			onCaio[count].SetActive(true);
			// Shirt, pants and mask remove the body part they cover; the mask also sets the face
			// neutral and swaps in maskFinal.
			if(count == 0){
				Destroy(undershirt);
			}
			else if(count == 1){
				Destroy(shorts);
			}
			else if(count == 4){
				Destroy(hair);
				face.GetComponent<UISprite>().spriteName = "P14_caio_face_state_neutral";
				onCaio[count].GetComponent<SpriteRenderer>().sprite = maskFinal;
			}
			// Piece 7 is the last; count stays at 7 and the drag collider goes off, so no later drag
			// reaches the worn piece or wins again.
			if(count == 7){
				GetComponent<BoxCollider>().enabled = false;
				Invoke("gameWin",1.5f);
			}
			else{
				count++;
				toggleVisibility();
				getCollider();
			}
		}
		else{
			drop.Play();
			// A missed piece goes back to its start, and getCollider brings the handle back over
			// it.
			onfloor[count].transform.position = startPos[count];
			getCollider();
		}
	}
	
	void getCollider(){
		// The handle copies the piece's position and scale, so its hit area matches the piece.
		GetComponent<BoxCollider>().transform.position = onfloor[count].GetComponent<BoxCollider2D>().transform.position;
		GetComponent<BoxCollider>().transform.localScale = onfloor[count].GetComponent<BoxCollider2D>().transform.localScale; 
	}
	
	void toggleVisibility(){
		onfloor[count].SetActive(true);
	}
	
	void gameWin(){
		winScreen.SetActive(true);
		// Depth 100 draws the win panel above the other UI panels.
		winScreen.GetComponent<UIPanel>().depth = 100;
		GameObject.FindGameObjectWithTag("GameManager").SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
			
	}
}
