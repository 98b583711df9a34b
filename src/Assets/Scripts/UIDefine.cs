/*
 * Holds game-wide settings as static members: constants for table ids, index bases, limits, and
 * sprite, button, sound and animation names, plus mutable static fields. Load fills the localized
 * strings from Localization keys and reads announcement, gacha sale and club gacha values from the
 * PAM config singleton. It also computes an FX scale from the screen ratio and loads a white
 * texture. Until Load runs, the localized strings and the culture stay null, so anything reading
 * them must run after it.
 */
using System;
using System.Globalization;
using UnityEngine;

public sealed class UIDefine
{
	/// <summary>
	/// Shared runtime texture; null until Load runs.
	/// </summary>
	public static Texture2D WhiteTexture;
	public const float AnnouncementTiming = 15.0f;

	public const long UserIDPrefix = 800000000;
	/// <summary>
	/// CueStatCount sizes the four per-stat level arrays and CueLvlUpMatCount sizes the five
	/// material id arrays. C# requires each initializer to have exactly that many elements, so
	/// changing a count means editing the matching arrays too.
	/// </summary>
	public const int CueStatCount = 4;
	public const int CueLvlUpMatCount = 3;

	public const float CueMaxStatMultiply = 0.0025f;
	public const int CueMaxLvl = 60;
	public const int CueGradeMaxLvlMult = 10;
	public const int CueNomalGradeMax = 6;
	public const int CueNormalMaxLvl = 60;
	/// <summary>
	/// Each level array repeats one cap across all stats; readonly fixes only the reference, so
	/// elements can still be overwritten.
	/// </summary>
	public static readonly int[] CueMaxStatLvl = new int[CueStatCount] { 60, 60, 60, 60 };
	public static readonly int[] Cue50StatLvl = new int[CueStatCount] { 50, 50, 50, 50 };
	public static readonly int[] Cue40StatLvl = new int[CueStatCount] { 40, 40, 40, 40 };
	public static readonly int[] Cue30StatLvl = new int[CueStatCount] { 30, 30, 30, 30 };

	/// <summary>
	/// Three consecutive ids per family, running from 2000 to 2014 across the five arrays without
	/// overlap.
	/// </summary>
	public static readonly int[] CueUpgradeMaterialIndex = new int[CueLvlUpMatCount] { 2000, 2001, 2002 };
	public static readonly int[] CuePowerMaterialIndex = new int[CueLvlUpMatCount] { 2003, 2004, 2005 };
	public static readonly int[] CueSpinMaterialIndex = new int[CueLvlUpMatCount] { 2006, 2007, 2008 };
	public static readonly int[] CueAimMaterialIndex = new int[CueLvlUpMatCount] { 2009, 2010, 2011 };
	public static readonly int[] CueTimeMaterialIndex = new int[CueLvlUpMatCount] { 2012, 2013, 2014 };

	/// <summary> 큐 분해시 획득 하는 카드의 비율 - 0.3 30% 큐 풀값의 30%를 카드로 획득</summary>
	public static float DisassembleReturnRate = 0.3f;
	/// <summary> 큐 분해 가격 </summary>
	public static int DisassembleCost = 0;

	/// <summary>[대,중,소,분,진] 소카드 카드 획득 비중</summary>
	public static int[] DisassembleSmallCard = new int[] { 2, 4, 0, 0, 0, 0, 0, 0 };
	/// <summary>[대,중,소,분,진] 중카드 카드 획득 비중</summary>
	public static int[] DisassembleMidCard = new int[] { 0, 0, 2, 4, 6, 8, 0, 0 };

	/// <summary> 대중소분진의 카드랭크 </summary>
	public static int[] GoldTableRateIndex = new int[] { 1, 7, 13, 19 };

	public const float RqPostCountTimeLimit = 60f;
	public const float MatchingTimeLimit = 10f;	

