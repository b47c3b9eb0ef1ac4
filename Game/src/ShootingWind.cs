using UnityEngine;

/// <summary>
/// The wind of a level: a unit direction in the screen plane and its strength.
/// </summary>
public class ShootingWind
{
    public Vector3 direction;
    public float intensity;
}
