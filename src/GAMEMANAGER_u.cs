using UnityEngine;

public class GAMEMANAGER_u : MonoBehaviour {

	public GameObject winScreen;
	public GameObject loseScreen;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// OnMouseDown fires only if this object has a Collider.
	/// </summary>
	void OnMouseDown(){
		Debug.Log ("Clicked");
	}

	// Update is called once per frame
	void Update () {
	
	}
}
