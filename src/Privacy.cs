using UnityEngine;

public class Privacy : MonoBehaviour {
	public GameObject panel;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// This only shows the panel; nothing here hides it.
	/// </summary>
	void OnClick(){
		panel.SetActive (true);
	}
}
