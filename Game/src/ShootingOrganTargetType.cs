/// <summary>
/// The body part a hit zone of a hunted character stands for; the name is shown to the player.
/// </summary>
public enum ShootingOrganTargetType
{
    Head,
    Neck,
    Heart,
    Lung,
    Body,
    LeftArm,
    RightArm,
    LeftLeg,
    RightLeg
}
