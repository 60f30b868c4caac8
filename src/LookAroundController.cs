using UnityEngine;

public class LookAroundController : MonoBehaviour
{

    public Transform looker;

    // Put specified values in the extents
    [HideInInspector]
    public Quaternion horizontalExtent1;
    [HideInInspector]
    public Quaternion horizontalExtent2;
    [HideInInspector]
    public Quaternion verticalExtent1;
    [HideInInspector]
    public Quaternion verticalExtent2;

    // Position between 0 and 1 where we are currently
    public float xRot = 0.5f;
    public float yRot = 0.5f;

    // How fast we go toward our extents
    public float rotationSpeed = 1;

    // Update is called once per frame
    void Update()
    {
        // Yaw
        var xr = 0.5f;
        if (Input.GetKey(KeyCode.RightArrow))
            xr = 1;
        else if (Input.GetKey(KeyCode.LeftArrow))
            xr = 0;
        xRot = Mathf.MoveTowards(xRot, xr, Time.deltaTime * rotationSpeed);

        // Pitch
        var yr = 0.5f;
        if (Input.GetKey(KeyCode.UpArrow))
            yr = 1;
        else if (Input.GetKey(KeyCode.DownArrow))
            yr = 0;
        yRot = Mathf.MoveTowards(yRot, yr, Time.deltaTime * rotationSpeed);

        // Calculate rotations
        var horizontalRotation = Quaternion.Slerp(horizontalExtent1, horizontalExtent2, xRot);
        var verticalRotation = Quaternion.Slerp(verticalExtent1, verticalExtent2, yRot);

        // Update
        looker.localRotation = horizontalRotation * verticalRotation;
    }
}
