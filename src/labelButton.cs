using UnityEngine;

public class labelButton : MonoBehaviour
{

	UILabel myTextLabel;
	public string textToCheck;
	
	Camera cam;
	
	public bool isLoadLevel;
	
	public GameObject objToEnable;
	
	
	// Use this for initialization
	void Start ()
	{
		myTextLabel = gameObject.GetComponent<UILabel>();
        // The camera that draws this label's layer maps the mouse into the label's world space.
        cam = NGUITools.FindCameraForLayer(gameObject.layer);

	}
	
	void OnClick()
	{
		
		
	}
		
	// Update is called once per frame
	void Update ()
	{
		// Any left click anywhere is tested. Only a click on the word textToCheck enables the
		// object, and nothing disables it again.
		if (Input.GetMouseButtonDown(0))
		{
			// Get the mouse position
			Vector2 mousePos = Input.mousePosition;

			// Get a world position for it
			Vector3 worldPos = cam.ScreenToWorldPoint(mousePos);

			// Get the specific word clicked on
			string wordClicked = myTextLabel.GetWordAtPosition(worldPos);
	
			// If the correct word was found, enable the object
			if (wordClicked != null && wordClicked.Equals(textToCheck))
			{
				Debug.Log(wordClicked);
				objToEnable.SetActive(true);
			}	
		}
	
	}
}
