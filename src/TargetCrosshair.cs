/*
 * Marks a chosen target with a crosshair: SetTarget activates ParentForTargets one unit above the
 * target and resets its corners, LateUpdate keeps it there, and Update turns it to face along the
 * reverse of the camera's forward. ClearTarget forgets the target and hides the crosshair.
 */
using UnityEngine;
using UnityEngine.UI;

public class TargetCrosshair : MonoBehaviour
{
	public GameObject ParentForTargets;
	private Transform MotionCameraTransform;

	private Transform ParentForTargetsTransform;
	private Transform targetTransform;					// The currently selected target, to be highlighted
	private RectTransform[] crosshairCorners;
	private Vector2[] cornersStartPos;
	private Vector3 upVector = Vector3.up;

	void Awake()
	{
		ParentForTargetsTransform = ParentForTargets.transform;
		// This also returns a RectTransform on ParentForTargets itself if it has one, which is
		// then reset and offset like the corners.
		crosshairCorners = ParentForTargets.GetComponentsInChildren<RectTransform>();
		cornersStartPos = new Vector2[crosshairCorners.Length];
		for (int i = 0; i < crosshairCorners.Length; i++)
		{
			cornersStartPos[i] = crosshairCorners[i].anchoredPosition;
		}
		ParentForTargets.SetActive(false);
	}

	void Start()
	{
		MotionCameraTransform = FreeLookCam.I.camTrans;
	}

	void Update()
	{
        if (ParentForTargetsTransform != null)
            ParentForTargetsTransform.forward = -MotionCameraTransform.forward;
	}

	void LateUpdate()
	{
		if (targetTransform != null && ParentForTargetsTransform != null)
		{
			ParentForTargetsTransform.position = targetTransform.position + upVector;
		}
	}
		
	public void SetTarget(Transform tform)
	{
		if (tform != null)
		{
			targetTransform = tform;
			ParentForTargets.SetActive(true);
			ParentForTargetsTransform.position = targetTransform.position + upVector;

			bool isAI = tform.gameObject.CompareTag("AI");
			for (int i = 0; i < crosshairCorners.Length; i++)
			{
				crosshairCorners[i].anchoredPosition = cornersStartPos[i];

				// Targets not tagged AI get corners pushed outward: a corner at (-20, 30) moves to
				// (-520, 180).
				if (!isAI)
					crosshairCorners[i].anchoredPosition += new Vector2(cornersStartPos[i].x < 0f ? -500f : 500f,cornersStartPos[i].y < 0f ? -50f : 150f);
			}
		}
	}

	public void ClearTarget()
	{
		targetTransform = null;

		DeactivateCrosshair();
	}

	public void DeactivateCrosshair()
	{
		if (ParentForTargets != null)
			ParentForTargets.SetActive(false);
	}
}
