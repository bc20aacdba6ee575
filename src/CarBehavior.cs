/*
 * Casts seven rays from a sensor transform on every physics step. Hits become a summed steering
 * value and a braking value, written to newInputSteer, longRayBraking and raycasting. Each frame
 * it also spins four wheel transforms while the Player on the same object is not stopped. Update
 * reads the Player that Start fetches, so Start must run first. Each Rays call rebuilds every
 * per-ray result from scratch. Rays on the sensor's right push steering negative and rays on its
 * left push it positive, and closer hits push harder.
 */
using UnityEngine;

public class CarBehavior : MonoBehaviour {


    /// <summary>
    /// These are ray lengths in world units for the ±25° wide pair, the ±7° tight pair, the
    /// straight-ahead ray and the ±90° side pair. Each length also divides that ray's hit distance
    /// to scale its response.
    /// </summary>
    public int wideRayDistance = 20;
    public int tightRayDistance = 20;   
    public int longRayDistance = 20;
    public int sideRayDistance = 4;

    
    /// <summary>
    /// All four wheels are rotated about their local X axis in Update.
    /// </summary>
    public Transform tireFrontLeft;
    public Transform tireFrontRight;
    public Transform tireBackLeft;
    public Transform tireBackRight;    
    
    /// <summary>
    /// This is the number of degrees each wheel turns in the current frame.
    /// </summary>
    private float rotationSpeed;

    private Player player;

    /// <summary>
    /// Only colliders on these layers count as ray hits.
    /// </summary>
    public LayerMask raycastLayers;
    /// <summary>
    /// This is the sum of the side-ray contributions: negative when obstacles are to the right and
    /// positive when they are to the left.
    /// </summary>
    private float newInputSteer;
    /// <summary>
    /// This ranges from 0 when the long ray misses up to brakeRaycast for a hit at the sensor
    /// itself.
    /// </summary>
    private float longRayBraking;
    private bool raycasting;

    /// <summary>
    /// This gives the origin and orientation of every ray.
    /// </summary>
    public Transform sensorTransform;

    /// <summary>
    /// This is the braking value produced by a long-ray hit at zero distance.
    /// </summary>
    public float brakeRaycast = 500f;
    
