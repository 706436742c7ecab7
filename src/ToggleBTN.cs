/*
 * On click, flips the active state of each listed object, or with onlyFalse set, just deactivates
 * the first one.
 */
using UnityEngine;

public class ToggleBTN : MonoBehaviour
{
	public GameObject[] toggleOBJS;
	
	public bool onlyFalse;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnClick()
	{
		if (onlyFalse){
			// Only index 0 is used here; an empty array throws.
			toggleOBJS[0].SetActive(false);
		}
		else{
		
		for (int i = 0; i < toggleOBJS.Length; i++) 
		{			
			Debug.Log("ClickedToggle");
			
			if (toggleOBJS[i].activeSelf)
			{
				toggleOBJS[i].SetActive(false);
			}
			else
			{
				toggleOBJS[i].SetActive(true);	
			}
			
			
			
		}
		
		}
	}
}
