/*
 * Swings a bone between two rotations with a sine wave while waving is on. The setting is read
 * from PlayerPrefs, shown in a toggle and saved by the toggle's change handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class Waver : MonoBehaviour {

    public Quaternion extent1;
    public Quaternion extent2;
    public Transform bone;

    public float waveSpeed = 1;

    public bool isWaving = true;
    public Toggle toggle;

    // Use this for initialization
    void Start () {
        isWaving = PlayerPrefs.GetInt("isWaving", 1) == 1;
        toggle.isOn = isWaving;
    }
	
	// Update is called once per frame
	void Update () {
        var pos = 0.5f;
        if (isWaving)
            pos = Mathf.Sin(Time.timeSinceLevelLoad * waveSpeed) * 0.5f + 0.5f;
        Quaternion newRotation = Quaternion.Slerp(extent1, extent2, pos);
        bone.localRotation = newRotation;
	}

    public void ChangeWavingStatus()
    {
        isWaving = toggle.isOn;
        PlayerPrefs.SetInt("isWaving", isWaving ? 1 : 0);
        PlayerPrefs.Save();
    }
}
