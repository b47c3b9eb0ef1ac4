using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button with one replaceable click handler that receives the button's own GameObject.
/// </summary>
public class GUI_Button : Button
{
    public delegate void OnGUI_ButtonEventClick(GameObject go);

    private OnGUI_ButtonEventClick m_onClick;

    public void SetNewListener(OnGUI_ButtonEventClick action)
    {
        if (m_onClick == null)
        {
            onClick.AddListener(Click);
        }

        m_onClick = action;
    }

    private void Click()
    {
        m_onClick(gameObject);
    }

    public void SetText(string text)
    {
        gameObject.GetComponentInChildren<Text>().text = text;
    }

    public void SetActive(bool value)
    {
        gameObject.SetActive(value);
    }
}
