using UnityEngine;

/// <summary>
/// Group tab in the hunt list; it stores the index given by UI_HuntUI.SetGroupID so a click can
/// show that group.
/// </summary>
public class UI_Hunt_GroupUI : MonoBehaviour
{
    private int m_id;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public int groupID { get { return m_id; } }

    public void SetGroupID(int id)
    {
        m_id = id;
    }
}
