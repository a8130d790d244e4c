using UnityEngine;

public class Gidrant : MonoBehaviour
{
   public Transform fontan;
   // Update is called once per frame

   void Update ()
   {
      // The hydrant counts as broken once its FixedJoint is gone; the fountain spawns once and
      // this component removes itself so it does not spawn again.
      var fh = GetComponent<FixedJoint>();
      if (fh == null)
      {
         Instantiate(fontan, transform.position, fontan.rotation);
         Destroy(this);
      }
   }
}
