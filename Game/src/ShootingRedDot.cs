/// <summary>
/// A scope: its zoom (times) slows the view's turning while aiming; uSize and vSize are the red dot's
/// size as fractions of the screen.
/// </summary>
public class ShootingRedDot : ShootingItem
{
    public ShootingPropertyValue zoom = new ShootingPropertyValue();
    public float uSize = 0.1f;
    public float vSize = 0.05625f;
}
