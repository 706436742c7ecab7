using UnityEngine;

public class OpenURL : MonoBehaviour {
	public string url;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// This opens url in the system browser when NGUI reports a click.
	/// </summary>
	void OnClick(){
		Application.OpenURL (url);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
