public class ProfileStats
{
}
