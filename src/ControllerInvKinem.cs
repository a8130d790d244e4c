/*
 * Drives the Animator's IK for a head look target, two hand goals and two elbow hints. Callers
 * pick a target through SetLookAtToNewObject or the Move…ToNewObject overloads, which load the
 * matching bone record, rearm its end event and enable or disable the component. While the
 * component is enabled, Update ramps each hand's position weight (step) toward its target weight
 * and raises EndMoveRightHand or EndMoveLeftHand once on arrival. OnAnimatorIK then writes the
 * look, hand and elbow data to the Animator. The component starts disabled, and disabling it
 * resets the ramps.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(Animator))]
public class ControllerInvKinem : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last one to wake wins.
    /// </summary>
    public static ControllerInvKinem I;
    public event UnityAction EndMoveRightHand;
    public event UnityAction EndMoveLeftHand;

    /// <summary>
    /// The hand flags latch so that each end event fires once per move; a Move… call clears its own
    /// flag, and OnDisable clears both hand flags.
    /// </summary>
    private bool isEventEndMoveRightHand;
    private bool isEventEndMoveLeftHand;
    private bool isEventEndMoveRightElbow;
    private bool isEventEndMoveLeftElbow;
    private bool isEventEndLookAt;
    
    public enum BoneType
    {
        RightHand = 0,
        LeftHand,
        RightElbow,
        LeftElbow,
        LookHead
    }

    private Animator animator;

    /// <summary>
    /// One record per IK target; the hand goals and elbow hints also carry the Avatar enum they
    /// drive.
    /// </summary>
    private ForBone objForLook;
    private ForGoalBone objForRightHand;
    private ForGoalBone objForLeftHand;
    private ForHintBone objForLeftElbow;
    private ForHintBone objForRightElbow;

    /// <summary>
    /// These toggles switch a target on or off without touching its ramp or its weights.
    /// </summary>
    public void LookToObject(bool state)
    {
        this.objForLook.useObj = state;
    }

    public void OnMoveRightHandToObject(bool state)
    {
        this.objForRightHand.useObj = state;
    }

    public void OnMoveLeftHandToObject(bool state)
    {
        this.objForLeftHand.useObj = state;
    }

    public void OnMoveRightElbowToObject(bool state)
    {
        this.objForRightElbow.useObj = state;
    }

    public void OnMoveLeftElbowToObject(bool state)
    {
        this.objForLeftElbow.useObj = state;
    }

    /// <summary>
    /// The look weight is the clamped wP and applies at once; speedPosition is stored, but only
    /// hand records ramp in Update. Passing state false disables the component, and OnDisable then
    /// clears the look flag that Init has just set.
    /// </summary>
    public void SetLookAtToNewObject(Transform objForPos, float wP, float speedPosition, bool state)
    {
        this.objForLook.Init(objForPos, null, wP, 0, speedPosition, true);
        this.isEventEndLookAt = false;
        if (this.enabled != state)
        {
            this.enabled = state;
        }
    }

    /// <summary>
    /// Full form of the right-hand move: weights are clamped to 0..1 and step restarts at 0. A
    /// speedPosition of 0 or less makes Update jump step straight to wP on the next frame, as the
    /// shorter overloads do with -1; a positive speed ramps it instead.
    /// </summary>
    public void MoveRightHandToNewObject(Transform objForPos, Transform objForRot, float wP, float wR, float speedPosition, bool state)
    {
        this.objForRightHand.Init(objForPos, objForRot, wP, wR, speedPosition, true,AvatarIKGoal.RightHand);
        this.isEventEndMoveRightHand = false;
        if (this.enabled != state)
        {
            this.enabled = state;
        }
    }

    public void MoveRightHandToNewObject(Transform objForPos, Transform objForRot, float wP, float wR, bool state)
    {
        this.MoveRightHandToNewObject(objForPos, objForRot, wP, wR, -1, state);
    }

    public void MoveRightHandToNewObject(Transform objForPos, Transform objForRot, bool state)
    {
        // Full weights of 1 and no ramp.
        this.MoveRightHandToNewObject(objForPos, objForRot, 1, 1, -1, state);
    }

    public void MoveRightHandToNewObject(Transform objForPos, Transform objForRot, float speedPosition, bool state)
    {
        // Full weights of 1, ramped at speedPosition per second.
        this.MoveRightHandToNewObject(objForPos, objForRot, 1, 1, speedPosition, state);
    }

    public void MoveLeftHandToNewObject(Transform objForPos, Transform objForRot, float wP, float wR, float speedPosition, bool state)
    {
        this.objForLeftHand.Init(objForPos, objForRot, wP, wR, speedPosition, true, AvatarIKGoal.LeftHand);
        this.isEventEndMoveLeftHand = false;
        if (this.enabled != state)
        {
            this.enabled = state;
        }
    }


    public void MoveLeftHandToNewObject(Transform objForPos, Transform objForRot, float wP, float wR, bool state)
    {
        this.MoveLeftHandToNewObject(objForPos, objForRot, wP, wR, -1, state);
    }

    public void MoveLeftHandToNewObject(Transform objForPos, Transform objForRot, bool state)
    {
        this.MoveLeftHandToNewObject(objForPos, objForRot, 1, 1, -1, state);
    }

    public void MoveLeftHandToNewObject(Transform objForPos, Transform objForRot, float speedPosition, bool state)
    {
        this.MoveLeftHandToNewObject(objForPos, objForRot, 1, 1, speedPosition, state);
    }

    /// <summary>
    /// Elbow hints store speedPosition and the rotation target, but only wP and the position target
    /// are applied.
    /// </summary>
    public void MoveRightElbowToNewObject(Transform objForPos, Transform objForRot, float wP, float wR, float speedPosition, bool state)
    {
        this.objForRightElbow.Init(objForPos, objForRot, wP, wR, speedPosition, true, AvatarIKHint.RightElbow);
        this.isEventEndMoveRightElbow = false;
        if (this.enabled != state)
        {
            this.enabled = state;
        }
    }

    public void MoveRightElbowToNewObject(Transform objForPos, Transform objForRot, float wP, float wR, bool state)
    {
        this.MoveRightElbowToNewObject(objForPos, objForRot, wP, wR, -1, state);
    }

    public void MoveRightElbowToNewObject(Transform objForPos, Transform objForRot, bool state)
    {
        this.MoveRightElbowToNewObject(objForPos, objForRot, 1, 1, -1, state);
    }

    public void MoveRightElbowToNewObject(Transform objForPos, Transform objForRot, float speedPosition, bool state)
    {
        this.MoveRightElbowToNewObject(objForPos, objForRot, 1, 1, speedPosition, state);
    }

    public void MoveLeftElbowToNewObject(Transform objForPos, Transform objForRot, float wP, float wR, float speedPosition, bool state)
    {
        this.objForLeftElbow.Init(objForPos, objForRot, wP, wR, speedPosition, true, AvatarIKHint.LeftElbow);
        this.isEventEndMoveLeftElbow = false;
        if (this.enabled != state)
        {
            this.enabled = state;
        }
    }

    public void MoveLeftElbowToNewObject(Transform objForPos, Transform objForRot, float wP, float wR, bool state)
    {
        this.MoveLeftElbowToNewObject(objForPos, objForRot, wP, wR, -1, state);
    }

    public void MoveLeftElbowToNewObject(Transform objForPos, Transform objForRot, bool state)
    {
        this.MoveLeftElbowToNewObject(objForPos, objForRot, 1, 1, -1, state);
    }

    public void MoveLeftElbowToNewObject(Transform objForPos, Transform objForRot, float speedPosition, bool state)
    {
        this.MoveLeftElbowToNewObject(objForPos, objForRot, 1, 1, speedPosition, state);
    }

    /// <summary>
    /// Needs both the flag and a position target; the weight is wPos, not a ramped step.
    /// </summary>
    void Look()
    {
        if (this.objForLook.useObj && this.objForLook.forPos != null)
        {
            this.animator.SetLookAtWeight(this.objForLook.wPos);
            this.animator.SetLookAtPosition(this.objForLook.forPos.position);
        }
    }

    /// <summary>
    /// Position uses the ramped step as its weight, while rotation uses wRot directly; each part is
    /// skipped when its Transform is missing.
    /// </summary>
    void SetGoalBone(ForGoalBone bone)
    {
        if (bone.useObj)
        {
            if (bone.forPos != null)
            {
                this.animator.SetIKPositionWeight(bone.Goal, bone.step);
                this.animator.SetIKPosition(bone.Goal, bone.forPos.position);
            }
            if (bone.forRot != null)
            {
                this.animator.SetIKRotationWeight(bone.Goal, bone.wRot);
                this.animator.SetIKRotation(bone.Goal, bone.forRot.rotation);
            }
        }
    }

    void SetHintBone(ForHintBone bone)
    {
        if (bone.useObj && bone.forPos != null)
        {
            // Elbow steps are never advanced in Update, so, as for the look target, the hint
            // weight applies at once.
            this.animator.SetIKHintPositionWeight(bone.Hint, bone.wPos);
            this.animator.SetIKHintPosition(bone.Hint, bone.forPos.position);
        }
    }

    /// <summary>
    /// Example: wP 1 and speed 2 add about 0.033 per frame at 60 fps, so step reaches 1 in about
    /// half a second. Once step reaches wP, the next Update fires the end event and clamps step
    /// back to wP, so one IK pass may see a step slightly above wP.
    /// </summary>
    void Update()
    {
        // A speed of 0 or less skips the ramp: step equals wPos every frame and no end event is
        // raised.
        if (this.objForRightHand.spdPos > 0)
        {
            if (this.objForRightHand.step >= this.objForRightHand.wPos)
            {
                if (!this.isEventEndMoveRightHand)
                {
                    this.isEventEndMoveRightHand = true;
                    if (this.EndMoveRightHand != null)
                        this.EndMoveRightHand();
                }
                this.objForRightHand.step = this.objForRightHand.wPos;
            }
            else this.objForRightHand.step += this.objForRightHand.spdPos*Time.deltaTime;
        }
        else this.objForRightHand.step = this.objForRightHand.wPos;

        if (this.objForLeftHand.spdPos > 0)
        {
            if (this.objForLeftHand.step >= this.objForLeftHand.wPos)
            {
                if (!this.isEventEndMoveLeftHand)
                {
                    this.isEventEndMoveLeftHand = true;
                    if (this.EndMoveLeftHand != null)
                        this.EndMoveLeftHand();
                }
                this.objForLeftHand.step = this.objForLeftHand.wPos;
            }
            else this.objForLeftHand.step += this.objForLeftHand.spdPos * Time.deltaTime;
        }
        else this.objForLeftHand.step = this.objForLeftHand.wPos;
    }

    /// <summary>
    /// The Animator calls this during its IK pass; the order is look, then hands, then elbows.
    /// </summary>
    void OnAnimatorIK()
    {
        this.Look();
        this.SetGoalBone(this.objForRightHand);
        this.SetGoalBone(this.objForLeftHand);
        this.SetHintBone(this.objForRightElbow);
        this.SetHintBone(this.objForLeftElbow);
    }

    /// <summary>
    /// The bone records are created here, so the public setters need Awake to have run; the
    /// component then stays off until a setter enables it.
    /// </summary>
    void Awake()
    {
        I = this;
        this.animator = this.GetComponent<Animator>();
        this.objForRightHand = new ForGoalBone();
        this.objForLeftHand = new ForGoalBone();
        this.objForRightElbow = new ForHintBone();
        this.objForLeftElbow = new ForHintBone();
        this.objForLook = new ForBone();
        this.enabled = false;
    }

    /// <summary>
    /// Resets the hand latches, the right-hand and look flags and every step, so the next enable
    /// starts each ramp from 0.
    /// </summary>
    private void OnDisable()
    {
        this.isEventEndMoveRightHand = false;
        this.isEventEndMoveLeftHand = false;
        this.objForRightHand.useObj = false;
        this.objForLook.useObj = false;
        this.objForRightHand.step = 0f;
        this.objForLeftHand.step = 0f;
        this.objForRightElbow.step = 0f;
        this.objForLeftElbow.step = 0f;
        this.objForLook.step = 0f;
    }

    /// <summary>
    /// Shared target record: Transforms for position and rotation, the weights, the ramp speed, the
    /// current step and the on-flag.
    /// </summary>
    private class ForBone
    {
        public Transform forPos;
        public Transform forRot;

        public float wPos;
        public float wRot;
        public float spdPos;
        public float step;
        public bool useObj;

        public ForBone() { }

        /// <summary>
        /// Weights are clamped to 0..1, so wP 1.5 becomes 1, and step restarts at 0.
        /// </summary>
        public void Init(Transform fP, Transform fR, float wP, float wR, float spP, bool uO)
        {
            this.forPos = fP;
            this.forRot = fR;
            this.wPos = Mathf.Clamp01(wP);
            this.wRot = Mathf.Clamp01(wR);
            this.spdPos = spP;
            this.useObj = uO;
            this.step = 0;
        }
    }

    private sealed class ForGoalBone : ForBone
    {
        public AvatarIKGoal Goal;

        public ForGoalBone() { }

        /// <summary>
        /// Overload that also records which IK goal this record drives.
        /// </summary>
        public void Init(Transform fP, Transform fR, float wP, float wR, float spP, bool uO, AvatarIKGoal goal)
        {
            this.Init(fP, fR, wP, wR, spP, uO);
            this.Goal = goal;
        }

    }

    private sealed class ForHintBone : ForBone
    {
        public AvatarIKHint Hint;

        public ForHintBone() { }

        /// <summary>
        /// Same, for an elbow hint.
        /// </summary>
        public void Init(Transform fP, Transform fR, float wP, float wR, float spP, bool uO, AvatarIKHint hint)
        {
            this.Init(fP, fR, wP, wR, spP, uO);
            this.Hint = hint;
        }

    }
}