	/// <summary>
	/// The member cap here is a fixed constant, while ClubLeagueMaxMemberCount further down is a
	/// mutable field that Load leaves at its default 0.
	/// </summary>
	public const int MaxClubLeagueJoinMember = 10;
	public const int ClubEmblemCount = 9;
	public const float ClubLeagueUpdateLimit = 5f;
	public const float ClubLeagueReadyUpdateLimit = 60f;
	public static string DefaultClubName;
	public const int ClubDefaultEmblem = 1001;
	public const int ClubLeagueRoomIndex = 10000;

	public const int ShopTableClubGachaIndex = 110007;
	public const int ShopTableClubBattleGachaIndex = 110008;

	/// <summary>
	/// NGUI color markup: each prefix colors the label text after it until FinishColor's [-] closes
	/// it. These are static fields, not const, so they can be changed at runtime.
	/// </summary>
	public static string GoodGreen = "[72FF00FF]";
	public static string BadRed = "[FF0000FF]";
	public static string Purple = "[B734D0FF]";

	public static string DarkRed = "[BE0000FF]";

	public static string FinishColor = "[-]";

	public const int CharMaxGrade = 8;
	public const int CharMaxLvl = 80;

	public static CultureInfo CultureInfo;

	/// <summary> 캐릭터 FX크기를 조절하기 위한 변수 : 3 ~ 3 cv </summary>
	public const float CharFXSizeMultiplier = 0.275f;

	/// <summary> 화각에 따른 FX크기를 조절하기 위한 변수 Ver.1 : 4 ~ 4 cv </summary>
	public static float FXScreenRatioMultiplier = 0.0f;

	/// <summary> 큐 최대 그레이드 합승수의 위한 변수 Ver.1 : 5 ~ 5 cv </summary>
	public const int CueMaxGrade = 6;

	/// <summary> 아레나 큐 최대 그레이드 </summary>
	public const int CueArenaMaxGrade = 7;

	/// <summary> 4개의 능력치 </summary>
	public static string[] CueStatName;

	/// <summary> 최대 금액 이상 획득시에만 줄력하는 포스트가 여러별이기에,, 돈을 표시할때 나오는 전광판에 조건을 걸어줌 : 6 ~ 07 cv </summary>
	public const int EventAllInMoneyPopupShowCoinLimit = 50;

	/// <summary> 큐가 나오는것이 보여지는 시간 : 5-5 cv </summary>
	public const int CueEffectShowTime = 5;

	public const int RacePlayerCount = 4;
	public const int RaceWinnerCount = 2;

	/// <summary> 현재 큐 뽑기 세일 비율 </summary>
	public static int CurrentSingleGachaSaleRate = 0;
	/// <summary>
	/// Load overwrites both sale rates from the PAM config, while DefaultSaleRate stays a fixed 10.
	/// </summary>
	public static int CurrentMultiGachaSaleRate = 0;
	/// <summary> 기본 세일율 </summary>
	public const int DefaultSaleRate = 10;

	/// <summary>
	/// Load does not assign this, so it reads 0 until something sets it.
	/// </summary>
	public static int ClubLeagueMaxMemberCount;

	/// <summary>
	/// These defaults hold until Load copies AllMsgTime, AllLoopCount and AllLoopTime from the
	/// scroll notify config into them.
	/// </summary>
	public static float AnnouncementDisplayDelay = 0;
	public static float AnnouncementDisplayCount = 0;
	public static float AnnouncementDisplayLoopTime = 0.0f;

	/// <summary>
	/// Load fills both club gacha limits; before that they read 0.
	/// </summary>
	public static int ClubGachaWeeklyPointLimit = 0;

	public static int ClubGachaLastWeekRankLimit = 0;

	/// <summary>
	/// MaxLuckyGauge, MaxCharSkillCount, EqualCharExpRate and DiffCharExpRate are not touched by
	/// Load and keep their default of 0 until set.
	/// </summary>
	public static int MaxLuckyGauge = 0;

	public const int StageCount = 8;

	public static float EqualCharExpRate;
	public static float DiffCharExpRate;

	/// <summary> 캐릭터 특성 최대개수 </summary>
	public static int MaxCharSkillCount = 0;

