using UnityEngine;

public class TweenRect : MonoBehaviour
{
	private UITexture myTex;
	public float animateXSpeed;
	
	
	// Use this for initialization
	void Start ()
	{
	
		myTex = GetComponent<UITexture>();	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		Rect r = new Rect(myTex.uvRect);

		// Shifting the UV x offset scrolls the texture sideways, in UV units per second.
		r.x += animateXSpeed * Time.deltaTime;
		myTex.uvRect = r;
	}
}
