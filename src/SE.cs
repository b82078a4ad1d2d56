/// <summary>
/// The gadgets' sound effects.
/// </summary>
public enum SE
{
    ConnectDevice,
    LaserSlide,
    LaserSlideloop,
    ThunderDischargeGenerator,
    Fan,
    Blender
}
