using System;
using UnityEngine;

/// <summary>
/// The moves of one character in a cutscene, made one a call: the runner walks or runs to the
/// move's point (or is put there at once when Instant), takes its heading, then onEnd runs.
/// </summary>
[Serializable]
public class CutsceneCharMovememnts
{
    [Serializable]
    public class Move
    {
        public Transform Point;
        public MovementType Type = MovementType.Walk;
        public bool Instant;
    }

    public CharacterInfo runner;
    public int nextMovement;
    public Move[] Moves;

    private Action reached;

    public void DoMovement(Action onEnd)
    {
        ImprovedAICharacterControl ai = runner.AI;
        // A move left unfinished (a cutscene started again) no longer answers, and what the
        // runner looked at before is let go.
        ai.WasReachedTarget -= reached;
        ai.LookAtTarget(null);
        Move move = Moves[nextMovement++];
        reached = delegate
        {
            ai.WasReachedTarget -= reached;
            runner.TF.rotation = move.Point.rotation;
            if (onEnd != null)
                onEnd();
        };
        if (move.Instant)
        {
            runner.TF.position = move.Point.position;
            reached();
            return;
        }
        ai.TypeMove = move.Type;
        ai.WasReachedTarget += reached;
        ai.SetTarget(move.Point);
    }
}
