/// <summary>
/// Holds one shared instance of each UI screen and popup model in public static fields, so any code
/// can reach them without passing references around. Load runs UIDefine.Load, marks the class
/// loaded, sets the friend-request flag, replaces the KAppFriends object on the NetData singleton
/// and then constructs every model once. Until Load has run, every model field is null, so callers
/// need Load to have run (isLoaded reports the flag) before touching them. Later calls to Load
/// return at once and keep the existing instances and their state.
/// </summary>
public static class UIModelManager
{
	/// <summary>
	/// Every field here is public and writable, so other code can swap an instance after Load; Load
	/// itself assigns each of them exactly once.
	/// </summary>
	public static MainLobbyModel MainLobbyModel;
	public static GatherParticleModel GatherParticle;
	public static RankingMenuModel RankingMenu;
	public static EarnMoneyPopupModel EarnMoneyPopup;
	public static Matching1v1Model Matching1v1;
	public static LastWeekRankPopupModel LastWeekRankPopup;
	public static OtherLeagueInformationPopupModel OtherLeagueInformationPopup;
	public static SeasonEndPopupModel SeasonEndPopup;
	public static SeasonNewPopupModel SeasonNewPopup;
	public static DailyRewardModel DailyReward;
	public static LevelupPopupModel LevelUpPopup;
	public static FriendReversePopupModel FriendReversePopup;
	public static ShareInfoModel ShareInfo;
	public static CueDetailPopupModel CueDetailPopup;
	public static CuePartUpgradePopupModel CuePartUpgradePopupModel;
	public static ObtainItemsFullPopupModel ObtainItemsFullPopup;
	public static ObtainCashFullPopupModel ObtainCashFullPopup;
	public static CrystalPurchasePopupModel CrystalPurchasePopup;
	public static DailyPackPurchaseModel DailyPackPurchaseModel;
	public static CashPurchaseModel CashPurchaseModel;
	public static GoldPurchaseModel GoldPurchaseModel;
	public static EventPageFullPopupModel EventPageFullPopup;
	public static EventPurchaseFullPopupModel EventPurchaseFullPopup;
	public static EventAllInPopupModel EventAllInPopup;
	public static ContentsUnlockedPopupModel ContentsUnlockedPopup;
	public static CrossPromotionModel CrossPromotionModel;
	public static SendToSingleMissionPopupModel SendToSingleMissionPopup;
	public static ShareLinkPopupModel ShareLinkPopup;
	public static ExitPopupModel ExitPopupModel;
	public static SendPostMenuModel SendPostMenu;
	public static ReceivePostMenuModel ReceivePostMenu;
	public static ChatPackOrderModel ChatPackOrder;
	public static MoneyShopModel MoneyShop;
	public static CushionStageMenuModel CushionStageMenu;
	public static FriendMenuModel FriendMenu;
	public static ClubMenuModel ClubMenu;
	public static NoClubMenuModel NoClub;
	public static MyClubMenuModel MyClub;
	public static ManagementMenuModel ManagementMenu;
	public static CreationMenuModel CreationMenu;
	public static ClubBattleMenuModel ClubBattle;
	public static ClubBattleInfoModel ClubBattleInfo;
	public static CharacterModel CharModel;
	public static MyShotClipMenuModel ShotClipModel;
	public static ChampionRankPopupModel ChampionModel;
	public static LibraryCueModel LibraryCueMenu;
	public static LibraryCharacterModel LibraryCharacterModel;
	public static UpgradeMenuModel UpgradeMenu;
	public static BoastMenuModel BoastMenu;
	public static EventPageModel EventPagePopupModel;
	public static AttendanceModel AttendanceDataModel;
	public static CardModeModel CardModeDataModel;
    public static GameOptionModel GameOption;

