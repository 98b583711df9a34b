// 재화 상점 모델
public class MoneyShopModel
{
}
