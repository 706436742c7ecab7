using UnityEngine;

public class StopAnimInTime : MonoBehaviour {
    public float timeToStopAnim;
    private float timer;
    public bool useEventHandler;
	// Use this for initialization
	void Start () {
		
	}

    public void justStop() {
        GetComponent<UISpriteAnimation>().Pause();
    }

	// Update is called once per frame
	void Update () {
        // With useEventHandler, only justStop pauses it; otherwise it pauses after timeToStopAnim
        // seconds.
        if (!useEventHandler) {
            timer += Time.deltaTime;
            if (timer >= timeToStopAnim) {
                GetComponent<UISpriteAnimation>().Pause();
            }
        }
	}
}
