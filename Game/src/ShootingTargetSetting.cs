using UnityEngine;

/// <summary>
/// The target layout of a Score level: a prefab whose children are its ShootingTargets; the game
/// places it halfway down the lane.
/// </summary>
public class ShootingTargetSetting : MonoBehaviour
{
}
