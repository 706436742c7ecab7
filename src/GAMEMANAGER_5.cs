/*
 * Places dress-up pieces on Caio one at a time in index order 0 to 7. Each frame, if the current
 * piece parts[ActivePart] is within 0.1 of targets[ActivePart], it is snapped there and frozen.
 * Its sprite is swapped and any body part it covers is hidden, then the next piece appears at a
 * fixed start. Placing piece 7 also reveals piece 8, shows the win screen, sets the face and mask
 * to neutral and deactivates the GameManager-tagged object.
 */
using UnityEngine;

public class GAMEMANAGER_5 : MonoBehaviour
{
	public GameObject winScreen;
	public GameObject loseScreen;
	
	public int ActivePart;
	public GameObject hair;
	public GameObject shorts;
	public GameObject undershirt;
	public GameObject body;
	public GameObject face;
	
	public GameObject onfloor;
	public GameObject part;
	
	/// <summary>
	/// parts, targets and dragdropNames share one index order; Update reads targets only up to
	/// index 7.
	/// </summary>
	public GameObject[] parts = new GameObject[9];
	public GameObject[] targets = new GameObject[9];
	
	public bool[] done = new bool[9];
	
	string[] names = {"shirt","pants","left", "right", "mask", "cape","gun", "bp1","bp2"};
	string[] onfloorNames = {"P14_onfloor_top", "P14_onfloor_pants", "P14_onfloor_boot_left", "P14_onfloor_boot_right", "P14_onfloor_mask","P14_onfloor_cape","P14_onfloor_gun","P14_onfloor_backpack","bp2_not_needed"};
	string[] dragdropNames = {"P14_dragdrop_top", "P14_dragdrop_pants", "P14_dragdrop_boot_left", "P14_dragdrop_boot_right", "P14_dragdrop_mask_state_skeptical","P14_dragdrop_cape","P14_dragdrop_gun","P14_dragdrop_backpack","P14_dragdrop_backpack_straps"};
	
	/// <summary>
	/// The body object hidden when the piece at the same index is placed; only shirt (0), pants (1)
	/// and mask (4) cover something, the rest stay null.
	/// </summary>
	GameObject[] coveredParts = new GameObject[9];

	// Use this for initialization
	void Start () 
	{
		ActivePart = 0;
		Input.gyro.enabled = true;
		
		for(int i = 0; i < 9; i++)
			done[i] = false;
		
		for(int i = 0; i < 9; i++)
			coveredParts[i] = null;
		
		coveredParts[0] = undershirt;
		coveredParts[1] = shorts;
		coveredParts[4] = hair;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Once ActivePart reaches 8 this guard stops all further placement checks.
		if(ActivePart <= 7) 
		{
			Vector3 itempos = parts[ActivePart].transform.position;
			Vector3 tpos = targets[ActivePart].transform.position;
			if(Vector3.Distance(itempos, tpos) < 0.1)
			{
				itempos = parts[ActivePart].transform.position;
				// Moving by the remaining offset puts the piece right on its target instead of 0.1
				// away.
				parts[ActivePart].transform.Translate(tpos - itempos);
				parts[ActivePart].SetActive(true);
				// Kinematic so physics no longer moves the placed piece.
				parts[ActivePart].GetComponent<Rigidbody2D>().isKinematic = true;
				if(coveredParts[ActivePart] != null)
					coveredParts[ActivePart].SetActive(false);
				
				parts[ActivePart].GetComponentInChildren<UISprite>().spriteName = dragdropNames[ActivePart];
				// back_pack needs backpack_straps
				if(ActivePart == 7)
					parts[ActivePart+1].SetActive(true);
				
				ActivePart += 1;
				
				// ActivePart == 8 means the game is over
				if(ActivePart == 8)
				{
					winScreen.SetActive(true);
					part.SetActive(false);
					face.GetComponent<UISprite>().spriteName = "P14_caio_face_state_neutral";
					// The Mask child of piece 4 gets the neutral sprite to match the neutral face.
					GameObject Mask = parts[4].transform.FindChild("Mask").gameObject;
					Mask.GetComponent<UISprite>().spriteName = "P14_dragdrop_mask_state_neutral";
					GameObject.FindGameObjectWithTag("GameManager").SetActive(false);
				}
				
				else
				{
					// Every following piece starts from the same point, (-0.875, -0.5).
					parts[ActivePart].transform.position = new Vector3(-0.875f, -0.5f, 0);
					parts[ActivePart].SetActive(true);
				}
				
			}
		}
	}
}
