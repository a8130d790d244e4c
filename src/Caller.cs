using System;

/// <summary>
/// Somebody who calls the player's phone, with the dialog they talk.
/// </summary>
public class Caller
{
    public string NpcName;
    public int ID;
    public int Part;
    public string[] dialogText;
    public Action StartTalkingEvent;
    public Action EndTalkingEvent;
    public Action RejectTalkingEvent;

    public Caller(string name)
    {
        NpcName = name;
    }
}
