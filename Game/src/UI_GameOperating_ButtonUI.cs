/*
 * Turns drags on this UI into view rotation for the shooting player and wires the aim and fire
 * buttons. OnDrag stores half the pointer movement since the last event, and Update hands it to
 * the player each frame while a drag lasts. The aim button toggles between the waiting and aiming
 * states.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UI_GameOperating_ButtonUI : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public GUI_Button aimButton;
    public GUI_Button fireButton;
    private Vector2 inputPosition;
    private Vector2 rotateSpeed;
    private bool isDrag;

    void Start()
    {
        aimButton.SetNewListener(aimButton_OnClick);
        fireButton.SetNewListener(fireButton_OnClick);
    }

    void Update()
    {
        if(isDrag)
        {
            // Each drag delta is applied once, so the view rests while the finger does.
            ShootingPlayerController.instance.RotateView(rotateSpeed);
            rotateSpeed = Vector2.zero;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        ShootingPlayerController.instance.StartRotateView();
        inputPosition = eventData.position;
        isDrag = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Movement is halved and measured from the last event, so a 40-pixel move to the right
        // sends 20.
        rotateSpeed = (eventData.position - inputPosition) * 0.5f;
        inputPosition = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
    }

    void aimButton_OnClick(GameObject go)
    {
        // Aim only starts from Wait and is only cancelled from Aim; in any other status the click
        // is ignored.
        if(ShootingPlayerController.instance.gamingStatus == ShootingPlayerController.PlayerGamingStatus.Wait)
        {
            ShootingPlayerController.instance.Aim();
            Debug.Log("Aim");
        }
        else if (ShootingPlayerController.instance.gamingStatus == ShootingPlayerController.PlayerGamingStatus.Aim)
        {
            ShootingPlayerController.instance.CancelAim();
            Debug.Log("CancelAim");
        }
    }

    void fireButton_OnClick(GameObject go)
    {
        ShootingPlayerController.instance.Fire();
        Debug.Log("Fire");
    }
}
