/*
 * Bobs a bone up and down around its starting height with a sine wave while floating is on. The
 * on/off setting is read from PlayerPrefs and mirrored in a toggle, and the toggle's change
 * handler saves it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Floater : MonoBehaviour
{

    public Transform bone;
    float basePosition;

    public float verticalOffset = 1;
    public float floatSpeed = 1;

    public bool isFloating = true;
    public Toggle toggle;

    // Use this for initialization
    void Start()
    {
        // Captured once, so each frame's offset is added to the original height instead of
        // building up.
        basePosition = bone.localPosition.y;
        isFloating = PlayerPrefs.GetInt("isFloating", 1) == 1;
        toggle.isOn = isFloating;
    }

    // Update is called once per frame
    void Update()
    {
        var pos = 0f;
        if (isFloating)
            pos = Mathf.Sin(Time.timeSinceLevelLoad * floatSpeed) * verticalOffset;
        var newPosition = bone.localPosition;
        // When floating is off, pos stays 0 and the bone snaps back to its base height.
        newPosition.y = pos + basePosition;
        bone.localPosition = newPosition;
    }

    public void ChangeFloatingStatus()
    {
        isFloating = toggle.isOn;
        PlayerPrefs.SetInt("isFloating", isFloating ? 1 : 0);
        PlayerPrefs.Save();
    }
}
