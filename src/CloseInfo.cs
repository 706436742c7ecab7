using UnityEngine;

public class CloseInfo : MonoBehaviour {

	public GameObject infoObj;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// The object is only hidden, so it keeps its state for reopening.
	/// </summary>
	void OnClick()
	{
        // disable object
		infoObj.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
