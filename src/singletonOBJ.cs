using UnityEngine;

public class singletonOBJ : MonoBehaviour
{
	public GameObject LoadingOBJ;
	
	static public bool exists;
	// Use this for initialization
	void Start ()
	{
		// exists is static, so a later copy destroys itself and only the first persists across
		// scene loads.
		if (exists)
        Object.Destroy(gameObject);
    	else
    		exists = true;
		
		Object.DontDestroyOnLoad(gameObject);
	
	}
		
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void enableLoadingOBJ()
	{
		Fader.Instance.FadeIn(.5f);
	}
	
	public void disableLoadingOBJ()
	{
		Fader.Instance.FadeOut(.5f);
	}
}
