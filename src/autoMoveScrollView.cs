using UnityEngine;

public class autoMoveScrollView : MonoBehaviour
{

	
	UIDragScrollView myScroll;
	public float dragSpeed;
	// Use this for initialization
	void Start ()
	{
		myScroll = gameObject.GetComponent<UIDragScrollView>();	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
		// Drags sideways by dragSpeed units per second, whatever the frame rate.
		myScroll.forceDrag(new Vector2((dragSpeed * Time.deltaTime), 0));	
	}
}
