/*
 * Hides this object's MeshRenderer while it is farther from a camera transform than the square
 * root of SqrDist, and shows it again once it is in range, checking every frame. The static
 * CurrentCamera is shared by all instances and is set from cam by any instance that starts while
 * it is still null. A SqrDist of zero or below turns the check off.
 */
using UnityEngine;

public class DisableMeshOnDistance : MonoBehaviour
{
	[Range(-1,10000)]
	public float	SqrDist = 2500f;
	
	[Range(0,5)]
	public float	TimeCheck = 1f;
	
	private MeshRenderer[]	arrayMR;
	
	public Transform cam;
	public static Transform CurrentCamera;
	
	private Transform	thisTrans;
	private MeshRenderer	mr;
	private YieldInstruction	yi;
	
	private void Start()
	{
		if(CurrentCamera == null)
		{
			CurrentCamera = cam;
		}
		thisTrans	= transform;
		
		mr	= GetComponent<MeshRenderer>();
		if(mr == null)
		{
			Destroy(gameObject);
			enabled = false;
		}
		
		if(TimeCheck > float.Epsilon)
		{
			yi = new WaitForSeconds(TimeCheck);
		}
		else
		{
			yi = new WaitForEndOfFrame();
		}			
	}
	
	private void Update()
	{
		if(SqrDist > 0f)
		{
			// Comparing squared distances avoids a square root; with SqrDist 2500 the mesh hides
			// beyond 50 units.
			if((thisTrans.position - CurrentCamera.position).sqrMagnitude > SqrDist)
			{
				if(mr.enabled)
				{
					mr.enabled = false;
				}
			}
			else
			{
				if(!mr.enabled)
				{
					mr.enabled = true;
				}
			}
		}
	}
}
