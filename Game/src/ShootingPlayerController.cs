using UnityEngine;

/// <summary>
/// The shooter, played without physics. Geometry: the shot flies along +z from the aim point
/// (position + view offset in x/y); a ShootingTarget is hit where it crosses the target's plane, moved
/// by wind direction * intensity * (1 - windResistance%) * flight time (depth / bullet speed).
/// </summary>
public class ShootingPlayerController : Cyvotor_ComponentSingletonObject<ShootingPlayerController>
{
    public enum PlayerGamingStatus
    {
        Wait,
        Aim,
        BulletFly
    }

    public delegate void OnFire(FireData data);

    public delegate void OnPlayerGamingStatusChange(PlayerGamingStatus changeStatus);

    public delegate void OnResetPlayer();

    public OnFire onFire;
    public OnPlayerGamingStatusChange onPlayerGamingStatusChange;
    public OnResetPlayer onResetPlayer;

    public float aimTime = 0.5f;
    // View offset per pixel of drag, divided by the scope's zoom while aiming.
    public float viewSpeed = 0.01f;
    // Units per second at gun power 0.
    public float bulletSpeed = 100f;
    public float maxZoom = 12f;
    // The AI's error per axis, as a share of the target's radius.
    public float aiError = 0.5f;

    public bool useClearWind;
    public bool useMaxZoom;
    public bool useScoreBouns;

    private PlayerGamingStatus m_gamingStatus;
    private bool m_isAIControl;
    private float m_aimValue;
    private FireData m_fireData;
    private float m_flyTime;
    private Vector2 m_view;
    private Vector2 m_playerView;
    private Vector2 m_lastPointer;

    private ShootingGun m_gun;
    private ShootingRedDot m_redDot;
    private ShootingBullet m_bullet;

    public PlayerGamingStatus gamingStatus
    {
        get { return m_gamingStatus; }
    }

    public bool isPlayerControlStatus
    {
        get { return m_gamingStatus != PlayerGamingStatus.BulletFly; }
    }

    public bool isAIControl
    {
        get { return m_isAIControl; }
    }

    public float getAimValue
    {
        get { return m_aimValue; }
    }

    public FireData fireData
    {
        get { return m_fireData; }
    }

    public ShootingRedDot redDot
    {
        get { return m_redDot; }
    }

    private bool playerCanAct
    {
        get { return enabled && !m_isAIControl; }
    }

