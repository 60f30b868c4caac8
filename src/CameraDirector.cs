/*
 * Places and spins the view camera from a zoom fraction and a count of quarter turns. Both are
 * restored from PlayerPrefs at start and saved on every change, and ChangeCameraStatus takes zoom
 * from the slider each time.
 */
using UnityEngine;
using UnityEngine.UI;

public class CameraDirector : MonoBehaviour
{

    public Camera viewCamera;
    float zoomAmount;
    int rotationSteps;
    public Slider zoomSlider;

    public Vector3 extent1;
    public Vector3 extent2;

    // Use this for initialization
    void Start()
    {
        zoomAmount = PlayerPrefs.GetFloat("zoom", 0);
        rotationSteps = PlayerPrefs.GetInt("rotate", 0);

        zoomSlider.value = zoomAmount;
        UpdateCamera();
    }

    void UpdateCamera()
    {
        // A zoomAmount of 0 puts the camera at extent1 and 1 puts it at extent2; Vector3.Lerp
        // clamps values outside 0..1.
        viewCamera.transform.position = Vector3.Lerp(extent1, extent2, zoomAmount);
        // Each step turns 90 degrees about z, so steps 0 to 3 give 0, 90, 180 and 270 degrees.
        viewCamera.transform.localEulerAngles = new Vector3(0, 0, rotationSteps * 90);
    }

    public void RotateCameraAStep()
    {
        rotationSteps = (rotationSteps + 1) % 4;
        ChangeCameraStatus();
    }

    public void ChangeCameraStatus()
    {
        // Adding 4 before the modulo maps a negative count into 0..3, so -1 becomes 3.
        rotationSteps = (rotationSteps + 4) % 4;
        zoomAmount = zoomSlider.value;
        UpdateCamera();
        PlayerPrefs.SetInt("rotate", rotationSteps);
        PlayerPrefs.SetFloat("zoom", zoomAmount);
        PlayerPrefs.Save();
    }
}
