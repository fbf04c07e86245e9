using UnityEngine;

/// <summary>
/// This script moves the camera towards a target object
/// </summary>
public class CameraMove : MonoBehaviour
{
    public Transform CameraTarget;
    public const float CAMERA_LERP_SPEED = 2;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (CameraTarget != null)
        {
            // Lerping through Vector2 drops Z, so the camera's own depth is lost and must be set
            // again below; the step is a fraction of the gap, so movement slows as the camera
            // nears the target.
            Vector3 pos = Vector2.Lerp(transform.position, CameraTarget.transform.position, CAMERA_LERP_SPEED * Time.deltaTime);
            pos.z = -10; // Force camera Z to stay the same
            transform.position = pos;
        }

    }
}
