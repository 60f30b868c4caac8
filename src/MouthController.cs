/*
 * Opens a jaw bone while Fire1 or either Shift key is held and closes it otherwise. An open
 * fraction changes at driveSpeed per second and poses the jaw between its closed and open position
 * and rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouthController : MonoBehaviour {

    public Transform jawBone;

    public Vector3 mouthClosedPosition;
    public Quaternion mouthClosedRotation;

    public Vector3 mouthOpenPosition;
    public Quaternion mouthOpenRotation;

    public float amountOpen;

    public float driveSpeed = 1;


    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        var keyPressed = false;
        if (Input.GetButton("Fire1"))
            keyPressed = true;
        if (Input.GetKey(KeyCode.RightShift))
            keyPressed = true;
        if (Input.GetKey(KeyCode.LeftShift))
            keyPressed = true;
		if(keyPressed)
        {
            // The fraction is clamped to 0..1; with driveSpeed 1, fully opening or closing takes
            // one second, and 2 halves that.
            amountOpen = Mathf.Clamp01(amountOpen + driveSpeed * Time.deltaTime);
        }
        else
        {
            amountOpen = Mathf.Clamp01(amountOpen - driveSpeed * Time.deltaTime);
        }

        // Position and rotation follow the same fraction, so they stay in step.
        jawBone.transform.localPosition = Vector3.Lerp(mouthClosedPosition, mouthOpenPosition, amountOpen);
        jawBone.transform.localRotation = Quaternion.Slerp(mouthClosedRotation, mouthOpenRotation, amountOpen);
    }
}
