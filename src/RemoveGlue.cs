using UnityEngine;

public class RemoveGlue : MonoBehaviour {
	public GameObject obj;

	// Use this for initialization
	void Start () {
		GetComponent<TweenAlpha>().delay = Random.Range(0f,4f);
	}
	
	// Update is called once per frame
	void Update () {
		// obj is destroyed only after the tween stops at zero alpha.
		if(!GetComponent<TweenAlpha>().enabled && GetComponent<TweenAlpha>().value == 0){
			DestroyObject(obj);
		}
	}
}
