/*
 * Builds a flat target mesh in the XY plane from a ShootingTarget's settings: concentric rings,
 * each cut into sampling angular segments, plus number labels whose UVs select cells of a 4 by 4
 * grid. RestMesh fills parallel lists of vertices, colours, UVs and triangle indices. It calls
 * GetCircularPointAtTime to place the edge points of each ring and GetNumberUvs to pick the grid
 * cell for each label. It then writes the lists into the MeshFilter's shared mesh and assigns the
 * target's material. Start rebuilds from the serialized target, and calling RestMesh with another
 * target replaces it and redraws.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RoundTargetRenderer : MonoBehaviour
{
    #region Variant
    /// <summary>
    /// RestMesh adds these components when the references are empty, so the object need not carry
    /// them beforehand.
    /// </summary>
    [HideInInspector] [SerializeField] private MeshRenderer meshRenderer;
    [HideInInspector] [SerializeField] private MeshFilter meshFilter;



    /// <summary>
    /// RestMesh overwrites this with any non-null target it receives, and Start redraws from it.
    /// </summary>
    [HideInInspector] [SerializeField] private ShootingTarget shootingTarget;
    #endregion



    #region MonoBehaviour
    private void Start()
    {
        RestMesh(shootingTarget);
    }
    #endregion



    #region Logic Code
    public void RestMesh(ShootingTarget setTarget)
    {
        // A null target leaves the stored target and the current mesh untouched.
        if (setTarget == null)
        {
            return;
        }



        shootingTarget = setTarget;



        if (meshFilter == null)
        {
            meshFilter = gameObject.AddComponent<MeshFilter>();
        }



        if (meshRenderer == null)
        {
            meshRenderer = gameObject.AddComponent<MeshRenderer>();
        }



        // Colours and UVs must get exactly one entry per vertex, in vertex order, because Mesh
        // rejects colour or UV arrays whose length differs from the vertex count. With sampling 32
        // and 5 rings, the disc alone adds 32 × (3 + 4 × 4) = 608 vertices.
        var vertsList = new List<Vector3>();
        var uvsList = new List<Vector2>();
        var trisList = new List<int>();
        var colorList = new List<Color>();

        int targetRings = shootingTarget.ringCount;

        // The outer loop walks angular segments and the inner loop walks rings from the centre
        // outwards. Because r is 1-based, ring data index 0 is the centre disc.
        for (int i = 0; i < shootingTarget.sampling; i++)
        {
            for (int r = 1; r <= targetRings; r++)
            {
                var ring = shootingTarget.GetRingData(r - 1);

                float time1 = i * 1f / shootingTarget.sampling;
                // On a full circle the last segment wraps to time 0 so it closes without a seam; with
                // sampling 32, segment 31 runs from 31/32 back to 0. A partial disc ends at time 1.
                float time2 = ((i + 1 >= shootingTarget.sampling && shootingTarget.roundValue >= 1f) ? 0 : i + 1) * 1f /
                              shootingTarget.sampling;



                // Outer and inner radius fractions of ring r: with 4 rings, ring 2 spans from 0.5
                // down to 0.25 of targetRadius.
                float z1 = r * 1f / targetRings;
                float z2 = (r - 1f) * 1f / targetRings;



                // pt1 and pt2 lie on the outer edge at the segment's start and end angles, and pt3
                // and pt4 on the inner edge. Each starts straight up from the centre and is then
                // rotated.
                Vector3 pt1 =
                    GetCircularPointAtTime(Vector3.zero, Vector3.up * shootingTarget.targetRadius * z1,
                        shootingTarget.roundValue, time1);
                Vector3 pt2 = GetCircularPointAtTime(Vector3.zero, Vector3.up * shootingTarget.targetRadius * z1,
                    shootingTarget.roundValue, time2);
                Vector3 pt3 = GetCircularPointAtTime(Vector3.zero, Vector3.up * shootingTarget.targetRadius * z2,
                    shootingTarget.roundValue, time1);
                Vector3 pt4 = GetCircularPointAtTime(Vector3.zero, Vector3.up * shootingTarget.targetRadius * z2,
                    shootingTarget.roundValue, time2);



                // Each quad gets its own four vertices instead of sharing them with neighbours, so
                // every ring keeps a flat colour with no blending across ring borders. Band UVs
                // stay in u 0 to 0.3, clear of the label cells at u 0.5 and above.
                if (r > 1)
                {
                    vertsList.Add(pt1);
                    vertsList.Add(pt2);
                    vertsList.Add(pt3);
                    vertsList.Add(pt4);



                    colorList.Add(ring.color);
                    colorList.Add(ring.color);
                    colorList.Add(ring.color);
                    colorList.Add(ring.color);



                    uvsList.Add(new Vector2(0f, 1f));
                    uvsList.Add(new Vector2(0.3f, 1f));
                    uvsList.Add(new Vector2(0f, 0f));
                    uvsList.Add(new Vector2(0.3f, 0f));



                    // Indices count back from the end, where Count−4 to Count−1 are pt1 to pt4.
                    // This splits the quad into (pt3, pt2, pt1) and (pt4, pt2, pt3).
                    trisList.Add(vertsList.Count - 2);
                    trisList.Add(vertsList.Count - 3);
                    trisList.Add(vertsList.Count - 4);



                    trisList.Add(vertsList.Count - 1);
                    trisList.Add(vertsList.Count - 3);
                    trisList.Add(vertsList.Count - 2);
                }
                else
                {
                    // The innermost ring has no inner edge because z2 is 0, so it is a single
                    // triangle from the outer edge to the centre.
                    vertsList.Add(pt1);
                    vertsList.Add(pt2);
                    vertsList.Add(Vector3.zero);



                    colorList.Add(ring.color);
                    colorList.Add(ring.color);
                    colorList.Add(ring.color);



                    uvsList.Add(new Vector2(0f, 1f));
                    uvsList.Add(new Vector2(0.3f, 1f));
                    uvsList.Add(new Vector2(0.15f, 0f));



                    // The order (centre, pt2, pt1) keeps the same winding as the outer quads.
                    trisList.Add(vertsList.Count - 1);
                    trisList.Add(vertsList.Count - 2);
                    trisList.Add(vertsList.Count - 3);
                }
            }
        }



        for (int i = 0; i < targetRings; i++)
        {
            var ring = shootingTarget.GetRingData(i);
            if (!ring.showRing)
                continue;



            // The band of ring i runs from fontStart to fontEnd, and fontSize is half its width
            // scaled by the target's fontSize, used as the label's half-extent. Example: radius 1,
            // 4 rings, fontSize 0.8 gives a band of 0.25 and a half-extent of 0.1, with quads
            // centred 0.375 from the centre when i is 1.
            float fontStart = i * shootingTarget.targetRadius / targetRings;
            float fontEnd = (i + 1) * shootingTarget.targetRadius / targetRings;
            float fontSize = ((fontEnd - fontStart) * 0.5f) * shootingTarget.fontSize;



            // Outer rings get four labels, at the top, left, right and bottom of the band's
            // midline. The centre disc gets a single label at the origin.
            if (i > 0)
            {
                for (int n = 0; n < 4; n++)
                {
                    Vector3 p1 = Vector3.up * fontSize + Vector3.left * fontSize + Vector3.up *
                        ((fontEnd - fontStart) * 0.5f + fontStart);
                    Vector3 p2 = Vector3.up * fontSize + Vector3.right * fontSize + Vector3.up *
                        ((fontEnd - fontStart) * 0.5f + fontStart);
                    Vector3 p3 = Vector3.down * fontSize + Vector3.left * fontSize + Vector3.up *
                        ((fontEnd - fontStart) * 0.5f + fontStart);
                    Vector3 p4 = Vector3.down * fontSize + Vector3.right * fontSize + Vector3.up *
                        ((fontEnd - fontStart) * 0.5f + fontStart);



                    // Each case reorders the corners so that p1 to p4 stay the glyph's top-left,
                    // top-right, bottom-left and bottom-right. The top label stays upright, while
                    // the left, right and bottom labels turn so the glyph's top faces away from
                    // the centre.
                    switch (n)
                    {
                        case 0:
                            break;
                        case 1:
                            p1 = Vector3.down * fontSize + Vector3.left * fontSize + Vector3.left *
                                ((fontEnd - fontStart) * 0.5f + fontStart);
                            p2 = Vector3.up * fontSize + Vector3.left * fontSize + Vector3.left *
                                ((fontEnd - fontStart) * 0.5f + fontStart);
                            p3 = Vector3.down * fontSize + Vector3.right * fontSize + Vector3.left *
                                ((fontEnd - fontStart) * 0.5f + fontStart);
                            p4 = Vector3.up * fontSize + Vector3.right * fontSize + Vector3.left *
                                ((fontEnd - fontStart) * 0.5f + fontStart);
                            break;
                        case 2:
                            p1 = Vector3.up * fontSize + Vector3.right * fontSize + Vector3.right *
                                ((fontEnd - fontStart) * 0.5f + fontStart);
                            p2 = Vector3.down * fontSize + Vector3.right * fontSize + Vector3.right *
                                ((fontEnd - fontStart) * 0.5f + fontStart);
                            p3 = Vector3.up * fontSize + Vector3.left * fontSize + Vector3.right *
                                ((fontEnd - fontStart) * 0.5f + fontStart);
                            p4 = Vector3.down * fontSize + Vector3.left * fontSize + Vector3.right *
                                ((fontEnd - fontStart) * 0.5f + fontStart);
                            break;
                        case 3:
                            p1 = Vector3.down * fontSize + Vector3.right * fontSize + Vector3.down *
                                ((fontEnd - fontStart) * 0.5f + fontStart);
                            p2 = Vector3.down * fontSize + Vector3.left * fontSize + Vector3.down *
                                ((fontEnd - fontStart) * 0.5f + fontStart);
                            p3 = Vector3.up * fontSize + Vector3.right * fontSize + Vector3.down *
                                ((fontEnd - fontStart) * 0.5f + fontStart);
                            p4 = Vector3.up * fontSize + Vector3.left * fontSize + Vector3.down *
                                ((fontEnd - fontStart) * 0.5f + fontStart);
                            break;
                    }



                    // The 0.001 shift along −z moves labels off the z 0 plane of the ring
                    // triangles, so the two surfaces do not share a depth.
                    vertsList.Add(p1 + new Vector3(0f, 0f, -0.001f));
                    vertsList.Add(p2 + new Vector3(0f, 0f, -0.001f));
                    vertsList.Add(p3 + new Vector3(0f, 0f, -0.001f));
                    vertsList.Add(p4 + new Vector3(0f, 0f, -0.001f));



                    colorList.Add(ring.fontColor);
                    colorList.Add(ring.fontColor);
                    colorList.Add(ring.fontColor);
                    colorList.Add(ring.fontColor);



                    // The cell corners come back in the same top-left, top-right, bottom-left,
                    // bottom-right order as p1 to p4, which is what orients the digit.
                    List<Vector2> fontUVs = GetNumberUvs(ring.ring);
                    uvsList.AddRange(fontUVs);



                    // The quad is covered by (p1, p2, p3) and (p3, p2, p4).
                    trisList.Add(vertsList.Count - 4);
                    trisList.Add(vertsList.Count - 3);
                    trisList.Add(vertsList.Count - 2);



                    trisList.Add(vertsList.Count - 2);
                    trisList.Add(vertsList.Count - 3);
                    trisList.Add(vertsList.Count - 1);
                }
            }
            else
            {
                Vector3 p1 = Vector3.up * fontSize + Vector3.left * fontSize;
                Vector3 p2 = Vector3.up * fontSize + Vector3.right * fontSize;
                Vector3 p3 = Vector3.down * fontSize + Vector3.left * fontSize;
                Vector3 p4 = Vector3.down * fontSize + Vector3.right * fontSize;



                vertsList.Add(p1 + new Vector3(0f, 0f, -0.001f));
                vertsList.Add(p2 + new Vector3(0f, 0f, -0.001f));
                vertsList.Add(p3 + new Vector3(0f, 0f, -0.001f));
                vertsList.Add(p4 + new Vector3(0f, 0f, -0.001f));



                List<Vector2> fontUVs = GetNumberUvs(ring.ring);
                uvsList.AddRange(fontUVs);



                colorList.Add(ring.fontColor);
                colorList.Add(ring.fontColor);
                colorList.Add(ring.fontColor);
                colorList.Add(ring.fontColor);



                trisList.Add(vertsList.Count - 4);
                trisList.Add(vertsList.Count - 3);
                trisList.Add(vertsList.Count - 2);



                trisList.Add(vertsList.Count - 2);
                trisList.Add(vertsList.Count - 3);
                trisList.Add(vertsList.Count - 1);
            }
        }



        // The shared mesh is reused between rebuilds, and a new one is created only when the
        // filter has none.
        Mesh mesh = meshFilter.sharedMesh;
        if (mesh == null)
        {
            mesh = new Mesh();
            meshFilter.sharedMesh = mesh;
        }



        // Clear runs first, and vertices are set before triangles, because Mesh checks triangle
        // indices against the current vertex count. Old triangles left over with a smaller vertex
        // array would be rejected.
        mesh.Clear();
        mesh.vertices = vertsList.ToArray();
        mesh.colors = colorList.ToArray();
        mesh.triangles = trisList.ToArray();
        mesh.uv = uvsList.ToArray();



        meshRenderer.material = shootingTarget.roundMaterial;
    }



    /// <summary>
    ///     Возвращает UV координаты для нужной цифры под нужным углом
    /// </summary>
    /// <param name="score"></param>
    /// <returns></returns>
    List<Vector2> GetNumberUvs(int score)
    {
        List<Vector2> uvs = new List<Vector2>();



        // The grid covers u 0.5 to 1 and v 0 to 0.5, split into 4 × 4 cells of 0.125, and scores 1
        // to 16 fill it row by row upward from v 0. Example: score 10 gives y = ceil(2.5) − 1 = 2
        // and x = 10 − 8 − 1 = 1, so the cell spans u 0.625 to 0.75 and v 0.25 to 0.375.
        const float part = 0.5f / 4f;
        int y = Mathf.CeilToInt(score / 4f) - 1;
        int x = score - y * 4 - 1;



        uvs.Add(new Vector2(0.5f + x * part, part * (y + 1)));
        uvs.Add(new Vector2(0.5f + (x + 1) * part, part * (y + 1)));
        uvs.Add(new Vector2(0.5f + x * part, y * part));
        uvs.Add(new Vector2(0.5f + (x + 1) * part, y * part));



        return uvs;
    }



    /// <summary>
    ///     Функция для того что бы стробоскопировать по каругу преобразуя прямую в кольцо
    /// </summary>
    /// <param name="startPoint"></param>
    /// <param name="endPoint"></param>
    /// <param name="turnFraction"></param>
    /// <param name="normalizedTime"></param>
    /// <returns></returns>
    Vector3 GetCircularPointAtTime(Vector2 startPoint, Vector2 endPoint, float turnFraction, float normalizedTime)
    {
        // endPointV3 is endPoint widened to z 0, and it is then rotated counter-clockwise about
        // startPoint by theta using the standard 2D rotation.
        Vector3 endPointV3 = endPoint - startPoint + startPoint;
        // turnFraction is the fraction of a full turn covered: 1 sweeps 2π across time 0 to 1,
        // 0.5 only half a circle.
        float theta = 360f * turnFraction * normalizedTime * (2f * Mathf.PI / 360f);



        // Example: startPoint zero, endPoint (0, 1), turnFraction 1 and time 0.25 give theta = π/2
        // and the result (−1, 0). Increasing time therefore moves counter-clockwise from the top.
        float rotatedX = (endPointV3.x - startPoint.x) * Mathf.Cos(theta) -
                         (endPointV3.y - startPoint.y) * Mathf.Sin(theta) + startPoint.x;
        float rotatedY = (endPointV3.x - startPoint.x) * Mathf.Sin(theta) +
                         (endPointV3.y - startPoint.y) * Mathf.Cos(theta) + startPoint.y;



        return new Vector3(rotatedX, rotatedY, 0f);
    }
    #endregion
}
