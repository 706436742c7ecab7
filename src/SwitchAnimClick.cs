/*
 * Swaps a sprite animation to a one-shot alternate clip on click and restores the original looping
 * clip once it finishes. Start records the original atlas, sprite name and frame prefix, OnClick
 * applies the new set, and Update puts the originals back when the new prefix is set and playback
 * has stopped.
 */
using UnityEngine;

public class SwitchAnimClick : MonoBehaviour {
    public UIAtlas newAtlas;
    private UIAtlas origAtlas;
    public string newSpriteName;
    private string origSpriteName;
    public string newNamePrefix;
    private string origNamePrefix;
    private bool isSwitch;
    // Use this for initialization
    void Start () {
        origNamePrefix = GetComponent<UISpriteAnimation>().namePrefix;
        origAtlas = GetComponent<UISprite>().atlas;
        origSpriteName = GetComponent<UISprite>().spriteName;
        isSwitch = false;
    }
    void OnClick()
    {
        if (!isSwitch)
        {
            GetComponent<UISpriteAnimation>().namePrefix = newNamePrefix;
            GetComponent<UISprite>().atlas = newAtlas;
            GetComponent<UISprite>().spriteName = newSpriteName;
            // The frame list is rebuilt after the prefix and atlas change so it matches the new
            // set, and looping is turned off so the clip can end and Update can see it stop.
            GetComponent<UISpriteAnimation>().RebuildSpriteList();
            GetComponent<UISpriteAnimation>().loop = false;
            GetComponent<UISpriteAnimation>().ResetToBeginning();
            isSwitch = true;
        }
    }
    // Update is called once per frame
    void Update () {
        if (GetComponent<UISpriteAnimation>().namePrefix == newNamePrefix && !GetComponent<UISpriteAnimation>().isPlaying)
        {
            GetComponent<UISpriteAnimation>().namePrefix = origNamePrefix;
            GetComponent<UISprite>().atlas = origAtlas;
            GetComponent<UISprite>().spriteName = origSpriteName;
            GetComponent<UISpriteAnimation>().RebuildSpriteList();
            GetComponent<UISpriteAnimation>().loop = true;
            GetComponent<UISpriteAnimation>().ResetToBeginning();
            isSwitch = false;
        }
    }
}
