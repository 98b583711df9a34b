/*
 * Keeps the shared profile widgets (name, grade, level, EXP bar, coin, cash, trophy and crystal
 * counts, avatar) in step with the account profile from NetData. Coin and cash each appear on four
 * screens, and arrays let one loop update all of them. Money can be animated: HoldMoneyUpdate
 * stops UpdateUserInfo from writing money, and StartUpdateMoney makes Update ease the shown counts
 * up from the total minus the received amount to the total. When the animation ends, the hold is
 * released.
 */
using LordeTec;
using UnityEngine;

public class GlobalProfileInfo : MonoBehaviour 
{
    private static GlobalProfileInfo _Instant = null;
	public static GlobalProfileInfo Instant
	{
		get
		{
			return _Instant;
		}
	}

	/// <summary>
	/// Reads the profile and fills labels in Awake, so NetData.Instant and its profile must already
	/// exist.
	/// </summary>
	private void Awake()
	{
		_Instant = this;
        myProfile = NetData.Instant.AccountProfile;

        MainUsernameLabel.text = myProfile.account.nickName;
        BottomGradeSprite.spriteName = GeneralUtils.MyGradeSprite();
        GradeSprite.normalSprite = GeneralUtils.MyGradeSprite();
        GradeName.text = GeneralUtils.MyLeagueName();

        // Every label in one array always gets the same value.
        coinLabels = new UILabel[4] { mainCoinLabel, RoomSelectionCoinLabel, storeCoinLabel, ClubBattleCoinLabel };
        cashLabels = new UILabel[4] { mainCashLabel, RoomSelectionCashLabel, storeCashLabel, ClubBattleCashLabel };

        ReferenceManager.NicknameChange += NicknameChanged;
        ReferenceManager.AvatarChange += AvatarChanged;
	}

    public void Start()
    {
        NetData.Instant.GetMyMainPicture(MainPicture);
        NetData.Instant.GetMyMainPicture(BottomMainPicture);

        GeneralUtils.BorderSetting(true, UserBorder, myProfile.account.profileBorder);
    }

    private void OnDestroy()
    {
        ReferenceManager.NicknameChange -= NicknameChanged;
        ReferenceManager.AvatarChange -= AvatarChanged;
    }


    [Header("GlobalMoneyInfo")]
    public UILabel mainCoinLabel;
    public UILabel RoomSelectionCoinLabel;
    public UILabel storeCoinLabel;
    public UILabel ClubBattleCoinLabel;

    public UILabel mainCashLabel;
    public UILabel RoomSelectionCashLabel;
    public UILabel storeCashLabel;
    public UILabel ClubBattleCashLabel;

    public UILabel SilverTrophyLabel;
    public UILabel GoldTrophyLabel;

    public UILabel MainCrystalLabel;
    public UILabel StoreCrystalLabel;

    [Header("GlobalUserInfo")]
    public UILabel MainUsernameLabel;
    public UILabel MainlvlLabel;
    public UILabel GradeName;
    public UIButtonX GradeSprite;
    public UISprite BottomGradeSprite;

    public UISprite MainExpBarSprite;

    public UITexture MainPicture;
    public UITexture BottomMainPicture;
    public UISprite UserBorder;

    private Profile myProfile;
    /// <summary>
    /// Fraction of the money animation that has elapsed, from 0 to 1.
    /// </summary>
    private float perc;
    private bool   startCoinUpgradeAnimation;
    private float  currentLerpTime;
    private float  maxCoinLerpTime;
    private float  newCoin;
    private float  receivedCoins;
    private float  newCash;
    private float  receivedCash;

    UILabel[] coinLabels;
    UILabel[] cashLabels;

    /// <summary>
    /// While set, UpdateUserInfo leaves the coin and cash labels alone, so they don't jump ahead of
    /// the animation.
    /// </summary>
    bool holdMoneyUpdate = false;


    /// <summary>
    /// For example, with a duration of 0.5 s, at 0.25 s perc is 0.5 and the shown coins are eased
    /// halfway from Coin minus receivedCoins to Coin. Once elapsed time passes the duration, all
    /// state resets and perc becomes 1, so the last frame writes the exact totals.
    /// </summary>
    void Update()
    {
        if (startCoinUpgradeAnimation)
        {
            currentLerpTime = currentLerpTime + Time.deltaTime;

            if (currentLerpTime > maxCoinLerpTime)
            {
                currentLerpTime = 0;
                receivedCoins = 0;
                receivedCash = 0;
                maxCoinLerpTime = 0;
                startCoinUpgradeAnimation = false;
                holdMoneyUpdate = false;
            }
            
            // After the reset the duration is 0; forcing 1 here avoids dividing by zero.
            if(maxCoinLerpTime == 0)
                perc = 1;
            else
                perc = currentLerpTime / maxCoinLerpTime;

            newCoin = MathfX.Sinerp(myProfile.money.Coin - receivedCoins, myProfile.money.Coin, perc);

            if (perc == 1)
                newCoin = myProfile.money.Coin;


            foreach (UILabel label in coinLabels)
                label.text = ((int)newCoin).ToString();


            // Cash labels are touched only when some cash was received.
            if (receivedCash != 0)
            {
                newCash = MathfX.Sinerp(myProfile.money.Cash - receivedCash, myProfile.money.Cash, perc);

                if (perc == 1)
                    newCash = myProfile.money.Cash;

                foreach (UILabel label in cashLabels)
                    label.text = ((int)newCash).ToString();
            }

        }
    }

    /// <summary>
    /// Each call adds 0.5 s, so calls made during an animation lengthen it; two calls give 1 s.
    /// </summary>
    public void StartUpdateMoney()
    {
        
        maxCoinLerpTime = maxCoinLerpTime + 0.5f;
        startCoinUpgradeAnimation = true;
    }

    public void HoldMoneyUpdate()
    {
        holdMoneyUpdate = true;
    }

    public void UpdateUserInfo()
    {

        MainlvlLabel.text = "Lv. " + myProfile.account.lv;
        // The EXP fill is the current EXP over the EXP needed for the current level; for example,
        // 30 of 120 gives a fill of 0.25.
        MainExpBarSprite.fillAmount = (float)myProfile.account.lvExp / (float)TableUtil.lvlTable(myProfile.account.lv).lvl_NeedEXP;

        if (!holdMoneyUpdate)
        {
            foreach (UILabel label in coinLabels)
                label.text = myProfile.money.Coin.ToString();

            foreach (UILabel label in cashLabels)
                label.text = myProfile.money.Cash.ToString();
        }


        SilverTrophyLabel.text = myProfile.money.SilverTrophy.ToString();
        GoldTrophyLabel.text = myProfile.money.GoldTrophy.ToString();

        MainCrystalLabel.text = myProfile.money.Crystal.ToString();
        StoreCrystalLabel.text = myProfile.money.Crystal.ToString();
    }



    void NicknameChanged()
    {
        MainUsernameLabel.text = myProfile.account.nickName;
    }

    /// <summary>
    /// Reloads both avatar textures and the border from the profile.
    /// </summary>
    void AvatarChanged()
    {
        NetData.Instant.GetMyMainPicture(MainPicture);
        NetData.Instant.GetMyMainPicture(BottomMainPicture);

        GeneralUtils.BorderSetting(true, UserBorder, myProfile.account.profileBorder);
    }

}