	/// <summary> AM </summary>
	public static string AM;

	/// <summary> PM </summary>
	public static string PM;

	/// <summary>
	/// Each banner base is ten times its page base (1000/10000, 2000/20000, 3000/30000,
	/// 5000/50000). The larger bases grow from 100000 up to 50000000, and no two are equal.
	/// </summary>
	public const int EventPageBaseID = 1000;
	public const int EventPageBannerBaseID = 10000;

	public const int EventAllInBaseID = 100000;

	public const int EventPurchaseBaseID = 1000000;

	/// <summary>
	/// CrossPromotionExitID and CrossPromotionRoomID sit 1000000 and 2000000 above
	/// CrossPromotionBaseID.
	/// </summary>
	public const int CrossPromotionBaseID = 10000000;
	public const int CrossPromotionExitID = 11000000;
	public const int CrossPromotionRoomID = 12000000;

	public const int CrystalHelpInfoBaseID = 20000000;

	public const int ClubBattleEventBaseID = 30000000;

	public const int CharacterManualBaseID = 40000000;

	public const int RedirectEventPageBaseID = 2000;
	public const int RedirectEventPageBannerBaseID = 20000;

	public const int ShotClipBannerPageBaseID = 3000;
	public const int ShotClipBannerPageBannerBaseID = 30000;

	public const int EventPackageBaseID = 5000;
	public const int EventPackageBannerBaseID = 50000;

	public const int EventSystemBaseID = 50000000;

	/// <summary>
	/// These prefixes go before a level, a count or an XP amount; with LvlPrefix, level 12 would
	/// read "Lv. 12".
	/// </summary>
	public const string LvlPrefix = "Lv. ";
	public const string CountPrefix = "x";
	public const string PrizeMoneyWinAnimationXPString = "+XP ";

	/// <summary> 큐 아이템 바의 별모양 (3형태, 단체역 멀티) </summary>
	public static string StarString;
	/// <summary> 큐 아이템 바의 카운트 (3형태, 단체역 멀티) </summary>
	public static string CountString;
	/// <summary> 큐 아이템 바의 레벨 (3형태, 단체역 멀티) </summary>
	public static string LvlString;

	// Game Related
	public static string GameProgress;
	public static string GameWait;
	public static string GameWon;
	public static string GameCountdown;
	public static string TestLockString;
	public static string ProductionLockString;

	public static string CueGachaMessage;
	public static string CharacterGachaMessage;

	public static string TemporaryCueUpgradeBan;

	// Title 큐특성 ui
	public static string LibraryTitle;								// 라이브러리
	public static string MyEquipmentTitle;							// 나의 장비
	public static string ShopTitle;								// 특성상점
	public static string TrophyShop;								// 트로피상점

	// 쪽지
	public static string Cue;										// 큐
	public static string Character;								// 캐릭터
	public static string Ball;										// 공
	public static string Message;									// 쪽지
	public static string CuePiece;									// 큐기프트
	public static string Materials;								// 재료
	public static string UpgradeCard;								// 업그래이드 카드

	public static string Recommended;								// 추천 큐
	public static string Daily;									// 일일 큐
	public static string SingleMission;

	public static string ClubMenuTitle;								// 클럽 메뉴
	public static string ClubCreation;								// 클럽 생성
	public static string ClubJoin;									// 클럽 가입
	public static string ClubMain;									// 클럽 메인
	public static string ClubManagement;							// 클럽 관리
	public static string ClubShop;									// 클럽 상점
	public static string Mascot;

	public static string MyCharacter;								// 나의 캐릭터
	public static string CharLvUp;									// 캐릭터 레벨업
	public static string ArenaTitle;								// 아레나
	public static string ArenaShop;								// 아레나 상점

#region [Room Define]
	/// <summary>
	/// Bases step by 100 within each mode: 1100, 1200 and 1300 for 8-ball, and 2100, 2200 and 2300
	/// for 3-cushion. _3CushionRoomChampIndex 2120 lies between the room and race bases, and
	/// _GeoRoomEndIndex closes the 3100 block.
	/// </summary>
	public const int LeagueStartIndex = 100;
	public const int RoomStartIndex = 1000;
	public const int ChampionRewardInfo = 500;

