using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public abstract class Model
{
    [HideInInspector]
    public string Name;
    [HideInInspector]
    public int ID;
    [HideInInspector]
    public int SubType;
    public byte Available;
    public byte Visible;

    /// <summary>
    /// Returns the same instance, not a copy.
    /// </summary>
    public Model GetModel { get { return this; } }
    public abstract void Init();
    // Вытащить GUI-ресурс объект и вернуть его, если он есть или null, если его нет
    public abstract GameObject GetObject();
    public abstract Stats[] ViewStats();
    public abstract string GetCount();
}
[Serializable]
public abstract class TemplateCategory<T> : IdentifierClass
{
    public int Available;
    public int Visible;
    public List<T> Models;
    /// <summary>
    /// Инициализация внутреннего состояния категории предметов
    /// </summary>
    public abstract void Init();
}
