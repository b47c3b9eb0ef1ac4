using UnityEngine;

/// <summary>
/// Scale tween set up in the inspector: Play restarts it from fromScale; with hideAfter above 0 the
/// object hides that many seconds after the tween ends.
/// </summary>
public class Cyvotor_TweenRuntime : MonoBehaviour
{
    public Vector3 fromScale = Vector3.zero;
    public Vector3 toScale = Vector3.one;
    public float duration = 0.3f;
    public float hideAfter;

    private float m_time = -1f;

    public void Play()
    {
        m_time = 0f;
        transform.localScale = fromScale;
    }

    void Update()
    {
        if (m_time < 0f)
            return;

        m_time += Time.deltaTime;
        transform.localScale = Vector3.Lerp(fromScale, toScale, m_time / duration);
        if (m_time < duration + hideAfter)
            return;

        m_time = -1f;
        if (hideAfter > 0f)
        {
            gameObject.SetActive(false);
        }
    }
}
