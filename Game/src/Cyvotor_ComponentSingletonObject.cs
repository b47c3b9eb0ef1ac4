using UnityEngine;

/// <summary>
/// Scene singleton base: the last Awake wins, and instance is null until one registers.
/// </summary>
public class Cyvotor_ComponentSingletonObject<T> : MonoBehaviour where T : Cyvotor_ComponentSingletonObject<T>
{
    private static T m_instance;

    public static T instance
    {
        get { return m_instance; }
    }

    protected static void SetInstance(T value)
    {
        m_instance = value;
    }

    public virtual void Awake()
    {
        SetInstance(this as T);
    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
}
