/*
 * Component whose Start and FixedUpdate bodies are empty.
 */
using UnityEngine;

public class FontanForce : MonoBehaviour
{
   void Start ()
   {

	}

   void FixedUpdate ()
   {
	
	}
}
