/// <summary>
/// A bullet: its windResistance (in percent) takes that share off the wind's drift.
/// </summary>
public class ShootingBullet : ShootingItem
{
    public ShootingPropertyValue windResistance = new ShootingPropertyValue();
}
