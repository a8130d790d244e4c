using System;
using UnityEngine;

/// <summary>
/// One character move of a cutscene.
/// </summary>
[Serializable]
public class CutsceneCharMovememnts
{
    public CharacterInfo runner;
    public int nextMovement;

    public void DoMovement(Action onEnd)
    {
        throw new NotImplementedException();
    }
}