    void Rays()
    {
        // The sensor's forward direction in world space; each ray rotates it about the sensor's
        // up axis.
        Vector3 sensorForward = sensorTransform.transform.TransformDirection(Vector3.forward);
        // White lines show every ray at full length on each step; rays that hit are drawn again in
        // red below.
        Debug.DrawRay(sensorTransform.transform.position, Quaternion.AngleAxis(25,sensorTransform.up)* sensorForward * wideRayDistance, Color.white);
        Debug.DrawRay(sensorTransform.transform.position, Quaternion.AngleAxis(-25, sensorTransform.up)* sensorForward * wideRayDistance, Color.white);
        Debug.DrawRay(sensorTransform.transform.position, Quaternion.AngleAxis(7, sensorTransform.up) * sensorForward * tightRayDistance, Color.white);
        Debug.DrawRay(sensorTransform.transform.position, Quaternion.AngleAxis(-7, sensorTransform.up)* sensorForward * tightRayDistance, Color.white);
        Debug.DrawRay(sensorTransform.transform.position, Quaternion.AngleAxis(0, sensorTransform.up)* sensorForward * longRayDistance, Color.white);
        Debug.DrawRay(sensorTransform.transform.position, Quaternion.AngleAxis(90, sensorTransform.up)* sensorForward * sideRayDistance, Color.white);
        Debug.DrawRay(sensorTransform.transform.position, Quaternion.AngleAxis(-90, sensorTransform.up) * sensorForward * sideRayDistance, Color.white);
        // One RaycastHit is reused by every cast, and each branch reads its distance right after
        // its own cast.
        RaycastHit hit;
        bool rightFarHit = false;
        bool leftFarHit = false;
        bool rightCloseHit = false;
        bool leftCloseHit = false;
        bool sideRightHit = false;       
        bool sideLeftHit = false;
        bool longRayHit = false;
        
        // Each contribution starts at zero, so rays that miss add nothing to the sum.
        float rightFarSteer = 0;
        float leftFarSteer = 0;
        float rightCloseSteer = 0;
        float leftCloseSteer = 0;
        float leftSideSteer = 0;
        float rightSideSteer = 0;
        // For the right wide ray, Mathf.Lerp clamps its fraction to 0..1, so steer runs from -0.5
        // at the sensor to 0 at the ray's end. With wideRayDistance 20, a hit at 5 gives
        // Lerp(-0.5, 0, 0.25) = -0.375.
        if (Physics.Raycast(sensorTransform.transform.position, Quaternion.AngleAxis(25,sensorTransform.up)* sensorForward, out hit, wideRayDistance, raycastLayers))
        {
            Debug.DrawRay(sensorTransform.transform.position, Quaternion.AngleAxis(25, sensorTransform.up) * sensorForward * wideRayDistance, Color.red);
            rightFarSteer = Mathf.Lerp(-.5f, 0, hit.distance / wideRayDistance);
            rightFarHit = true;
        }
        else
        {
            rightFarSteer = 0;
            rightFarHit = false;
        }
        // This mirrors the right wide ray with a positive weight of 0.5.
        if (Physics.Raycast(sensorTransform.transform.position, Quaternion.AngleAxis(-25,sensorTransform.up)* sensorForward, out hit, wideRayDistance, raycastLayers))
        {
            Debug.DrawRay(sensorTransform.transform.position, Quaternion.AngleAxis(-25, sensorTransform.up) * sensorForward * wideRayDistance, Color.red);
            leftFarSteer = Mathf.Lerp(.5f, 0, hit.distance / wideRayDistance);
            leftFarHit = true;
        }
        else
        {
            leftFarSteer = 0;
            leftFarHit = false;
        }
        // The tight pair weighs twice as much as the wide pair, at ±1. With tightRayDistance 20, a
        // hit at 10 gives -0.5.
        if (Physics.Raycast(sensorTransform.transform.position, Quaternion.AngleAxis(7, sensorTransform.up) * sensorForward, out hit, tightRayDistance, raycastLayers))
        {
            Debug.DrawRay(sensorTransform.transform.position, Quaternion.AngleAxis(7, sensorTransform.up) * sensorForward * tightRayDistance, Color.red);
            rightCloseSteer = Mathf.Lerp(-1, 0, hit.distance / tightRayDistance);
            rightCloseHit = true;
        }
        else
        {
            rightCloseSteer = 0;
            rightCloseHit = false;
        }
        if (Physics.Raycast(sensorTransform.transform.position, Quaternion.AngleAxis(-7, sensorTransform.up) * sensorForward, out hit, tightRayDistance, raycastLayers))
        {
            Debug.DrawRay(sensorTransform.transform.position, Quaternion.AngleAxis(-7, sensorTransform.up) * sensorForward * tightRayDistance, Color.red);
            leftCloseSteer = Mathf.Lerp(1, 0, hit.distance / tightRayDistance);
            leftCloseHit = true;
        }
        else
        {
            leftCloseSteer = 0;
            leftCloseHit = false;
        }
        // The short side rays weigh ±0.5. With sideRayDistance 4, a hit at 1 gives Lerp(-0.5, 0,
        // 0.25) = -0.375.
        if (Physics.Raycast(sensorTransform.transform.position, Quaternion.AngleAxis(90,sensorTransform.up)* sensorForward, out hit, sideRayDistance, raycastLayers))
        {
            Debug.DrawRay(sensorTransform.transform.position, Quaternion.AngleAxis(90, sensorTransform.up) * sensorForward * sideRayDistance, Color.red);
            rightSideSteer = Mathf.Lerp(-.5f, 0, hit.distance / sideRayDistance);
            sideRightHit = true;
        }
        else
        {
            rightSideSteer = 0;
            sideRightHit = false;
        }
        if (Physics.Raycast(sensorTransform.transform.position, Quaternion.AngleAxis(-90,sensorTransform.up)* sensorForward, out hit, sideRayDistance, raycastLayers))
        {
            Debug.DrawRay(sensorTransform.transform.position, Quaternion.AngleAxis(-90, sensorTransform.up) * sensorForward * sideRayDistance, Color.red);
            leftSideSteer = Mathf.Lerp(.5f, 0, hit.distance / sideRayDistance);
            sideLeftHit = true;
        }
        else
        {
            leftSideSteer = 0;
            sideLeftHit = false;
        }
        // The straight ray sets braking only, never steering. With brakeRaycast 500 and
        // longRayDistance 20, a hit at 15 gives Lerp(500, 0, 0.75) = 125.
        if (Physics.Raycast(sensorTransform.transform.position, Quaternion.AngleAxis(0,sensorTransform.up)* sensorForward, out hit, longRayDistance, raycastLayers))
        {
            Debug.DrawRay(sensorTransform.transform.position, Quaternion.AngleAxis(0, sensorTransform.up) * sensorForward * longRayDistance, Color.red);
            longRayBraking = Mathf.Lerp(brakeRaycast, 0, hit.distance / longRayDistance);
        }
        else
        {
            longRayBraking = 0;
        }
        
        // This becomes true when any of the flagged rays hit on this step.
        if (rightFarHit || leftFarHit || rightCloseHit || leftCloseHit || sideRightHit || sideLeftHit || longRayHit)
        {
            raycasting = true;
        }
        else
        {
            raycasting = false;
           
        }
        if (raycasting)
        {
            // Opposing hits cancel, so leftClose +0.5 with rightClose -0.5 sums to 0. One side
            // alone can reach ±2 when its wide, tight and side rays all hit at distance 0.
            newInputSteer = rightFarSteer + leftCloseSteer + rightCloseSteer + leftFarSteer + rightSideSteer + leftSideSteer;
   
        }
        else
        {
            newInputSteer = 0;
        }
    }
    /// <summary>
    /// The rays run on the fixed physics step, so the steering and braking values update at physics
    /// rate rather than frame rate.
    /// </summary>
    void FixedUpdate()
    {
        Rays();
    }
    
    void Start()
    {
        // Update depends on this Player being present on the same GameObject.
        player = GetComponent<Player>();
    }

    public void SteerCarLeftComplete()
    {

    }

    public void SteerCarRightComplete()
    {

    }

    void Update()
    {
        if (!player.stopped)
        {
            // Scaling by deltaTime keeps spin rate independent of frame rate. With playerSpeed 10
            // and deltaTime 0.02, each wheel turns 12° this frame.
            rotationSpeed = (Time.deltaTime * player.playerSpeed * 60);
            tireFrontLeft.Rotate(rotationSpeed, 0, 0);
            tireFrontRight.Rotate(rotationSpeed, 0, 0);
            tireBackLeft.Rotate(rotationSpeed, 0, 0);
            tireBackRight.Rotate(rotationSpeed, 0, 0);
        }

    }
}
