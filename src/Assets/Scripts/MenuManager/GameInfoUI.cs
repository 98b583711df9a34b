/*
 * Fills a room-info panel from the game-table row of a room index: mode sprite and label, rule,
 * time, entry coins, a betting panel and a flipping mode indicator. UpdateInfo is the entry point,
 * and its first call caches the tween endpoints so later tweens reuse them. Carom rooms branch
 * into 4-ball, 3-cushion and 3-cushion champion; 8-ball rooms hide the indicator. The indicator
 * flip chains two tweens, and the second one picks the sprite from is3Ball and is3BallCardMode,
 * which UpdateInfo set just before.
 */
using UnityEngine;
using LordeTec;

public class GameInfoUI : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake by the component that wakes.
    /// </summary>
    private static GameInfoUI _Instant = null;
	public static GameInfoUI Instant
	{
		get
		{
			return _Instant;
		}
	}

	private void Awake()
	{
		_Instant = this;
	}


    public TweenPosition PositionAnimation;

    [Header("Sprite")]
    public UISprite GameMode;
    public UISprite RuleMode;

    [Header("Label")]
    public UILabel GameModeLabel;
    public UILabel RuleLabel;
    public UILabel TimeLabel;
    public UILabel CoinLabel;

    [Header("Betting")]
    public GameObject Betting3Ball;
    public TweenPosition BettingAnimation;

    public UILabel BettingLabel;

    [Header("GameModeType")]
    public UISprite GameModeIndicator;
    public TweenRotation IndicatorFrontAnimation;
    public TweenRotation IndicatorMidAnimation;

    /// <summary>
    /// Rotation endpoints for the flip: 0 to 90 on the front half and -90 to 0 on the second half,
    /// so the indicator turns edge-on, changes sprite, then turns back.
    /// </summary>
    private Vector3 gameModeToPos = new Vector3(90, 0, 0);
    private Vector3 gameModeFromPos = new Vector3(-90, 0, 0);

    /// <summary>
    /// Copied from PositionAnimation on the first UpdateInfo call.
    /// </summary>
    private Vector3 fromPos;
    private Vector3 endPos;

    private Vector3 bettingFromPos;
    private Vector3 bettingEndPos;

    private bool firstLoad = true;
    /// <summary>
    /// Records whether the betting panel is currently slid in, so it is only moved in or out when
    /// its state changes.
    /// </summary>
    private bool bettingMovedIn = false;
    bool animationPlaying = false;
    private bool is3Ball = true;
    private bool is3BallCardMode = false;

    /// <summary>
    /// Captures the from/to values set in the inspector before this class runs any tween with them.
    /// </summary>
    void Init()
    {
        fromPos = PositionAnimation.from;
        endPos = PositionAnimation.to;

        bettingFromPos = BettingAnimation.from;
        bettingEndPos = BettingAnimation.to;

        firstLoad = false;
    }

    /// <summary>
    /// A roomIndex of 0 only runs the first-call setup and leaves the panel unchanged.
    /// </summary>
    public void UpdateInfo(int roomIndex)
    {
        if (firstLoad)
            Init();

        if(roomIndex == 0)
            return;

        BS_GAMETABLE Table = TableUtil.gameTable(roomIndex);

        PlayAnimation();

        // Reset on every call so card mode doesn't carry over from the previous room.
        is3BallCardMode = false;
  
        if (RoomUtils.IsCaromMatch(Table))
        {
            GameModeIndicator.gameObject.SetActive(true);
            GameMode.spriteName = "3cushion";
            RuleMode.spriteName = "score";

            RuleLabel.text = Table.game_TargetScore +" "+ Localization.Get("10300011");
            TimeLabel.text = Table.game_Time / 60 +" "+ Localization.Get("10300012");

            if (RoomUtils.Is4Ball(Table))
            {
                GameMode.spriteName = "4ball";

                if (Table.game_RoomType == BS_DATA.EGAME_ROOM_TYPE._3CUSHION_1V1)
                {
                    GameModeLabel.text = Localization.Get("10300014");
                }
                else
                {
                    GameModeLabel.text = Localization.Get("10300015");
                }

                GameModeIndicatorFlipAnimation();
                is3Ball = false;

                // The panel is tweened out only if it is currently in, then deactivated either
                // way.
                if(bettingMovedIn)
                    BettingMoveOut();

                Betting3Ball.SetActive(false);

            }else if (RoomUtils.Is3Cushion(Table))
            {

                // The betting panel is shown only for 1v1 3-cushion rooms with a positive score
                // gold and the default prize rule. Card mode then replaces the mode label.
                if(Table.game_RoomType == BS_DATA.EGAME_ROOM_TYPE._3CUSHION_1V1 && Table.game_RoomScoreGold > 0 && Table.game_RoomPrizeRule == BS_DATA.EGAME_ROOM_PRIZERULE.EGAME_ROOM_PRIZE_RULE_DEFAULT)
                {
                    GameModeLabel.text = Localization.Get("10300016");

                    if (RoomUtils.Is3CushionCardMode(Table))
                    {
                        GameModeLabel.text = Localization.Get("10300031"); //카드볼 공통 표시
                        is3BallCardMode = true;
                    }


                    BettingLabel.text = GeneralUtils.MoneyLimitParse(Table.game_RoomScoreGold);
                    

                    if(!bettingMovedIn)
                        BettingMoveIn();

                }
                else
                {
                    if (Table.game_RoomPrizeRule == BS_DATA.EGAME_ROOM_PRIZERULE.EGAME_ROOM_PRIZE_RULE_RACE)
                    {
                        GameModeLabel.text = Localization.Get("10300017");
                    }else if (Table.game_RoomPrizeRule == BS_DATA.EGAME_ROOM_PRIZERULE.EGAME_ROOM_PRIZE_RULE_DEFAULT)
                    {
                        GameModeLabel.text = Localization.Get("22000225"); //3쿠션
                    }
                    // This clears the flag and deactivates the panel directly, without the
                    // move-out tween.
                    bettingMovedIn = false;
                    Betting3Ball.SetActive(false);
                }

                GameModeIndicatorFlipAnimation();
                is3Ball = true;


            }
            else if(RoomUtils.Is3CushionChampion(Table))
            {
                // Sets the betting amount but leaves the panel's visibility as it was.
                GameModeLabel.text = Localization.Get("10300029");
                BettingLabel.text = GeneralUtils.MoneyLimitParse(Table.game_RoomScoreGold);
                GameModeIndicatorFlipAnimation();
                is3Ball = true;
            }
            else
            {
                Debug.LogError("GameInfoUI GameModeType value 에러");
            }

        }
        else if (RoomUtils.Is8BallMatch(Table))
        {
            GameModeIndicator.gameObject.SetActive(false);

            GameMode.spriteName = "8ball";
            RuleMode.spriteName = "table_select_hole";
            TimeLabel.text = Localization.Get("10300018");

            // Any other rule value leaves RuleLabel as it was.
            switch (Table.game_RoomRule1)
            {
                case BS_DATA.EGAME_ROOM_RULE1._8BALL_STANDARD:
                    RuleLabel.text = Localization.Get("10300021");
                    break;
                case BS_DATA.EGAME_ROOM_RULE1._8BALL_CALL:
                    RuleLabel.text = Localization.Get("10300022");
                    break;
                case BS_DATA.EGAME_ROOM_RULE1._8BALL_ALLCALL:
                    RuleLabel.text = Localization.Get("10300023");
                    break;
            }

            if (Table.game_RoomType == BS_DATA.EGAME_ROOM_TYPE._8BALL_1V1)
            {
                GameModeLabel.text = Localization.Get("10300019");
            }
            else
            {
                GameModeLabel.text = Localization.Get("10300020");
            }

            bettingMovedIn = false;
            Betting3Ball.SetActive(false);
        }

        // Non-geo rooms show 50 coins. Geo matches show 0 and also hide the mode indicator.
        if(!Table.game_GeoMatch)
            CoinLabel.text = "50 " + Localization.Get("22000224");
        else
        {
            GameModeIndicator.gameObject.SetActive(false);

            CoinLabel.text = "0 " + Localization.Get("22000224");
        }
    }

    /// <summary>
    /// The flag stops repeated calls from restarting the 1 s slide; AnimationFinished clears it
    /// when the tween's onFinished fires.
    /// </summary>
    void PlayAnimation()
    {
        if (animationPlaying)
            return;

        TweenUtils.Set(PositionAnimation, fromPos, endPos, 1, UITweener.Method.Linear);

        animationPlaying = true;

        PositionAnimation.SetOnFinished(new EventDelegate.Callback(AnimationFinished));
    }

    void AnimationFinished()
    {
        animationPlaying = false;
    }

    void BettingMoveOut()
    {
        TweenUtils.Set(BettingAnimation, bettingEndPos, bettingFromPos, 0.3f, UITweener.Method.Linear);

        bettingMovedIn = false;
    }

    void BettingMoveIn()
    {
        Betting3Ball.SetActive(true);
        TweenUtils.Set(BettingAnimation, bettingFromPos, bettingEndPos, 0.3f, UITweener.Method.Linear);

        bettingMovedIn = true;
    }

    /// <summary>
    /// EventDelegate.Set replaces the previous listeners, so repeated flips don't stack callbacks.
    /// </summary>
    void GameModeIndicatorFlipAnimation()
    {
        TweenUtils.Set(IndicatorFrontAnimation, Vector3.zero, gameModeToPos, 0.2f, UITweener.Method.Linear);

        EventDelegate.Set(IndicatorFrontAnimation.onFinished, GameModeIndicatorFlipMidAnimation);
    }

    /// <summary>
    /// MakePixelPerfect is called only for the 3-ball sprites.
    /// </summary>
    void GameModeIndicatorFlipMidAnimation()
    {
        TweenUtils.Set(IndicatorMidAnimation, gameModeFromPos, Vector3.zero, 0.2f, UITweener.Method.Linear);

        if (!is3Ball)
        {
            GameModeIndicator.spriteName = "4ball_text";
        }
        else
        {
            if(is3BallCardMode)
                GameModeIndicator.spriteName = "card_mode_text";
            else
                GameModeIndicator.spriteName = "3cushion_text";


            GameModeIndicator.MakePixelPerfect();
        }
    }
}