	public const int _8BallRoomStartIndex = 1100;
	public const int _8BallTournamentStartIndex = 1200;
	public const int _8BallSingleStartIndex = 1300;

	public const int _3CushionRoomStartIndex = 2100;
	public const int _3CushionRoomChampIndex = 2120;
	public const int _3CushionRaceStartIndex = 2200;
	public const int _3CushionSingleStartIndex = 2300;

	public const int _GeoRoomStartIndex = 3100;
	public const int _GeoRoomEndIndex = 3200;

	/// <summary>
	/// These first and last markers start at 0, and Load does not assign them.
	/// </summary>
	public static int _8BallRoomFirst = 0;
	public static int _8BallRoomLast = 0;
	public static int _8BallTournamentFirst = 0;
	public static int _8BallTournamentLast = 0;

	public static int _3CushionRoomFirst = 0;
	public static int _3CushionRoomLast = 0;
	public static int _3CushionRaceFirst = 0;
	public static int _3CushionRaceLast = 0;
#endregion

	/// <summary>
	/// These share the 1100xx series with the club gacha indices above: 110005, 110007, 110008 and
	/// 110009.
	/// </summary>
	public const int ShopClubNameChangeIndex = 110005;
	public const int ShopClubEmblemChangeIndex = 110009;

	/// <summary>
	/// The on and off values mirror each other around 0.5 and sum to 1.0 (0.825 + 0.175).
	/// </summary>
	public const float SliderOnValue = 0.825f;
	public const float SliderOffValue = 0.175f;

	public const int NumberLimit = 100000;
	public const int RankCardLimit = 250;
	public const int TimesOfRankDataRequested = 6;

	// Button Names
	public const string MinigameStartButtonName = "MinigameButton";
	public const string PracticeStartButtonName = "PracticeButton";
	public const string FriendStartButtonName = "FriendButton";
	public const string FriendInviteButtonName = "FriendInviteButton";

	public const string ShopChatPackPurchaseButton =    "ChatPackPurchaseButton";
	public const string ShopChatPackPurchasePvPButton = "ChatPackPurchaseButtonPvP";
	public const string ShopCoinPurchaseButton =		"CoinPurchaseButton";
	public const string ShopCashPurchaseButton =        "CashPurchaseButton";
	public const string ShopCuePurchaseButton =         "CuePurchaseButton";
	public const string ShopSpinPurchaseButton =        "spinPurchaseButton";
	public const string InGameShopCuePurchaseButton =   "InGameCuePurchaseButton";

	public const string CueInfoButton = "CueInfoButton";
	/// <summary>
	/// CueInfoButton and cueInfoButton differ only in the case of the first letter, so as strings
	/// they are unequal under ordinal comparison.
	/// </summary>
	public const string cueInfoButton = "cueInfoButton";

	public const string ChatMoveButton = "ChatMoveTopButton";
	public const string ChatHideButton = "ChatHideButton";

	// Prices
	public const string PriceFormat = "{0:n0}";
	public const string PriceSymbol = "UI_won";
	/// <summary>
	/// With PriceFormat {0:n0}, string.Format shows no decimals and adds the current culture's
	/// group separators, so 99000 becomes "99,000" under en-US. These prices are floats, which
	/// format the same way.
	/// </summary>
	public const float DailyPurchasePackOrginalPrice = 99000;
	public const float AllInyPurchasePackOrginalPrice_1 = 11000;
	public const float AllInyPurchasePackOrginalPrice_2 = 22000;

    // Map Sprite
    public const string MapNormalSprite = "map_btn_n";
    public const string MapPressedSprite = "map_btn_a";

