using UnityEngine;

/// <summary>
/// Who died and who killed it.
/// </summary>
public class InfoAboutDeathUnit
{
    public GameObject Victim;
    public GameObject Killer;
}
