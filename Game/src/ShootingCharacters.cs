using UnityEngine;

/// <summary>
/// A hunted animal or person: it stands in its ShootingCharactersArea until the alert, and after Run
/// moves away from the shooter until it has left the area. Its hit zones are child ShootingTargets.
/// </summary>
public class ShootingCharacters : MonoBehaviour
{
    public float runSpeed = 8f;

    private GameController.KillGameStatus m_status;
    private Vector3 m_runDirection;
    private ShootingCharactersArea m_area;

    public bool isDead { get; private set; }
    public bool isOut { get; private set; }

    public bool inPlay
    {
        get { return !isDead && !isOut; }
    }

    private void Awake()
    {
        m_area = GetComponentInParent<ShootingCharactersArea>();
    }

    public void Alert()
    {
        m_status = GameController.KillGameStatus.Alert;
    }

    public void Run()
    {
        Vector3 away = transform.position - ShootingPlayerController.instance.transform.position;
        away.y = 0f;
        m_runDirection = away.normalized;
        m_status = GameController.KillGameStatus.Run;
    }

    public void Die()
    {
        isDead = true;
    }

    private void Update()
    {
        if (m_status != GameController.KillGameStatus.Run || !inPlay) return;

        transform.position += m_runDirection * (runSpeed * Time.deltaTime);
        Vector3 fromCentre = transform.position - m_area.transform.position;
        fromCentre.y = 0f;
        if (fromCentre.magnitude > m_area.radius)
        {
            isOut = true;
        }
    }
}
