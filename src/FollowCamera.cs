/*
 * Third-person chase camera. Each frame it eases its pitch and yaw toward the target's rotation
 * plus fixed offsets. It then sits behind a point height above the target, moving closer when
 * something blocks the line of sight. ShakeGround turns following off and jitters the pitch
 * instead.
 */
using System.Collections;
using UnityEngine;
public class FollowCamera : MonoBehaviour
{
    public Transform target;
    public float AngleY;
    public Transform[] cameraSwitchView;
    public GUISkin GUISkin;
    private float yVelocity;
    private float xVelocity;
    private int Switch;
    private float backAngle;
    private float camShake;
    private Vector3 direction;
    private float targetDistance;
    private Transform mTransform;
    public float smooth = 0.3f;
    public float distance = 5f;
    public float height = 5f;
    public float Angle = 20f;
    public bool followingTarget = true;
    public LayerMask lineOfSightMask = 0;
    public void SetAngleY(float angleY)
    {
        // Sets the yaw offset that Update adds to the target's heading; the AngleY field is not
        // used. For example, 180 puts the camera in front of the target, facing it.
        backAngle = angleY;
    }
    public void SetHeight(float newHeight)
    {
        height = newHeight;
    }
    public void SetDistance(float newDistance)
    {
        distance = newDistance;
    }
    public void SetAngle(float newAngle)
    {
        Angle = newAngle;
    }
    private void CameraShake()
    {
        // Random pitch from 0 to 6 degrees, which replaces the whole local rotation on each call.
        Vector3 shakeAngles = new Vector3(UnityEngine.Random.Range(0f, 6f), 0f, 0f);
        mTransform.localEulerAngles = shakeAngles;
    }
    public IEnumerator ShakeGround(float duration, float everySeconds)
    {
        // Following stays off after the shake ends, so the caller must set followingTarget back to
        // true.
        followingTarget = false;
        InvokeRepeating("CameraShake", 0f, everySeconds);
        yield return new WaitForSeconds(duration);
        CancelInvoke("CameraShake");
    }
    private void Awake()
    {
        mTransform = this.transform;
    }
    public void SetTarget(Transform newTarget)
    {
        this.target = newTarget;
    }
    private void Update()
    {
        if (followingTarget)
        {
            // SmoothDampAngle handles the wrap at 360, and smooth is roughly the catch-up time in
            // seconds. A target must be assigned.
            float yaw = Mathf.SmoothDampAngle(this.transform.eulerAngles.y, this.target.eulerAngles.y + backAngle, ref yVelocity, smooth);
            float pitch = Mathf.SmoothDampAngle(mTransform.eulerAngles.x, target.eulerAngles.x + Angle, ref xVelocity, smooth);
            mTransform.eulerAngles = new Vector3(pitch, yaw, 0f);
            // Points opposite the camera's facing, so adding it to the pivot places the camera
            // behind it.
            direction = transform.rotation * -Vector3.forward;
            targetDistance = AdjustLineOfSight(target.position + new Vector3(0f, height, 0f), direction);
            mTransform.position = target.position + new Vector3(0f, height, 0f) + direction * targetDistance;
        }
    }
    private float AdjustLineOfSight(Vector3 origin, Vector3 rayDirection)
    {
        RaycastHit hit;
        // Casts from the pivot toward the camera spot, and a hit within distance stops the camera
        // there: a wall 2.3 away with distance 5 gives 2.3. The default mask 0 hits no layers, so
        // the camera then stays at full distance.
        if (Physics.Raycast(origin, rayDirection, out hit, distance, lineOfSightMask.value))
        {
            return hit.distance;
        }
        return distance;
    }
}
