/*
 * Drives a crane from the arrow keys: the shoulder yaws, and the magnet and rope slide along local
 * up. A trigger hit passes a rigidbody to MagnetInteraction, and Tractorize then pulls it under
 * the magnet and fixes it there with a FixedJoint. Space or a broken joint calls Drop, which
 * starts Malfunction. Reset makes Update steer the arm back to its start yaw and raise the magnet.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections;

public class ControllerCrane : MonoBehaviour {
    static Vector3 vRight = Vector3.right,
                   vUp = Vector3.up,
                   vForw = Vector3.forward;
    [SerializeField] private float rotSpeed = 120,
                                  drawSpeed = 0.5f,
                                  vertSpeed = 3;
    [SerializeField] private Transform shoulder,
                                       elbow,
                                       ankle,
                                       rope,
                                       magnet;
    [SerializeField] private Rigidbody currCargo;
    [SerializeField] private Collider mCol;
    [SerializeField] private Mesh mMesh;
    private FixedJoint link;
    private bool blockControl = false,
                 blockTracking = false;
    public float downPos = 0.5f,
                 upPos;
    private float currAngle, currPos,
                  startAngle;
    private bool isResetting = false;

    public float MagnetHeight;
    
    public event UnityAction OnPickedUp;
    public event UnityAction OnDropped;

    void Start()
    {
        currPos = magnet.localPosition.y;
        MagnetHeight = currPos;

        startAngle = currAngle = shoulder.localRotation.eulerAngles.y;
    }

    void Update()
    {
        // Re-reading the transforms each frame makes Move add to the actual pose.
        currAngle = shoulder.localRotation.eulerAngles.y;
        currPos = magnet.localPosition.y;
        MagnetHeight = currPos;

        if (!isResetting)
        {
            if (!blockControl)
            {
                // Up wins over Down and Right over Left, so each axis gets -1, 0 or 1.
                if (Input.GetKey (KeyCode.UpArrow) || Input.GetKey (KeyCode.DownArrow) || Input.GetKey (KeyCode.RightArrow) || Input.GetKey (KeyCode.LeftArrow))
                    Move (Input.GetKey (KeyCode.UpArrow) ? 1 : (Input.GetKey (KeyCode.DownArrow) ? -1 : 0),
                          Input.GetKey (KeyCode.RightArrow) ? 1 : (Input.GetKey (KeyCode.LeftArrow) ? -1 : 0));
                if (Input.GetKey (KeyCode.Space))
                    Drop ();
            }
        }
        else
        {
            // Reset ends when yaw and height are each within 0.01 of their targets. Otherwise the
            // arm turns 0.2 input units per frame the short way: deviation 340 turns positive and
            // wraps past 360, and deviation 20 turns negative. Within 0.5 degrees it snaps to the
            // start yaw.
            if (( (currAngle - startAngle) < 0.01f && (currAngle - startAngle) > -0.01f ) && ( (currPos - upPos) < 0.01f && (currPos - upPos) > -0.01f ))
                isResetting = false;
            else if (GetArrowDeviation() >= 180f && GetArrowDeviation() <= 359.5f)
                Move (Mathf.Max (2f, currPos - upPos), Mathf.Min (0.2f, GetArrowDeviation ()));
            else if (GetArrowDeviation () < 180f && GetArrowDeviation () >= 0.5f)
                Move (Mathf.Max (2f, currPos - upPos), Mathf.Max (-0.2f, -GetArrowDeviation ()));
            else
            {
                // The arm is back; the magnet may still be rising to upPos.
                shoulder.localRotation = Quaternion.Euler (0f, startAngle, 0f);
                Move (Mathf.Max (2f, currPos - upPos), 0f);
            }
        }
    }

    public void Drop()
    {
        if ( (currCargo == null)  ) return;

        if ( link )
            Destroy( link );

        currCargo = null;
        StartCoroutine( "Malfunction" );

        if (OnDropped != null)
            OnDropped ();
    }
    
    public void Reset()
    {
        isResetting = true;
    }

    public void Move(float draw, float rot)
    {
    	if (rot != 0)
        {
          	// With rotSpeed 120 and a 0.02 s frame, full input turns 2.4 degrees.
          	currAngle += rot * Time.deltaTime * rotSpeed;
          	shoulder.localRotation = Quaternion.Euler (0, currAngle, 0);
        }
        if (draw != 0)
        {
            // With vertSpeed 3, a 0.02 s frame moves the magnet by 0.06 before clamping to downPos
            // and upPos.
            currPos += Time.deltaTime * vertSpeed * draw;
            if (currPos > upPos) currPos = upPos;
            if (currPos < downPos) currPos = downPos;
            MagnetHeight = currPos;

            magnet.localPosition = currPos * vUp;
            // The rope sits halfway to the magnet and only its y scale follows that distance.
            rope.localPosition = currPos * vUp/2;
            rope.localScale = Mathf.Abs (rope.localPosition.y / 3.110673f) * vUp + vRight + vForw;
        }
    }
    
    public void MagnetInteraction(Rigidbody rig)
    {
        if ( blockTracking || currCargo != null ||  rig == null ) return;

        currCargo = rig;
        StartCoroutine( "Tractorize" );
    }
    
    IEnumerator Tractorize()
    {
        blockControl = true;
        Vector3 startP = currCargo.transform.position;
        // The target is the bottom of the magnet mesh bounds, lowered by the cargo collider's half
        // height and its centre of mass.
        Vector3 endP = magnet.position + (mMesh.bounds.center - mMesh.bounds.extents.y * vUp) - (currCargo.GetComponent <Collider>().bounds.extents.y * vUp + currCargo.centerOfMass);
        bool wereKin = currCargo.isKinematic;
        // The cargo is kinematic during the 0.25 s pull so physics does not fight the scripted
        // moves. Lerp clamps timePas * 4 at 1.
        currCargo.isKinematic = true;
        float timePas = 0;
        while ( timePas < 0.25f )
        {
            yield return null;
            timePas += Time.deltaTime;
            currCargo.transform.position = Vector3.Lerp (startP, endP, timePas * 4);
        }
        link = magnet.gameObject.AddComponent <FixedJoint>();
        link.connectedBody = currCargo;
        // For example, a 3 kg box gets a break force of 6000.
        link.breakForce = currCargo.mass * 2000;
        currCargo.isKinematic = wereKin;
        blockControl = false;

        if (OnPickedUp != null)
            OnPickedUp ();
    }
    
    public IEnumerator Malfunction()
    {
        // For one second MagnetInteraction ignores new cargo.
        blockTracking = true;
        yield return new WaitForSeconds(1f);
        blockTracking = false;
    }
    
    public float GetMagnetHeight () => currPos;
    public float GetArrowDeviation () 
    {
        // Both angles lie in [0, 360), so the result does too: start 10 and yaw 350 give 340.
        float dev = (shoulder.localRotation.eulerAngles.y - startAngle);
    	if (dev < 0f)
    		dev = 360f + dev;
    	return dev;
    }
}
