using UnityEngine;

/// <summary>
/// Opens or closes settingsDialogue on tap, depending on stateToChange.
/// </summary>
public class SettingsDialogue : MonoBehaviour {
    public GameObject settingsDialogue;
    public bool stateToChange;
    // Use this for initialization
    void Start() {
        // Hides the loading overlay when this scene starts; skipped if no object has the
        // loadingOBJ tag.
        GameObject loadingOBJ = GameObject.FindGameObjectWithTag ("loadingOBJ");
        if (loadingOBJ != null) {
            loadingOBJ.GetComponent<singletonOBJ> ().disableLoadingOBJ ();
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
    void OnClick()
    {
        settingsDialogue.SetActive(stateToChange);
    }

}
