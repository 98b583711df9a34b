/// <summary>
/// Empty holder for player statistics; Profile creates one per profile.
/// </summary>
public class ProfileStats
{
}