	// Currency Sprites
	public const string CashSprite = "rubi";                // Cash icon
	public const string MoneySprite = "gold";               // Coin icon
    public const string SilverTrophySprite = "silverTrophy"; // SilverTrophy icon
    public const string GoldTrophySprite = "goldTrophy";     // GoldTrophy icon
	public const string CrystalSprite = "crystal";          // Crystal Icon
	public const string GuildPointSprite = "clubpoint";
	public const string CueSprite = "cue";                  // Cue Icon
	public const string SpinSprite = "spin";                // Spin Icon
	public const string Post_CuePieceSprite = "cue_piece";  // 우편함의 큐타입의 뽑기 재료의 전용 이미지.. 

	public const string MultiCashSprite = "UI_shop_rubi";   // Cash icon for shop
	public const string MultiMoneySprite = "UI_shop_gold";  // Coin icon for shop

	public const string GachaCueSprite = "gachacoupon_cue";          // Cue gacha coupon icon
	public const string GachaCharacterSprite = "gachacoupon_char";   // Character gacha coupon icon
	public const string CharacterSprite = "Char_icon";   // Character icon


	public const string GreenBG = "rank_player_bar";

	/// <summary>
	/// Prefixes take a suffix: MedalSpritePrefix plus 3 would give rank_3.
	/// </summary>
	public const string MedalSpritePrefix = "rank_";
	public const string GradeSpritePrefix = "level_";
	public const string RoomLogoSpritePrefix = "room_mark_";
	public const string ClubEmblemPrefix = "clubmark_";
	public const string TrophySpritePrefix = "trophy_";

	public const string AutoRepairOnSprite = "btn_slide_circle_green";
	public const string AutoRepairOffSprite = "btn_slide_circle_red";

	public const string CommonBGButton = "btn_common_bg";

	/// <summary>
	/// The btn_common_ and button_ names are two separate sprite name sets. Both have grey, purple,
	/// orange and blue, and only btn_common_ has green, yellow and red.
	/// </summary>
	public const string GreyButton = "btn_common_gray";
	public const string GreenButton = "btn_common_green";
	public const string OrangeButton = "btn_common_orange";
	public const string YellowButton = "btn_common_yellow";
	public const string PurpleButton = "btn_common_purple";
	public const string BlueButton = "btn_common_blue";
	public const string NewGreyButton = "button_grey";
	public const string NewPurpleButton = "button_purple";
	public const string NewOrangeButton = "button_orange";
	public const string NewBlueButton = "button_blue";
	public const string RedButton = "btn_common_red";

	public const string PopupCommonResultBG = "popup_common_result_bg";

	// Sprites
	public const string SpinIconSprite = "spin_image";                                  // Spin big icon
	public const string PuzzleSprite = "puzzle";                                        // Puzzle icon
	public const string ChatPackSprite = "text_bubble";                                 // Chat pack icon

	// Rank
	public const string RankButtonOn = "Rank_button_on";
	public const string RankButtonOff = "Rank_button_off";

	public const string RankKakao = "icon_kakao";
	public const string RankFriend = "icon_friend";
	public const string RankArea = "icon_zone";

	public const string ShopCoinPrefix = "UI_shop_coin_";
	public const string ShopCashPrefix = "UI_shop_cash_";

	public const string ShopEnergyBarOn = "UI_shop_ equalizer_on";
	public const string ShopEnergyBarOff = "UI_shop_ equalizer_inactive";

	public const string ArrowUp = "arrow_rankup";
	public const string ArrowDown = "arrow_rankdown";
	public const string ArrowDownRed = "arrow_rankdown_red";

	/// <summary>
	/// The _Transcend entries equal the plain prefixes with 5 appended, so UpgradeGradeSpritePrefix
	/// + 5 and UpgradeGradeSpritePrefix_Transcend name the same sprite.
	/// </summary>
	public const string UpgradeGradeSpritePrefix = "upgrade_grade_";
	public const string CueGradeSpritePrefix = "cue_grade_";
	public const string CueGradeTextSpritePrefix = "cue_grade_text_";
	public const string ItemGradeSpritePrefix = "partupgrade_";
	public const string UpgradeGradeSpritePrefix_Transcend = "upgrade_grade_5";
	public const string CueGradeSpritePrefix_Transcend = "cue_grade_5";

