/// <summary>
/// Material ids that have a name.
/// </summary>
public enum MaterialName
{
    TAPER_HOLE = 10,
}
