/*
 * Orbits Camera.main around a target for the local player only. Holding the middle mouse button
 * drags yaw and pitch, the scroll wheel changes distance, and LateUpdate places the camera that
 * far behind the target along the resulting rotation.
 */
using Mirror;
using UnityEngine;

public class ThirdPersonCamera : NetworkBehaviour
{
    public float distance = 5f;
    public float minDistance = 2f;
    public float maxDistance = 10f;
    public float xSpeed = 120f;
    public float ySpeed = 80f;
    public float yMinLimit = 15f;
    public float yMaxLimit = 60f;
    
    private float x = 0f;
    private float y = 0f;
    public Transform target;

    void Start()
    {
        if (!isLocalPlayer) return; // Only run for the local player
        
        // Ensure the camera has a target to follow
        if (target == null)
        {
            // Without an assigned target, the camera orbits this player object itself.
            target = this.transform; // Assign the player automatically
        }
        
        Vector3 angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
    }

    void LateUpdate()
    {
        if (!isLocalPlayer) return;
        if (target == null) return;

        if (Input.GetMouseButton(2))
        {
            x += Input.GetAxis("Mouse X") * xSpeed * Time.deltaTime;
            y -= Input.GetAxis("Mouse Y") * ySpeed * Time.deltaTime;
            // Pitch stays between 15 and 60 degrees by default.
            y = ClampAngle(y, yMinLimit, yMaxLimit);
        }
        // Smooth Distance Update
        float scroll = Input.GetAxis("Mouse ScrollWheel");
        if (Mathf.Abs(scroll) > 0.01f)
        {
            // A scroll of 0.1 pulls the camera in by 0.5, kept between 2 and 10.
            distance = Mathf.Clamp(distance - scroll * 5f, minDistance, maxDistance);
        }

        Quaternion rotation = Quaternion.Euler(y, x, 0);
        Vector3 negDistance = new Vector3(0.0f, 0.0f, -distance);
        // With zero yaw and pitch and a distance of 5, the camera sits at the target position plus
        // (0, 0, -5).
        Vector3 position = rotation * negDistance + target.position;

        Camera.main.transform.rotation = rotation;
        Camera.main.transform.position = position;
    }

    /// <summary>
    /// Wraps the angle by one turn only when it lies beyond plus or minus 360, then clamps it into
    /// the given range.
    /// </summary>
    private float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f) angle += 360f;
        if (angle > 360f) angle -= 360f;
        return Mathf.Clamp(angle, min, max);
    }
}