    public const string CueGradeOff = "cue_grade_off";
    public const string CueGradeOn = "cue_grade_on";
    public const string CueGradeOn2 = "cue_grade_on2";      // 큐의 그레이드 : 강화횟수가 3회 실행 == 금색
    public const string CueGradeOn3 = "cue_grade_on3";      // 큐의 그레이드 : 강화횟수가 6회 실행 == 보라색

    public const string CoinPurchaseOn = "coinpurchase_button_active";
    public const string CoinPurchaseOff = "coinpurchase_button_bg";

	/// <summary>
	/// Mode sprites come in pairs, an icon and a _text variant per mode, while card mode has only
	/// the text form.
	/// </summary>
	public const string _3CushionSprite = "3cushion";
	public const string _4BallSprite = "4ball";
	public const string _8BallSprite = "8ball";

	public const string _3CushionTextSprite = "3cushion_text";
	public const string _4BallTextSprite = "4ball_text";
	public const string _8BallTextSprite = "8ball_text";
	public const string _3CushionCardModeTextSprite = "card_mode_text";

	public const string ScoreSprite = "score";              // In-game score icon
	public const string CallSprite = "table_select_hole";   // In-game call indicator icon

	/// <summary>
	/// Only 3-cushion and 4-ball have indicator sprites here; 8-ball has none.
	/// </summary>
	public const string _3CushionIndicatorSprite = "3cushion_indicator";
	public const string _4BallIndicatorSprite = "4ball_indicator";

	// Misc
	public const string BottomTabActive = "bottomtab_active";       // Bottom tab active icon
	public const string BottomTabInactive = "bottomtab_inactive";   // Bottom tab inactive icon

	/// <summary>
	/// CashShopSpritePrefix takes a suffix, and CashObtainPopupSprite is that prefix with 3 already
	/// appended.
	/// </summary>
	public const string CashShopSpritePrefix = "Cash_";
	public const string CashObtainPopupSprite = "Cash_3";
	public const string CrystalObtainPopupSprite = "Crystal_multi";
	public const string TranscendItemObtainPopupSprite = "stone_many";
	public const string ArenaTicketSprite = "arena_ticket";

	public const string CueCouponSprite = "cue_coupon";
	public const string CueFreeCouponOnce = "cue_free_coupon_once";
	public const string AimSpecialitySprite = "special_aim";
	public const string SpinSpecialitySprite = "special_spin";
	public const string PowerSpecialitySprite = "special_power";
	public const string TimeSpecialitySprite = "special_time";

	public const string ClubLeagueFailSpritePrefix = "battleresult_top";
	public const string ClubLeagueNextLeagueSpritePrefix = "nextbattle_Top";

	// Character Type Sprite
	public const string TypeSexySprite = "icon_sexy";
	public const string TypeCuteSprite = "icon_cute";
	public const string TypePureSprite = "icon_pure";

	public const int SendMoneyLimit = 25; // 일일 금액 보낸수량 제한
    public const string MessageOrderList = "MessageOrderList"; // 쪽지 메세지 오더 리스트
    public const string MessageIndex = "MessageOrderIndexs";
    public const string MessageHidden = "MessageOrderHidden";

    public const string ToggleOptionStates = "ToggleStates";
    public const string CueSensitivityState = "CueSensitivityState";
    public const string NotifcationUpdateID = "NotifcationUpdateID";
	public const string SliderOptionStates = "SliderStates";
    public const string BasicGameOption = "BasicGameOption";
    public const string CommunityOption = "CommunityOption";

    public const string TodayFirstLogin = "TodayFirstLogin";

    // Tab Sprites
	public static string[] TopTabInactive = { "toptab_left_inactive", "toptab_middle_inactive", "toptab_right_inactive" };
	/// <summary>
	/// Active and inactive arrays are index-aligned: entry i of one is the same tab position as
	/// entry i of the other, with the inactive name adding _inactive.
	/// </summary>
	public static string[] TopTabActive = { "toptab_left", "toptab_middle", "toptab_right" };

