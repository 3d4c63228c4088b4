/// <summary>
/// Declares no members, so an instance holds no state or behaviour.
/// </summary>
public class BC
{
}
