/*
 * Shows the champion popup's three prize amounts and prize currency icon, and refreshes the
 * countdown every frame from NetData.clientRankTime.
 */
using UnityEngine;

public class ChampionRankPopupVP : PopupVP {
    
    [Header("Subscript")] 
    public ChampionRankingListVP ListVP;
    public ChampionLastRankPopupVP LastRankVP;

    [Header("InfoLable")]
    public UISprite PrizeImage;
    public UILabel Prize1;
    public UILabel Prize2;
    public UILabel Prize3;
    public UILabel remaningTime;

    [Header("Button")]
    public UIButtonX LastRankButton;

    private void Update() {
        remaningTime.text = GeneralUtils.ParseTime(MonoSingleton<LordeTec.NetData>.Instant.clientRankTime);
    }

    public void PrizeInfoSet(LordeTec.BS_RANKPRIZETABLE tableData) {
        Prize1.text = tableData.rankPrize1.ToString();
        Prize2.text = tableData.rankPrize2.ToString();
        Prize3.text = tableData.rankPrize3.ToString();

        // The gold prize type gets the gold sprite; every other type shows the rubi sprite.
        if (tableData.rankprize_Type == LordeTec.BS_DATA.ERANKPRIZE_TYPE.ERANKPRIZE_PRIZE_TYPE_GOLD) {
            PrizeImage.spriteName = "UI_shop_gold";
        } else {
            PrizeImage.spriteName = "UI_shop_rubi";
        }
    }
}
