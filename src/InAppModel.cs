/*
 * In-app item record that can be serialized. Its isBuy always reads true and ignores writes.
 */
using UnityEngine;
using System;

[Serializable]
public class InAppModel
{
    public event Action ChangeModel;

    public int ID = 1;
    public string Name = string.Empty, Description = "Description text";
    public Sprite Icon;
    public int price = 1000;
    public int gems = 0;

    public bool isBuy
    {
        get
        {
            return true;
        }
        set
        {
        }
    }
}
