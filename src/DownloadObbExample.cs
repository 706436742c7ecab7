/*
 * Fades the load screen panel out frame by frame at startup, then saves completion in PlayerPrefs
 * and deactivates the screen.
 */
using UnityEngine;

public class DownloadObbExample : MonoBehaviour {

	public UILabel status;
	public GameObject loadScreen;
	
	private bool isLoaded;
	
	private string OBBLoaded;
	
	private float alpha;

	void Start () 
	{
		isLoaded = false;
		alpha = loadScreen.GetComponent<UIPanel>().alpha;
		
		if (PlayerPrefs.HasKey("OBBLoaded"))
		{
			OBBLoaded = PlayerPrefs.GetString("OBBLoaded");
		}
		else
		{
			OBBLoaded = "false";
		}
			
			
		
		// Replaces the stored value, so the fade runs on every start.
		OBBLoaded = "false";
	}
	
	void Update ()
	{
		
		if (OBBLoaded == "false")
		{
			if (!isLoaded)
			{
				isLoaded = true;
			}
			
			if (isLoaded)
			{
	
				// At 0.1 per frame, a starting alpha of 1 drops below 0 after about eleven frames;
				// the panel keeps its last assigned value.
				if (alpha < 0f)
				{
					alpha = 0;
					
					OBBLoaded = "true";
					PlayerPrefs.SetString("OBBLoaded", OBBLoaded);
					
					PlayerPrefs.Save();
				}
				else
				{
					alpha -= .1f;
					loadScreen.GetComponent<UIPanel>().alpha = alpha;
				}
				
			}
		}
		
		if (OBBLoaded == "true")
		{
			loadScreen.SetActive(false);
		}
		

	}
}
