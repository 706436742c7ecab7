using UnityEngine;

public class hidePopup : MonoBehaviour
{
	
	public GameObject popup;
	
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnClick()
	{
		// The popup hides half a second after the click, not at once.
		Invoke("HidePopup",.5f);
	}
	
	void HidePopup()
	{
		popup.SetActive(false);
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
