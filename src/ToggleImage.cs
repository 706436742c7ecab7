/*
 * Alternates the UITexture between the texture it started with and newTexture on each click.
 */
using UnityEngine;

public class ToggleImage : MonoBehaviour
{

private Texture origTexture;

public Texture newTexture;

private bool isToggle;
	// Use this for initialization
	void Start ()
	{
		// Captured once in Start so the second click can restore it.
		origTexture = GetComponent<UITexture>().mainTexture;
		isToggle = false;
	
	}
	
	
	void OnClick ()
	{
		if (!isToggle)
		{
			GetComponent<UITexture>().mainTexture = newTexture;
			
			isToggle = true;
		}
		else if (isToggle)
		{
			GetComponent<UITexture>().mainTexture = origTexture;
			
			isToggle = false;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
