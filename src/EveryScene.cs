using UnityEngine;

public class EveryScene : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{	
		// find loading obj
		GameObject _diff;
		_diff = GameObject.FindGameObjectWithTag("loadingOBJ");
		// Not every scene has the loading object, so a missing one is skipped.
		if(_diff != null)
		{
			_diff.GetComponent<singletonOBJ>().disableLoadingOBJ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
