/*
 * Gives a clicked ingredient a bounce: the main object nudges up and springs back, the ingredient
 * grows and shrinks, and a sound plays. Start records the ingredient's scale and the main object's
 * position once, and each click tweens back to those stored values as the rest pose.
 */
using UnityEngine;

public class ShowIngredient : MonoBehaviour {
    public AudioSource interactionAudio;
    public GameObject ingredient;
    public GameObject mainObj;
    private float origScaleX, origScaleY, origScaleZ;
    private float objPosX, objPosY, objPosZ;
    public iTween.EaseType easeType;
    public float multiplier;
    public float time;
    public float delay;
    private float moveOffset;
    private float moveTime;
    private float moveDelay;
    // Use this for initialization
    void Start () {
        origScaleX = ingredient.GetComponent<Transform>().localScale.x;
        origScaleY = ingredient.GetComponent<Transform>().localScale.y;
        origScaleZ = ingredient.GetComponent<Transform>().localScale.z;
        objPosX = mainObj.GetComponent<Transform>().position.x;
        objPosY = mainObj.GetComponent<Transform>().position.y;
        objPosZ = mainObj.GetComponent<Transform>().position.z;
        moveOffset = 0.1f;
        moveTime = 0.5f;
        moveDelay = 0.25f;
    }
    void OnClick()
    {
        // Acts as a busy gate: the effect starts only when the ingredient's x scale equals its
        // stored value, so a click while the scale tween has moved it away is ignored.
        if (ingredient.GetComponent<Transform>().localScale.x == origScaleX)
        {
            iTween.MoveTo(mainObj, iTween.Hash("position", new Vector3(objPosX, objPosY + moveOffset, objPosZ), "time", moveTime));
            // This return move starts 0.25s in and runs 0.75s (0.5 × 1.5), so the bounce settles
            // 1.0s after the click.
            iTween.MoveTo(mainObj, iTween.Hash("position", new Vector3(objPosX, objPosY, objPosZ), "easetype", iTween.EaseType.easeOutElastic, "delay", moveDelay, "time", moveTime * 1.5));
            iTween.ScaleTo(ingredient, iTween.Hash("scale", new Vector3(origScaleX * multiplier, origScaleY * multiplier, origScaleZ * multiplier), "easetype", easeType, "time", time));
            iTween.ScaleTo(ingredient, iTween.Hash("scale", new Vector3(origScaleX, origScaleY, origScaleZ), "easetype", easeType, "delay", delay, "time", time));
            interactionAudio.Play();
        }
    }
    // Update is called once per frame
    void Update () {
        
	}
}
