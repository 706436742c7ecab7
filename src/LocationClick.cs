using UnityEngine;

public class LocationClick : MonoBehaviour {
	
	public GameObject obj;
	private TweenAlpha alpha;

	// Use this for initialization
	void Start () {
		alpha = GetComponent<TweenAlpha> ();
	}
	
	// Update is called once per frame
	void Update () {
		// obj is only destroyed once the fade reaches exactly zero.
		if (alpha.value == 0) {
			DestroyObject(obj);
		}
	}
}
