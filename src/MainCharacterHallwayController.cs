using System;
using UnityEngine;

/// <summary>
/// The hero's poses in the hallway shootout, on his animator's hallway controller: in cover of a
/// kind (CoverType), out of cover, and leaning out to shoot (Shoot). When he stops shooting he is
/// back in his pose and OnEndShootingAnimation is raised.
/// </summary>
public class MainCharacterHallwayController : MonoBehaviour
{
    public event Action OnEndShootingAnimation;

    private Animator Anim { get { return Player.Info.Anim; } }

    public void NoCover()
    {
        Anim.SetBool("InCover", false);
    }

    public void SetCoverType(int type)
    {
        Anim.SetInteger("CoverType", type);
        Anim.SetBool("InCover", true);
    }

    public void Shooooooting(bool state)
    {
        Anim.SetBool("Shoot", state);
        if (!state && OnEndShootingAnimation != null)
            OnEndShootingAnimation();
    }
}
