using UnityEngine;

/// <summary>
/// Where hunted characters (its children) stand: a circle of radius on the ground around this position.
/// </summary>
public class ShootingCharactersArea : MonoBehaviour
{
    public float radius = 30f;

    public static int areasCount
    {
        get { return FindObjectsOfType<ShootingCharactersArea>().Length; }
    }
}