	public static string[] TopTwoTabInactive = { "toptab_left_inactive", "toptab_right_inactive" };
	public static string[] TopTwoTabActive = { "toptab_left", "toptab_right" };

	/// <summary>
	/// The four-tab sets reuse the middle sprite for both inner tabs. The vertical sets list the
	/// same names with left and right swapped, starting from the right piece.
	/// </summary>
	public static string[] FourTabInactive = { "toptab_left_inactive", "toptab_middle_inactive", "toptab_middle_inactive","toptab_right_inactive" };
	public static string[] FourTabActive = { "toptab_left", "toptab_middle", "toptab_middle", "toptab_right" };

	public static string[] FourTabInactiveVertical = { "toptab_right_inactive", "toptab_middle_inactive", "toptab_middle_inactive", "toptab_left_inactive" };
	public static string[] FourTabActiveVertical = { "toptab_right", "toptab_middle", "toptab_middle", "toptab_left" };

	// 사운드
	public static string SFX_WinTournament = "WINTOUR";
	/// <summary>
	/// Sound and animation names are static fields, not const, so unlike the const names above they
	/// can be reassigned while running.
	/// </summary>
	public static string SFX_LoseTournament = "LOSETOUR";
	public static string SFX_WinMatch = "WIN";
	public static string SFX_LoseMatch = "LOSE";
	public static string SFX_MatchStart = "POOL_MATCH_START";

	public static string SFX_MatchFound = "POOL_MATCH_FOUND";
	public static string SFX_BuyCoin = "POOL_GET_COIN";
	public static string SFX_BuyCoinLucky = "POOL_GET_COIN_LUCKY";
	public static string SFX_EarnCoin = "HILO_CASHOUT";
	public static string SFX_EarnCue = "POOL_CUE_REWARD";
	public static string SFX_RewardItem = "POOL_REWARD_ITEM_CELL";
	public static string SFX_CueLvlUp = "POOL_CUE_GAUGE_LEVELUP";
	public static string SFX_CueLvlUpEnd = "POOL_CUE_LEVELUP_END";
	public static string SFX_CuePartLvlUp = "POOL_ABILITY_UPGRADE";
	public static string SFX_CuePartLvlUpEnd = "POOL_ABILITY_UPGRADE_END";
	public static string SFX_UserLvlUp = "POOL_USER_LEVELUP";
	public static string SFX_ITEM_DROP = "ITEM_DROP";

	// 애니메이션
	public static string Ani_EnterMatch = "EnterMatchAnimation";
	public static string Ani_FoundMatch = "FoundMatchAnimation";
	public static string Ani_ExitMatch = "ExitMatchAnimation";
	public static string Ani_AllInMidMatch = "AllInMatchPointAnimation";
	public static string Ani_RotateSphere = "SphereRotationAnimation";

