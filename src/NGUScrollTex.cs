using UnityEngine;

public class NGUScrollTex : MonoBehaviour {

	//scrolling
	float uvOffset = 0;
	public float uvAnimationRate;
	
	//texture
	UITexture myTex;

	// Use this for initialization
	void Start () {
		myTex = GetComponent<UITexture>();
	}
	
	// Update is called once per frame
	void Update () {
		//use uvRect instead of materials
		uvOffset += Time.deltaTime * uvAnimationRate;
		
		if(myTex){
			myTex.uvRect = new Rect(uvOffset, myTex.uvRect.y, 1, 1);
		}
		
	}
}
