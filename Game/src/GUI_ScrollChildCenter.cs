using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pager over the children of content: a drag moves the pages sideways, and the nearest page glides
/// to the centre. It opens on the group of the last unlocked level.
/// </summary>
public class GUI_ScrollChildCenter : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public RectTransform content;
    public float snapSpeed = 10f;

    private int m_page;
    private bool m_drag;
    private float m_lastX;

    void Start()
    {
        m_page = UI_GameLevelListUI.unlockGroupID;
    }

    void Update()
    {
        if (m_drag || m_page >= content.childCount)
            return;

        Vector3 position = content.localPosition;
        position.x = Mathf.Lerp(position.x, -content.GetChild(m_page).localPosition.x, Mathf.Clamp01(snapSpeed * Time.deltaTime));
        content.localPosition = position;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_drag = true;
        m_lastX = eventData.position.x;
    }

    public void OnDrag(PointerEventData eventData)
    {
        content.localPosition += new Vector3(eventData.position.x - m_lastX, 0f, 0f);
        m_lastX = eventData.position.x;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        m_drag = false;
        float nearest = float.MaxValue;
        for (int i = 0; i < content.childCount; i++)
        {
            float distance = Mathf.Abs(content.localPosition.x + content.GetChild(i).localPosition.x);
            if (distance < nearest)
            {
                nearest = distance;
                m_page = i;
            }
        }
    }
}
