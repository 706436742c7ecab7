using UnityEngine;

public class ToggleHowToBtn : MonoBehaviour
{

	public int btnNum;
	
	public GameObject[] hideOBJS;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	void OnClick()
	{
		string tagName = "HowTo" + btnNum;
		
		// Panels are hidden only while the object tagged "HowTo" plus btnNum, e.g. "HowTo2", is
		// active; the tag lookup finds no inactive object.
		GameObject howTo = GameObject.FindGameObjectWithTag(tagName);
		if (howTo != null && howTo.activeSelf)
		{
			Debug.Log("Active");
			
			//hide other stuff
			for (int i = 0; i < hideOBJS.Length; i++) 
			{
				if (hideOBJS[i].activeSelf)
				{
					hideOBJS[i].SetActive(false);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
