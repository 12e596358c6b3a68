/*
 * 
 * This script represents a camera whose X-Angle (rotation around the Global X Axis) is controlled by the mouse scroll wheel
 * 
 */

using UnityEngine;

public class CameraAngle : MonoBehaviour
{

    [SerializeField]
    protected Vector3 m_from = new Vector3(15, 0, 0);
    [SerializeField]
    protected Vector3 m_to = new Vector3( 0, 0, 0);

    void Start()
    {

    }

    void Update()
    {

        Quaternion from = Quaternion.Euler(m_from);
        Quaternion to = Quaternion.Euler(m_to);
        // The tilt tracks only this frame's scroll delta, so the camera snaps back to m_from when
        // the wheel stops. Lerp clamps t to 0–1, so scrolling up with any delta at or above about
        // 0.083 reaches m_to.
        float t = Input.GetAxis("Mouse ScrollWheel") * -12f;

        transform.localRotation = Quaternion.Lerp(from, to, t);
    }
}
