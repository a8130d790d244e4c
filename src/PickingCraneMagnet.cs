/*
 * Passes magnet trigger hits from objects tagged Box to the crane's MagnetInteraction, and calls
 * the crane's Drop when the magnet joint breaks.
 */
using UnityEngine;

public class PickingCraneMagnet : MonoBehaviour {
    [SerializeField] private ControllerCrane crane;

    void Start ()
    {
    	if (crane == null)
    		crane = GetComponentInParent <ControllerCrane> ();
    }

    void OnTriggerEnter(Collider col)
    {
        if ( !col.CompareTag( "Box" ) )
            return;
        crane.MagnetInteraction (col.GetComponentInParent <Rigidbody> ());
    }

    void OnJointBreak(float breakForce)
    {
        crane.Drop();
    }
}