	/// <summary>
	/// Must run once Localization and the PAM config can answer, since nearly every assignment
	/// reads one of them. Calling it again reassigns every field it sets, builds a new culture and
	/// loads the texture again.
	/// </summary>
	public static void Load()
	{
		// Builds a fresh array of CueStatCount names in the order of the inline comments; each
		// Load call replaces the reference rather than editing the old array.
		CueStatName = new string[]
		{
			Localization.Get("11500200"),//power		// 파워
			Localization.Get("11500201"),//Spin		// 스핀
			Localization.Get("11500202"),//Aim		// 에임
			Localization.Get("11500203"),//Time		// 시간
		};

		TestLockString = Localization.Get("22000241");
		ProductionLockString = Localization.Get("11500008");

		// The scroll notify config is fetched once per field. The loop time is then scaled by 30,
		// so an AllLoopTime of 2 is stored as 60.
		AnnouncementDisplayDelay = ScriptSingleton<LordeTec.PAM>.Instant.GetScrollNotifyConfig().AllMsgTime;
        AnnouncementDisplayCount = ScriptSingleton<LordeTec.PAM>.Instant.GetScrollNotifyConfig().AllLoopCount;
        // 밀리세컨드 30f == 1초
        AnnouncementDisplayLoopTime = ScriptSingleton<LordeTec.PAM>.Instant.GetScrollNotifyConfig().AllLoopTime * 30f;

		// Both sale rates are stored as ints and replace the 0 defaults.
		CurrentSingleGachaSaleRate        = ScriptSingleton<LordeTec.PAM>.Instant.GetShopGachaOneSalePercent();
        CurrentMultiGachaSaleRate         = ScriptSingleton<LordeTec.PAM>.Instant.GetShopGachaSalePercent();

        ClubGachaWeeklyPointLimit         = ScriptSingleton<LordeTec.PAM>.Instant.GetClubGachcWeeklyPoint();
        ClubGachaLastWeekRankLimit        = ScriptSingleton<LordeTec.PAM>.Instant.GetClubCubGachaRound();

		StarString = Localization.Get("22000038");
		CountString = Localization.Get("22000039");
		LvlString = Localization.Get("22000040");

		GameProgress = Localization.Get("10800000");
		GameWait = Localization.Get("10800001");
		GameWon = Localization.Get("10800005");
		GameCountdown = Localization.Get("10800002");

		CueGachaMessage = Localization.Get("22000239");
		CharacterGachaMessage = Localization.Get("22010058");

		// DefaultClubName is declared among the club constants but gets its value only here.
		DefaultClubName = Localization.Get("22000441");

		LibraryTitle     = Localization.Get("10100039");
		MyEquipmentTitle = Localization.Get("10100040");
		ShopTitle        = Localization.Get("10100041");
		TrophyShop       = Localization.Get("10100042");

		Mascot		= Localization.Get("22010047");
		Cue			= Localization.Get("10100043");
		Character	= Localization.Get("22010032");
		Ball		= Localization.Get("10100044");
		Message		= Localization.Get("10100045");
		CuePiece	= Localization.Get("10100046");
		Materials	= Localization.Get("10100047");
		UpgradeCard	= Localization.Get("10100048");

		Recommended = Localization.Get("10100049");
		Daily		= Localization.Get("10100050");
		SingleMission       = Localization.Get("10100051");

		ClubMenuTitle   = Localization.Get("22000435");
		ClubCreation    = Localization.Get("22000440");
		ClubJoin        = Localization.Get("22000436");
		ClubMain        = Localization.Get("22000437");
		ClubManagement  = Localization.Get("22000438");
		ClubShop        = Localization.Get("22000439");

		MyCharacter		= Localization.Get("22010048");
		CharLvUp		= Localization.Get("22010049");

		ArenaTitle      = Localization.Get("22030224");
		ArenaShop       = Localization.Get("22030500");

		TemporaryCueUpgradeBan = Localization.Get("22000245");

		AM = Localization.Get("22000409");
		PM = Localization.Get("22000410");

		// new CultureInfo throws if the localized text is not a culture name the platform knows,
		// which stops Load before the FX ratio and the white texture are set.
		CultureInfo = new CultureInfo(Localization.Get("22000662"));

		// Scales FX by how the current screen ratio compares with 16:9. A current value of 1.5
		// against a target of 2.0 gives 0.75, while a current value of 2.4 would give 1.2 and is
		// clamped to 1, so the multiplier never exceeds 1.
		float targetRatio = ScreenDevice.GetRatioValue(ScreenDevice.RatioTypes.r16x9);
		float currentRatio = ScreenDevice.GetRatioValue(ScreenDevice.RatioType);
		FXScreenRatioMultiplier = currentRatio / targetRatio;

		if (FXScreenRatioMultiplier > 1.0f)
			FXScreenRatioMultiplier = 1;

		// The as cast yields null instead of throwing when the loaded object is not a Texture2D.
		WhiteTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset("GUI/UI_Global/white_screen.png") as Texture2D;
	}
}
