using System;
using UnityEngine;

/// <summary>
/// A disc of targetRadius at this position, facing the shooter: a round target split into equal rings
/// (index 0 at the centre), or one hit zone (organ) of a ShootingCharacters, usually with one ring.
/// </summary>
public class ShootingTarget : MonoBehaviour
{
    [Serializable]
    public class RingData
    {
        public int ring = 1;
        public Color color = Color.white;
        public Color fontColor = Color.black;
        public bool showRing = true;
    }

    public RingData[] rings = new RingData[0];
    public int sampling = 64;
    public float roundValue = 1f;
    public float targetRadius = 1f;
    public float fontSize = 1f;
    public Material roundMaterial;
    public ShootingOrganTargetType organTargetType;

    public int ringCount
    {
        get { return rings.Length; }
    }

    private void Awake()
    {
        RoundTargetRenderer roundRenderer = GetComponent<RoundTargetRenderer>();
        if (roundRenderer != null)
        {
            roundRenderer.RestMesh(this);
        }
    }

    public RingData GetRingData(int index)
    {
        return rings[index];
    }

    /// <summary>
    /// The points of a shot that crosses this target's plane at point (x and y count), 0 outside the disc.
    /// </summary>
    public int GetRing(Vector3 point)
    {
        float distance = new Vector2(point.x - transform.position.x, point.y - transform.position.y).magnitude;
        int index = Mathf.FloorToInt(distance / targetRadius * ringCount);
        return index < ringCount ? rings[index].ring : 0;
    }
}
