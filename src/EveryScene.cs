using UnityEngine;

public class EveryScene : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{	
		// find loading obj
		GameObject loadingOBJ = GameObject.FindGameObjectWithTag("loadingOBJ");
		// Not every scene has the loading object, so a missing one is skipped.
		if(loadingOBJ != null)
		{
			loadingOBJ.GetComponent<singletonOBJ>().disableLoadingOBJ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