	/// <summary>
	/// Load sets this to true on its first run only; nothing in this class sets it back to false.
	/// </summary>
	public static bool FirstKakaoFriendDataRequest;
    /// <summary>
    /// Private guard that makes Load run its body only once; it is set to true and never cleared.
    /// </summary>
    private static bool Loaded;
	public static void Load()
	{
		// On a repeat call nothing below runs, so the models keep their state and KAppFriends is
		// not replaced again.
		if(Loaded)
		{
			return;
		}

        // UIDefine.Load runs before Loaded is set, so if it throws, Loaded stays false and the
        // next Load call starts over from here.
        UIDefine.Load();
        Loaded = true;

        FirstKakaoFriendDataRequest = true;
		// A fresh KAppFriends object is stored on the NetData singleton, reached through its
		// Instant member, and this happens on the first Load only.
		MonoSingleton<LordeTec.NetData>.Instant.KAppFriends = new LordeTec.KakaoAppFriends();


        // Models are built in this order, so a constructor that reads another field of this class
        // sees null for any model assigned after it; for example, the MainLobbyModel constructor
        // would see Matching1v1 as null. Loaded is already true here, so a constructor that calls
        // Load just returns instead of recursing.
        MainLobbyModel = new MainLobbyModel();
        Matching1v1 = new Matching1v1Model();
		GatherParticle = new GatherParticleModel();
        EarnMoneyPopup = new EarnMoneyPopupModel();
		LastWeekRankPopup = new LastWeekRankPopupModel();
		OtherLeagueInformationPopup = new OtherLeagueInformationPopupModel();
		LevelUpPopup = new LevelupPopupModel();
		FriendReversePopup = new FriendReversePopupModel();
		CueDetailPopup = new CueDetailPopupModel();
		CuePartUpgradePopupModel = new CuePartUpgradePopupModel();
		ObtainItemsFullPopup = new ObtainItemsFullPopupModel();
		ObtainCashFullPopup = new ObtainCashFullPopupModel();
		CrystalPurchasePopup = new CrystalPurchasePopupModel();
		DailyPackPurchaseModel = new DailyPackPurchaseModel();
		CashPurchaseModel = new CashPurchaseModel();
		GoldPurchaseModel = new GoldPurchaseModel();
		EventPageFullPopup = new EventPageFullPopupModel();
		EventPurchaseFullPopup = new EventPurchaseFullPopupModel();
		EventAllInPopup = new EventAllInPopupModel();
		ContentsUnlockedPopup = new ContentsUnlockedPopupModel();
		CrossPromotionModel = new CrossPromotionModel();
		SendToSingleMissionPopup = new SendToSingleMissionPopupModel();
		ShareLinkPopup = new ShareLinkPopupModel();
		ExitPopupModel = new ExitPopupModel();
		SeasonEndPopup = new SeasonEndPopupModel();
		SeasonNewPopup = new SeasonNewPopupModel();
		DailyReward = new DailyRewardModel();
		RankingMenu = new RankingMenuModel();
		FriendMenu = new FriendMenuModel();
		SendPostMenu = new SendPostMenuModel();
		ReceivePostMenu = new ReceivePostMenuModel();
		ChatPackOrder = new ChatPackOrderModel();
		MoneyShop = new MoneyShopModel();
		CushionStageMenu = new CushionStageMenuModel();
		ClubMenu = new ClubMenuModel();
		NoClub = new NoClubMenuModel();
		MyClub = new MyClubMenuModel();
		ManagementMenu = new ManagementMenuModel();
		CreationMenu = new CreationMenuModel();
		ClubBattle = new ClubBattleMenuModel();
		ClubBattleInfo = new ClubBattleInfoModel();
		CharModel = new CharacterModel();
        ShotClipModel = new MyShotClipMenuModel();
        ChampionModel = new ChampionRankPopupModel();
        LibraryCueMenu = new LibraryCueModel();
        LibraryCharacterModel = new LibraryCharacterModel();
        UpgradeMenu = new UpgradeMenuModel();
        BoastMenu = new BoastMenuModel();
		ShareInfo = new ShareInfoModel();
		EventPagePopupModel = new EventPageModel();
		AttendanceDataModel = new AttendanceModel();
        CardModeDataModel = new CardModeModel();
		GameOption = new GameOptionModel();
	}

	/// <summary>
	/// Returns the Loaded flag, which Load sets before constructing the models, so true here does
	/// not by itself mean every field is already assigned.
	/// </summary>
	public static bool isLoaded()
	{
		if(Loaded)
			return true;
		return false;
	}
}
