/// <summary>
/// A gun: its power (in percent) makes the bullet faster, so the wind has less time to move it.
/// </summary>
public class ShootingGun : ShootingItem
{
    public ShootingPropertyValue power = new ShootingPropertyValue();
}
