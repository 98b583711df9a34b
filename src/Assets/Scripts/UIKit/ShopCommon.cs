// 상점 공용 분류
public static class ShopCommon
{
	// 클럽 상점 탭
	public enum ClubShopCategory
	{
		GACHA,
		BUFF,
		MAX
	}

	// 클럽 뽑기 : 클럽 레벨 / 지난주 랭킹
	public enum ClubGachaTime
	{
		CLUB_LEVEL,
		RANKING_WEEKLY,
		MAX
	}
}
