using System;
using UnityEngine;

/// <summary>
/// The main property of an arsenal item as the arsenal shows it.
/// </summary>
[Serializable]
public class ShootingPropertyValue
{
    public Sprite icon;
    public string name;
    public float value;
}
