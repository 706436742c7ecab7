using UnityEngine;

public class SpriteAnimationController : MonoBehaviour {
    private UISpriteAnimation spriteAnimation;
    private float timer;
    public float timeCap;
	public bool timeCapRange;
    public float timeCapMin;
    public float timeCapMax;
    // Use this for initialization
    void Start () {
        spriteAnimation = gameObject.GetComponent<UISpriteAnimation>();
        spriteAnimation.loop = false;//so it does not loop when the component is created
        spriteAnimation.Pause();
        // With timeCapRange, each wait is drawn anew between timeCapMin and timeCapMax.
        if (timeCapRange) {
            timeCap = Random.Range(timeCapMin,timeCapMax);
        }
    }
    
    // Update is called once per frame
    void Update () {
        timer += Time.deltaTime;
        if (timer > timeCap)
        {
			if (timeCapRange) {
				timeCap = Random.Range(timeCapMin,timeCapMax);
			}
            // Reset to zero rather than subtracting timeCap, so the frame's overshoot is dropped.
            timer = 0;
            spriteAnimation.Play();
        }
    }
}
