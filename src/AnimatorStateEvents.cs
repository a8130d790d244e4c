/*
 * When the animator leaves the state carrying this behaviour, passes TypeEvent to the ThirdPC on
 * the same GameObject; objects without a ThirdPC ignore it.
 */
using UnityEngine;

public class AnimatorStateEvents : StateMachineBehaviour
{
    public int TypeEvent;

    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        ThirdPC thirdPC = animator.gameObject.GetComponent<ThirdPC>();
        if (thirdPC != null)
        {
            thirdPC.OnExitAnimatorState(TypeEvent);
        }
    }
}
