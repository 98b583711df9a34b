using LordeTec;
using UnityEngine;

/// <summary>
/// Base room card. GameTable holds the shown table for subclasses and stays unset for
/// cross-promotion rows.
/// </summary>
public class RoomMenuVP : ViewPresentation
{
    //################ RoomMenu Variable ################//

    [Header ("Front")]
    public GameObject CushionOrBall;                    // 당구대 위의 캐롬볼 아이콘
    public UISprite CushionOrBallSprite;                // 해당 방이 쿠션경기인지 공경기인지에 따라 바뀌는 아이콘
    public UITexture TrophyTexture;                     // 방 안의 트로피 (ball 전용 스킨)
    public Transform FrontFaceLogoTransform;	        // 로고 마크(3Cushion or Ball)
    public UITexture FrontFaceLogoTexture;	            // 로고 마크(3Cushion or Ball)
    public UITexture FrontFaceBGTexture;		        // 앞면 배경
    public Transform PrizeMoneyTransform;               // -> 방을 경쟁방으로 사용할 지도 모름으로 해당 UI로 다음과 같다
    public UILabel PrizeMoneyLabel;			            // 상금 라벨
    public UILabel ParticipationFeeLabel;		        // 참가비 라벨
    public UILabel ParticipationFeeTitleLabel;	        // 참가비 타이틀(경쟁전의 경우에 다른 타이틀을 사용함)
    public UIButtonX FrontFaceButton;                   // 입장하기
    public GameObject L_PrizeMoneyLabel;                // X -> O 변경하여 글자 작아서 애니메이션 되지 않는 현상 문구 변경 (3CRace Label) 
    public GameObject MoneyGraphics;                    // 돈 이미지가 있는 오브젝트 (잭팟때문에 변수를 추가함)

    //############### RoomMenu Variable END #############//

    protected BS_GAMETABLE GameTable;

    //##########################################################
    #region DATA_SET_UPDATE
    //##########################################################
    public virtual void Set(BS_GAMETABLE gametable)
    {
        if (gametable.game_CrossPromotion == true)
        {
            return;
        }

        GameTable = gametable;
        // The button ID carries the table index; RoomMenuNormalVP may overwrite it with the race
        // target.
        FrontFaceButton.ID = GameTable.index;

        FrontFaceLogoTexture.mainTexture = RoomUtils.RoomLogoTexture(GameTable);
        FrontFaceBGTexture.mainTexture = MenuSelectRoom.Instant.RoomTexture[GameTable.game_RoomBG];
        PrizeMoneyLabel.text = GameTable.game_RoomPrizeGold.ToString();
        ParticipationFeeLabel.text = GameTable.game_RoomEntranceMoney.ToString();
        ParticipationFeeTitleLabel.text = Localization.Get ("10300001");

        // The indicator shows only for carom rooms. Its sprite is still picked, 4-ball or
        // 3-cushion, when hidden.
        CushionOrBall.SetActive(RoomUtils.IsCaromMatch(GameTable));
        if (RoomUtils.Is4Ball(GameTable))
        {
            CushionOrBallSprite.spriteName = "4ball_indicator";
        }
        else
        {
            CushionOrBallSprite.spriteName = "3cushion_indicator";
        }
    }
    //##########################################################
    #endregion
    //##########################################################
}
