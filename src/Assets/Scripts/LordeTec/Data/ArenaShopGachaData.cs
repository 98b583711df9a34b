/*
 * Plain record of three integers, kept in PConfig's four reward lists.
 */
namespace LordeTec
{
    public class ArenaShopGachaData
    {
        public int rewardType;
        public int itemIndex;
        public int value;

        public ArenaShopGachaData()
        {
        }
    }
}