    /// <summary>
    /// Equips what the arsenal chose; a level started without the menu gets plain items.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        m_gun = GameController.gunPrefab != null ? GameController.gunPrefab : gameObject.AddComponent<ShootingGun>();
        m_redDot = GameController.redDotPrefab != null ? GameController.redDotPrefab : gameObject.AddComponent<ShootingRedDot>();
        m_bullet = GameController.bulletPrefab != null ? GameController.bulletPrefab : gameObject.AddComponent<ShootingBullet>();
    }

    private void Update()
    {
        if (GameSettingController.inter.gameOperatingType == GameOperatingType.Touch)
        {
            TouchInput();
        }

        switch (m_gamingStatus)
        {
            case PlayerGamingStatus.Wait:
                if (m_isAIControl)
                {
                    SetStatus(PlayerGamingStatus.Aim);
                }

                break;
            case PlayerGamingStatus.Aim:
                m_aimValue = Mathf.Min(1f, m_aimValue + Time.deltaTime / aimTime);
                float flyTime;
                m_fireData = Trace(false, out flyTime);
                if (m_isAIControl && m_aimValue >= 1f)
                {
                    Shoot();
                }

                break;
            case PlayerGamingStatus.BulletFly:
                m_flyTime -= Time.deltaTime;
                if (m_flyTime <= 0f)
                {
                    Resolve();
                }

                break;
        }
    }

    /// <summary>
    /// Touch scheme: a press aims, dragging turns the view, the release fires.
    /// </summary>
    private void TouchInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            StartRotateView();
            Aim();
        }
        else if (Input.GetMouseButton(0))
        {
            Vector2 pointer = Input.mousePosition;
            RotateView(pointer - m_lastPointer);
            m_lastPointer = pointer;
        }

        if (Input.GetMouseButtonUp(0) && m_gamingStatus == PlayerGamingStatus.Aim)
        {
            Fire();
        }
    }

    private void SetStatus(PlayerGamingStatus status)
    {
        m_gamingStatus = status;
        if (onPlayerGamingStatusChange != null)
        {
            onPlayerGamingStatusChange(status);
        }
    }

    public void StartRotateView()
    {
        m_lastPointer = Input.mousePosition;
    }

    public void RotateView(Vector2 delta)
    {
        if (!playerCanAct) return;

        float zoom = Mathf.Lerp(1f, useMaxZoom ? maxZoom : m_redDot.zoom.value, m_aimValue);
        m_view += delta * (viewSpeed / Mathf.Max(1f, zoom));
    }

    public void Aim()
    {
        if (!playerCanAct || m_gamingStatus != PlayerGamingStatus.Wait) return;

        SetStatus(PlayerGamingStatus.Aim);
    }

    public void CancelAim()
    {
        if (!playerCanAct || m_gamingStatus != PlayerGamingStatus.Aim) return;

        ResetPlayer();
    }

    public void Fire()
    {
        if (playerCanAct && m_gamingStatus != PlayerGamingStatus.BulletFly)
        {
            Shoot();
        }
    }

    /// <summary>
    /// The computer's turn: it aims at a random target, allowing for the wind, with a random error, and
    /// fires once fully aimed. The player's view is kept for the next turn.
    /// </summary>
    public void AIAim()
    {
        m_isAIControl = true;
        m_playerView = m_view;
        ShootingTarget[] targets = FindObjectsOfType<ShootingTarget>();
        if (targets.Length == 0) return;

        ShootingTarget target = targets[Random.Range(0, targets.Length)];
        Vector3 offset = target.transform.position - transform.position;
        float flyTime;
        offset -= Drift(offset.z, out flyTime);
        Vector2 error = new Vector2(Random.Range(-aiError, aiError), Random.Range(-aiError, aiError));
        m_view = new Vector2(offset.x, offset.y) + error * target.targetRadius;
    }

    /// <summary>
    /// Back to Wait: leaves the scope and drops any shot in flight. Boosters stay on.
    /// </summary>
    public void ResetPlayer()
    {
        m_aimValue = 0f;
        m_fireData = null;
        SetStatus(PlayerGamingStatus.Wait);
        if (onResetPlayer != null)
        {
            onResetPlayer();
        }
    }

    private void Shoot()
    {
        m_fireData = Trace(true, out m_flyTime);
        SetStatus(PlayerGamingStatus.BulletFly);
        if (onFire != null)
        {
            onFire(m_fireData);
        }
    }

    private void Resolve()
    {
        FireData data = m_fireData;
        if (m_isAIControl)
        {
            m_isAIControl = false;
            m_view = m_playerView;
        }

        GameController.instance.Fired(data);
        if (!data.isMiss)
        {
            ShootingCharacters characters = data.targets[0].GetComponentInParent<ShootingCharacters>();
            if (characters != null)
            {
                characters.Die();
                GameController.instance.KillTarget(characters, data.targets[0].organTargetType);
            }
        }

        GameController.instance.NextRound();
        ResetPlayer();
    }

    /// <summary>
    /// How far the wind moves the shot on its way to a plane depth ahead, and the flight time.
    /// </summary>
    private Vector3 Drift(float depth, out float flyTime)
    {
        flyTime = depth / (bulletSpeed * (1f + m_gun.power.value / 100f));
        GameController controller = GameController.instance;
        if (!controller.haveWind) return Vector3.zero;

        float resistance = Mathf.Clamp01(1f - m_bullet.windResistance.value / 100f);
        return controller.gameWind.direction * (controller.gameWind.intensity * resistance * flyTime);
    }

    /// <summary>
    /// The nearest target the shot hits, ignoring characters that are dead or gone; a miss flies as far
    /// as the farthest target.
    /// </summary>
    private FireData Trace(bool withWind, out float flyTime)
    {
        FireData data = new FireData();
        Vector3 aimPoint = transform.position + new Vector3(m_view.x, m_view.y, 0f);
        float hitDepth = float.MaxValue;
        float hitTime = 0f;
        float lastTime = 0f;
        foreach (ShootingTarget target in FindObjectsOfType<ShootingTarget>())
        {
            ShootingCharacters characters = target.GetComponentInParent<ShootingCharacters>();
            float depth = target.transform.position.z - aimPoint.z;
            if (depth <= 0f || (characters != null && !characters.inPlay)) continue;

            float time;
            Vector3 drift = Drift(depth, out time);
            lastTime = Mathf.Max(lastTime, time);
            int ring = target.GetRing(withWind ? aimPoint + drift : aimPoint);
            if (ring > 0 && depth < hitDepth)
            {
                hitDepth = depth;
                hitTime = time;
                data.ring = ring;
                data.targets.Clear();
                data.targets.Add(target);
            }
        }

        data.isMiss = data.targets.Count == 0;
        // Score booster: the player's hits count double.
        if (useScoreBouns && !m_isAIControl)
        {
            data.ring *= 2;
        }

        flyTime = data.isMiss ? lastTime : hitTime;
        return data;
    }
}
