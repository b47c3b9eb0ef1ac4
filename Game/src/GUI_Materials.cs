using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Greys out every Graphic of the object and its children by swapping in grayMaterial.
/// </summary>
public class GUI_Materials : MonoBehaviour
{
    public Material grayMaterial;

    public void SetGrayShader()
    {
        SetMaterial(grayMaterial);
    }

    public void CancelGrayShader()
    {
        SetMaterial(null);
    }

    private void SetMaterial(Material material)
    {
        foreach (Graphic graphic in gameObject.GetComponentsInChildren<Graphic>(true))
        {
            graphic.material = material;
        }
    }
}
