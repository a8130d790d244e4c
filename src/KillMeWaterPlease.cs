/*
 * Trigger that deals 1000 damage to any entering vehicle with CarInfo and to any living Healther.
 */
using UnityEngine;

public class KillMeWaterPlease : MonoBehaviour
{
    void OnTriggerEnter(Collider c)
    {

        CarInfo ci = c.GetComponent<CarInfo>();

        if (ci != null)
        {
            ci.LifeControl.SetDamage(1000f);
        }

        Healther h = c.GetComponent<Healther>();
        if (h != null && h.isLived)
            h.TakeDamage(1000, true, gameObject);
    }
}
