/*
 * On leaving its animator state, calls Begin on the animator object's CheatKostilForAnimatorLoop
 * component when one is present.
 */
using UnityEngine;

public class BeginAnimScript : StateMachineBehaviour
{
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        CheatKostilForAnimatorLoop c = animator.GetComponent<CheatKostilForAnimatorLoop>();
        if(c != null)
        {
            c.Begin();
        }
    }
}
