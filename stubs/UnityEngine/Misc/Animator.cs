// Stand-in for the Unity engine (UnityEngine.Animator and its types): a data holder that stores
// parameters, triggers, layer weights and the state it was told to play, and the IK goals it was
// given; it animates nothing but the root, which the host's placeholder clips walk forward.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public enum AvatarIKHint { LeftKnee, RightKnee, LeftElbow, RightElbow }

    public enum HumanBodyBones { Hips = 0, Head = 10, LeftHand = 17, RightHand = 18 }

    public class RuntimeAnimatorController : Object { }

    public class ScriptableObject : Object { }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        internal int m_Hash;
        internal float m_Time;
        public int shortNameHash => m_Hash;
        public bool IsName(string name) => Animator.StringToHash(name) == m_Hash;
        public float normalizedTime => m_Time;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();
        readonly Dictionary<int, Transform> bones = new Dictionary<int, Transform>();
        internal readonly Dictionary<string, object> ik = new Dictionary<string, object>();
        int state;
        [SerializeField] int m_RootParameter;
        [SerializeField] float m_RootSpeed;
        [SerializeField] int m_ClipParameter;
        [SerializeField] int m_ClipValue;
        [SerializeField] float m_ClipLength;
        [SerializeField] StateMachineBehaviour m_ClipBehaviour;
        float clipTime;

        public RuntimeAnimatorController runtimeAnimatorController;
        public bool applyRootMotion;
        public float speed = 1f;

        /// <summary> The root motion of the frame: the host's placeholder clips (SetRootMotion) walk the root forward. </summary>
        public Vector3 deltaPosition => transform.forward * (GetFloat(m_RootParameter) * m_RootSpeed * Time.deltaTime);

        /// <summary> The same hash for the same name, like Unity's. </summary>
        public static int StringToHash(string name)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char c in name) h = (h ^ c) * 16777619;
                return h;
            }
        }

        public void SetFloat(string name, float value) { SetFloat(StringToHash(name), value); }
        public void SetFloat(int id, float value) { parameters[id] = value; }
        public void SetFloat(int id, float value, float dampTime, float deltaTime) { parameters[id] = value; }
        public float GetFloat(string name) => GetFloat(StringToHash(name));
        public float GetFloat(int id) => parameters.TryGetValue(id, out object v) && v is float f ? f : 0f;

        public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
        public void SetBool(int id, bool value) { parameters[id] = value; }
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => parameters.TryGetValue(id, out object v) && v is bool b && b;

        public void SetInteger(string name, int value) { SetInteger(StringToHash(name), value); }
        public void SetInteger(int id, int value) { parameters[id] = value; }
        public int GetInteger(string name) => GetInteger(StringToHash(name));
        public int GetInteger(int id) => parameters.TryGetValue(id, out object v) && v is int i ? i : 0;

        /// <summary> A trigger stays set until a state uses it or ResetTrigger clears it. </summary>
        public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }
        public void SetTrigger(int id) { parameters[id] = true; }
        public void ResetTrigger(string name) { parameters.Remove(StringToHash(name)); }

        public void SetLayerWeight(int layerIndex, float weight) { layerWeights[layerIndex] = weight; }
        public float GetLayerWeight(int layerIndex) => layerWeights.TryGetValue(layerIndex, out float w) ? w : layerIndex == 0 ? 1f : 0f;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { state = StringToHash(stateName); }
        public void PlayInFixedTime(string stateName, int layer, float fixedTime) { state = StringToHash(stateName); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { m_Hash = state };

        /// <summary> The bone's transform when the host mapped one (SetBone); else null, as for a model without it. </summary>
        public Transform GetBoneTransform(HumanBodyBones humanBoneId) => bones.TryGetValue((int)humanBoneId, out Transform t) ? t : null;
        internal void SetBone(HumanBodyBones bone, Transform t) { bones[(int)bone] = t; }
        internal void SetRootMotion(string parameter, float speed) { m_RootParameter = StringToHash(parameter); m_RootSpeed = speed; }

        internal void SetStateClip(string parameter, int value, float length, StateMachineBehaviour behaviour)
        {
            m_ClipParameter = StringToHash(parameter);
            m_ClipValue = value;
            m_ClipLength = length;
            m_ClipBehaviour = behaviour;
        }

        /// <summary> The frame's step of the host's placeholder state (SetStateClip): it ends when its clip has played. </summary>
        internal void Tick(float dt)
        {
            if (m_ClipBehaviour == null || GetInteger(m_ClipParameter) != m_ClipValue) { clipTime = 0f; return; }
            clipTime += dt;
            if (clipTime < m_ClipLength) return;
            clipTime = 0f;
            m_ClipBehaviour.OnStateExit(this, new AnimatorStateInfo { m_Hash = m_ClipParameter, m_Time = 1f }, 0);
        }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ik["pos" + goal] = goalPosition; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ik["rot" + goal] = goalRotation; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ik["posw" + goal] = value; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ik["rotw" + goal] = value; }
        public void SetIKHintPosition(AvatarIKHint hint, Vector3 hintPosition) { ik["hint" + hint] = hintPosition; }
        public void SetIKHintPositionWeight(AvatarIKHint hint, float value) { ik["hintw" + hint] = value; }
        public void SetLookAtPosition(Vector3 lookAtPosition) { ik["look"] = lookAtPosition; }
        public void SetLookAtWeight(float weight) { ik["lookw"] = weight; }
    }
}
