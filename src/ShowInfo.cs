using UnityEngine;

public class ShowInfo : MonoBehaviour {
    public GameObject showObj;
    // Use this for initialization
    void Start () {
		
	}
    void OnClick()
    {
        // Only shows the panel; this script never hides it again.
        showObj.SetActive(true);
    }
    // Update is called once per frame
    void Update () {
		
	}
}
