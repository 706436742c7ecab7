/*
 * Runs a chase minigame each frame. Caio moves by accelerometer tilt or, on devices without one,
 * by the Horizontal/Vertical axes, while Mae walks back and forth between x -1.5 and 0.
 * GAMEMANAGER_4_Caio's trigger callbacks set inBlockWin and inBlockVisible, and UpdateBlocks turns
 * them into a result. Entering a win block shows winScreen. Being in a visible block while Mae
 * walks toward Caio shows loseScreen. Both outcomes then deactivate the object tagged GameManager.
 */
using UnityEngine;

public class GAMEMANAGER_4V2 : MonoBehaviour
{
	
	private float timer;
	public GameObject winScreen;
	public GameObject loseScreen;
	public bool inBlockWin;
	public bool inBlockVisible;
	public bool changeOrientation;
	public GameObject Caio;
	public GameObject Mae;
	/// <summary>
	/// Mae's walking direction: UpdateMae flips it at the path ends, and UpdateBlocks reads it to
	/// tell whether Mae is heading toward Caio.
	/// </summary>
	bool MaeRight = true;
	/// <summary>
	/// Mae moves at this many units per second; Caio's moves use three times this, 0.6 units per
	/// second.
	/// </summary>
	float speed = 0.2f;
	
	public enum Directions{Right, Left, Up, Down};
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Blocks are judged on positions from the end of the previous frame, before Caio and Mae
		// move this frame.
		UpdateBlocks();
		UpdateCaio();
		UpdateMae();	
	}
	
	void UpdateBlocks(){
		
		if(inBlockVisible == true){
			// Caio is caught when Mae is on his side and heading toward him: e.g. MaeRight with
			// Mae at x -1.0 and Caio at -0.5 loses, while Mae at -0.2 walking right past Caio at
			// -0.5 does not.
			if( (MaeRight && Mae.transform.position.x <= Caio.transform.position.x) || (!MaeRight && Mae.transform.position.x >= Caio.transform.position.x)){
				loseScreen.SetActive(true);
				GameObject.FindGameObjectWithTag("GameManager").SetActive(false);
				
			}	
		}
		
		if(inBlockWin == true){
			winScreen.SetActive(true);
			GameObject.FindGameObjectWithTag("GameManager").SetActive(false);
		}
	}
	
	void UpdateMae(){
		if(MaeRight){
			Mae.GetComponent<UISprite>().spriteName = "P13_mae_head_right";
			Mae.transform.Translate(Vector3.right * speed * Time.deltaTime);
		
			// Mae turns once x reaches 0 and again once it falls to -1.5, so she can pass either
			// end by up to one frame's step (about 0.0033 at 60 fps).
			if(Mae.transform.position.x >= 0){
				MaeRight = false;
			}
		}
		else{
			Mae.GetComponent<UISprite>().spriteName = "P13_mae_head_left";
			Mae.transform.Translate(Vector3.left * speed * Time.deltaTime);
		
			if(Mae.transform.position.x <= -1.5){
				MaeRight = true;
			}
			
		}
	}
	
	void UpdateCaio(){
		
		// Caio must carry at least three PolygonCollider2D components: index 0 is enabled for the
		// front sprite, 1 for right and 2 for left, so the active hit shape follows the head
		// sprite.
		PolygonCollider2D[] polygons = Caio.GetComponents<PolygonCollider2D>();
		
		if(SystemInfo.supportsAccelerometer == true){
		// Get the input vector from the accelerometer and make it length 1 at most
		Vector3 directionVector = new Vector3(0,0,0);
		
		directionVector.x = Input.acceleration.x;
		directionVector.y = Input.acceleration.y;
				
		// Only vectors longer than 1 are shortened; weaker tilts keep their size for the threshold
		// tests below.
		if (directionVector.sqrMagnitude > 1)
			directionVector.Normalize();
		
		// Get Caio position and movement direction from given input
		// movement is setup to be a little more permissive in y and less in x
		if(directionVector.x >= 0.35f){
			// Tilt x of 0.35 or more snaps to full right; below -0.35 snaps left; anything
			// between, e.g. 0.2, gives 0 and the front sprite and collider.
			directionVector.x = 1;
			Caio.GetComponent<UISprite>().spriteName = "P13_caio_head_right";
			Caio.GetComponent<UIWidget>().SetDimensions(121, 105);
			polygons[0].enabled = false;
			polygons[1].enabled = true;
			polygons[2].enabled = false;
		}
		else if(directionVector.x < -0.35f){
			directionVector.x = -1;
			Caio.GetComponent<UISprite>().spriteName = "P13_caio_head_left";
			Caio.GetComponent<UIWidget>().SetDimensions(121, 105);
			polygons[0].enabled = false;
			polygons[1].enabled = false;
			polygons[2].enabled = true;
		}
		else{
			directionVector.x = 0;
			Caio.GetComponent<UISprite>().spriteName = "P13_caio_head_front";
			Caio.GetComponent<UIWidget>().SetDimensions(109, 114);
			polygons[0].enabled = true;
			polygons[1].enabled = false;
			polygons[2].enabled = false;
		}
		
		// Vertical thresholds are uneven: up needs only 0.15, but down needs below -0.65, so a
		// reading of -0.4 still means no vertical movement.
		if(directionVector.y >= 0.15f){
			directionVector.y = 1;
		}
		else if(directionVector.y < -0.65f){
			directionVector.y = -1;
		}
		else{
			directionVector.y = 0;
		}
			
		// Use this vector to move Caio around
		directionVector *= 3 * speed * Time.deltaTime;
		// Each axis is now -1, 0 or 1, so straight moves go 0.6 units per second and diagonal ones
		// about 0.85.
		Caio.transform.Translate(directionVector);
			
		}
		
		else{
			
			// Horizontal and vertical are handled separately, so diagonal keyboard moves also
			// reach about 0.85 units per second.
			if (Input.GetAxisRaw("Horizontal") > 0){
				Caio.transform.Translate(Vector3.right * 3 * speed * Time.deltaTime);	
				Caio.GetComponent<UISprite>().spriteName = "P13_caio_head_right";
				Caio.GetComponent<UIWidget>().SetDimensions(121, 105);
				polygons[0].enabled = false;
				polygons[1].enabled = true;
				polygons[2].enabled = false;
			}
			else if (Input.GetAxisRaw("Horizontal") < 0){
				Caio.transform.Translate(Vector3.left * 3 * speed * Time.deltaTime);
				Caio.GetComponent<UISprite>().spriteName = "P13_caio_head_left";	
				Caio.GetComponent<UIWidget>().SetDimensions(121, 105);
				polygons[0].enabled = false;
				polygons[1].enabled = false;
				polygons[2].enabled = true;
			}
			else{
				Caio.GetComponent<UISprite>().spriteName = "P13_caio_head_front";
				Caio.GetComponent<UIWidget>().SetDimensions(109, 114);
				polygons[0].enabled = true;
				polygons[1].enabled = false;
				polygons[2].enabled = false;
			}
		
			// Vertical moves leave the sprite and colliders as the horizontal branch set them.
			if (Input.GetAxisRaw("Vertical") > 0){
				Caio.transform.Translate(Vector3.up * 3 * speed * Time.deltaTime);	
			}
			else if (Input.GetAxisRaw("Vertical") < 0){
				Caio.transform.Translate(Vector3.down * 3 * speed * Time.deltaTime);	
			}
		}
	}
	
	
}
