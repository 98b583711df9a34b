/*
 * Builds and tears down the lobby's user interface layer. One MonoBehaviour holds
 * inspector-assigned view presenters for popups, menus and animations, and pairs each presenter
 * with a plain controller object built from it. Awake publishes the component through the static
 * Instant property so other scripts can reach it before Start runs. Start then creates the
 * controllers, builds three more popups from prefabs in code, and initializes the global chat
 * manager before creating the main lobby controller last. OnDestroy calls Unsubscribe on each of
 * the controllers it lists that exists, and finally resets the chat manager.
 */
using UnityEngine;

/// <summary>
/// Only one instance is expected in a scene: Awake overwrites the shared static reference with
/// whichever instance woke last, so a second copy would take over Instant.
/// </summary>
public class UIControllerManager : MonoBehaviour {

    /// <summary>
    /// Start builds no controller from the presenters in this group; they are only held here for
    /// other scripts to read through Instant. The two controllers named after the first two
    /// presenters are created without any presenter.
    /// </summary>
    [Header("ViewPresenters")]
    public GatherParticleVP GatherParticleVP;
    public Matching1v1VP Matching1V1VP;
    public MyMatchCardVP MyMatchCardVP;
    public OpponentMatchCardVP OpponentMatchCardVP;
    public MatchingAnimationVP MatchingAnimationVP;
    public SphereVP SphereVP;
    public TrophyAnimationVP TrophyAnimationVP;

    [Header("GlobalUpdateInfo")]
    public PostCountManagerVP PostCountManagerVP;
    /// <summary>
    /// Private, so other scripts cannot reach the post-count controller through Instant; it is
    /// built first in Start from the presenter above.
    /// </summary>
    PostCountManagerController PostCountManager;

	[Header("Popups")]
	public EarnMoneyPopupVP EarnMoneyPopupVP;
	EarnMoneyPopupController EarnMoneyPopupController;

	public LastWeekRankPopupVP LastWeekRankPopupVP;
	LastWeekRankPopupController LastWeekRankPopupController;

	public LeagueInformationPopupVP LeagueInformationPopupVP;
	LeagueInformationPopupController LeagueInformationPopupController;

	public OtherLeagueInformationPopupVP OtherLeagueInformationPopupVP;
	OtherLeagueInformationPopupController OtherLeagueInformationPopupController;

    public ProfilePopupVP ProfilePopupVP;
    public ProfilePopupController ProfilePopupController;

	public CueInfoPopupVP CueInfoPopupVP;
	CueInfoPopupController CueInfoPopupController;

	public FriendAreaSelectPopupVP FriendAreaSelectPopupVP;
	FriendAreaSelectPopupController FriendAreaSelectPopupController;

	public ReceivePostPopupVP ReceivePostPopupVP;
	ReceivePostPopupController ReceivePostPopupController;

	public SeasonEndPopupVP SeasonEndPopupVP;
	SeasonEndPopupController SeasonEndPopupController;

	public SeasonNewPopupVP SeasonNewPopupVP;
	SeasonNewPopupController SeasonNewPopupController;

	public DailyRewardPopupVP DailyRewardPopupVP;
	DailyRewardPopupController DailyRewardPopupController;

	public LevelUpPopupVP LevelUpPopupVP;	
	LevelUpPopupController LevelUpPopupController;

	public FriendReversePopupVP FriendReversePopupVP;
	FriendReversePopupController FriendReversePopupController;

	public CueDetailPopupVP CueDetailPopupVP;
	CueDetailPopupController CueDetailPopupController;

	public CuePartUpgradePopupVP CuePartUpgradePopupVP;
	CuePartUpgradePopupController CuePartUpgradePopupController;

	public CueObtainFullPopupVP CueObtainFullPopupVP;
	CueObtainFullPopupController CueObtainFullPopupController;

	public CueUpgradeFullPopupVP CueUpgradeFullPopupVP;
	CueUpgradeFullPopupController CueUpgradeFullPopupController;

	public CrystalPurchasePopupVP CrystalPurchasePopupVP;
	CrystalPurchasePopupController CrystalPurchasePopupController;

	public CueDisassemblePopupVP CueDisassemblePopupVP;
	CueDisassemblePopupController CueDisassemblePopupController;

	public CueNotEnoughPopupVP CueNotEnoughPopupVP;
	CueNotEnoughPopupController CueNotEnoughPopupController;

	public ObtainItemsFullPopupVP ObtainItemsFullPopupVP;
	ObtainItemsFullPopupController ObtainItemsFullPopupController;

	public ObtainCashFullPopupVP ObtainCashFullPopupVP;
	ObtainCashFullPopupController ObtainCashFullPopupController;

	public CueGradePopupVP CueGradePopupVP;
	CueGradePopupController CueGradePopupController;

	public CueUpgradeCardInfoPopupVP CueUpgradeCardInfoPopupVP;
	CueUpgradeCardInfoPopupController CueUpgradeCardInfoPopupController;

	public NicknameRegisterPopupVP NicknameRegisterPopupVP;
	NicknameRegisterPopupController NicknameRegisterPopupController;

	public EventPageFullPopupVP EventPageFullPopupVP;
	EventPageFullPopupController EventPageFullPopupController;
	public EventPurchaseFullPopupVP EventPurchaseFullPopupVP;
	EventPurchaseFullPopupController EventPurchaseFullPopupController;

	public EventAllInPopupVP EventAllInPopupVP;
	EventAllInPopupController EventAllInPopupController;

	public EventAllInMoneyPopupVP EventAllInMoneyPopupVP;
	EventAllInMoneyPopupController EventAllInMoneyPopupController;

	public TermsPopupVP TermsPopupVP;
	TermsPopupController TermsPopupController;

	public CouponRegisterPopupVP CouponRegisterPopupVP;
	CouponRegisterPopupController CouponRegisterPopupController;

	public ContentsUnlockedPopupVP ContentsUnlockedPopupVP;
	ContentsUnlockedPopupController ContentsUnlockedPopupController;

	public SendToSingleMissionPopupVP SendToSingleMissionPopupVP;
	SendToSingleMissionPopupController SendToSingleMissionPopupController;

	public ShareLinkPopupVP ShareLinkPopupVP;
	ShareLinkPopupController ShareLinkPopupController;

	public FriendRegisterPopupVP FriendRegisterPopupVP;	
	FriendRegisterPopupController FriendRegisterPopupController;

	public MessageOrderPopupVP MessageOrderPopupVP;
	MessageOrderPopupController MessageOrderPopupController;

	public ClubLeagueInfoPopupVP ClubLeagueInfoPopupVP;
	ClubLeagueInfoPopupController ClubLeagueInfoPopupController;

	public ClubNameChangePopupVP ClubNameChangePopupVP;
	ClubNameChangePopupController ClubNameChangePopupController;

	public ClubEmblemRegisterPopupVP ClubEmblemRegisterPopupVP;
	ClubEmblemRegisterPopupController ClubEmblemRegisterPopupController;

	public CharacterObtainFullPopupVP CharacterObtainFullPopupVP;
	CharacterObtainFullPopupController CharacterObtainFullPopupController;

    // 게임종료 팝업
    public ExitPopupVP ExitPopupVP;
    ExitPopupController ExitPopupController;

	/// <summary>
	/// Start and OnDestroy refer to these exact identifiers, so renaming a field means changing
	/// both methods. Renaming a public serialized presenter in Unity also drops its inspector
	/// assignment unless the reference is migrated.
	/// </summary>
	public MyShotClipMenuVP ShotClipMenePopupVP;
	MyShotClipMenuController ShotClipMenePopupController;

	public MyShotClipSavePopupVP ShotClipSavePopupVP;
	MyShotClipSavePopupController ShotClipSavePopupController;

	public ChampionRankPopupVP ChampionRankPopupVP;
	public ChampionRankPopupController ChampionRankPopupController;

	public ArenaInfoPopupVP ArenaInfoPopupVP;
	ArenaInfoPopupController ArenaInfoPopupController;

	public ArenaTicketPopupVP ArenaTicketPopupVP;
	ArenaTicketPopupController ArenaTicketPopupController;

	public ArenaRankingPopupAniVP ArenaRankingPopupVP;
	ArenaRankingPopupAniController ArenaRankingPopupController;

	public ArenaShopInfoPopupVP ArenaShopInfoPopupVp;
	ArenaShopInfoPopupController ArenaShopInfoPopupController;

	public ClubObserverRoomPopupVP ClubObserverRoomVP;
	ClubObserverRoomPopupController ClubObserverRoomController;

	public ClubTournamentRewardPopupVP ClubTournamentRewardVP;
	ClubTournamentRewardPopupController ClubTournamentRewardController;

	public ClubSeasonCampInfoVP ClubSeasonCampInfoPopupVP;
	public ClubSeasonCampInfoController ClubSeasonCampInfoPopupController;

	public ShopEventPopupVP ShopEventPopupVP;
	public ShopEventPopupController ShopEventPopupController;

	public EventPageVP EventPageVP;
	public EventPageController EventPageController;

	public AccumulateAttendVP AccumulateAttendVP;
	public AccumulateAttendController AccumulateAttendController;

	public EventObtainPopupVP EventObtainVP;
	public EventObtainPopupController EventObtainController;

	public CueOptionItemPopupVP CueOptionItemVP;
	public CueOptionItemPopupController CueOptionItemController;

	public PrepareCardmodePopupVP PrepareCardmodeVP;
	public PrepareCardmodePopupController PrepareCardmodeController;

	public CardModeInfoPopupVP CardModeInfoVP;
	public CardModeInfoPopupController CardModeInfoController;

    public GameOptionVP GameOptionVP;
    public GameOptionController GameOptionController;

	public CharacterEquipPopupVP CharacterEquipVP;
	public CharacterEquipPopupController CharacterEquipController;

	public MyCharacterSalesPopupVP CharacterSalesVP;
	public MyCharacterSalesPopupController CharacterSalesController;

	public PurchaseGroupVP PurchaseGroupVP;
	public PurchaseGroupController PurchaseGroupController;

	[Header("Menus")]
	public MainLobbyVP MainLobbyVP;
	MainLobbyController MainLobbyMenu;

	public RoomSelectionMenuVP RoomSelectionMenuVP;
	public RoomSelectionMenuController RoomSelectionMenu;

	public ClubBattleLobbyMenuVP ClubBattleLobbyMenuVP;
	ClubBattleLobbyMenuController ClubBattleLobbyMenuController;

	public RankingMenuAniVP RankingMenuAniVP;
	RankingMenuAniController RankingMenu;

	public SendPostMenuAniVP SendPostMenuAniVP;
	SendPostMenuAniController SendPostMenu;

	public ReceivePostMenuAniVP ReceivePostMenuAniVP;
	ReceivePostMenuAniController ReceivePostMenu;
	
	public LibraryMenuVP LibraryMenuVP;
	public LibraryMenuController LibraryMenu;

	public ShopMenuVP ShopMenuVP;
	public ShopMenuController ShopMenu;

    public MyProfileVP MyProfileVP;
    public MyProfileController MyProfileController;

    public MyCharacterVP MyCharacterVP;
    public MyCharacterController MyCharacterController;

    public MyEquipmentMenuVP MyEquipmentMenuVP;
	public MyEquipmentMenuController MyEquipmentMenuComponent;

	public PvPShopMenuVP PvPShopMenuVP;
	public PvPShopMenuController PvPShopMenuComponent;

	public SingleMissionMenuVP SingleMissionMenuVP;
	SingleMissionMenuController SingleMissionMenuComponent;

	public FriendMenuVP FriendMenuVP;
	FriendMenuController FriendMenu;

	public ClubMenuVP ClubMenuVP;
	ClubMenuController ClubMenu;
	
	public ArenaBattleMenuVP ArenaMenuVP;
	public ArenaBattleMenuController ArenaMenu;

	public ArenaShopMenuVP ArenaShopMenuVP;
	public ArenaShopMenuController ArenaShop;

	public ClubBattleChoiceMenuVP ClubBattleChoiceMenuVP;
	ClubBattleChoiceMenuController ClubBattleChoiceMenuController;

	public ClubTournamentMenuVP ClubTournamentMenuVP;
	public ClubTournamentMenuController ClubTournamentMenuController;

	public ClubRepresentMenuVP ClubRepresentMenuVP;
	public ClubRepresentMenuController ClubRepresentMenuController;
	
	public ClubPrematchRankingVP ClubPrematchRankingVP;
	public ClubPrematchRankingController ClubPrematchRankingController;


	public TranscendMenuVP TranscendVP;
	public TranscendMenuController TranscendController;

	public ClubSeasonCampionVP ClubSeasonCampMenuVP;
	public ClubSeasonCampionController ClubSeasonCampMenuController;

    /// <summary>
    /// Backing store for Instant: null until the first Awake, then the most recently awakened
    /// instance; OnDestroy leaves it as it is.
    /// </summary>
    private static UIControllerManager _Instant =  null;

	[Header("Other Controller")]
	public GatherParticleController GatherParticleController;
	public Matching1v1Controller Matching1v1Controller;

    /// <summary>
    /// Read-only access for other scripts. It returns null if read before any Awake, because Unity
    /// does not order Awake calls between objects unless a script execution order is set.
    /// </summary>
    public static UIControllerManager Instant { get { return _Instant; } }

    /// <summary>
    /// Awake runs before any Start in the scene, so publishing the instance here lets other
    /// objects' Start methods find it; the controllers themselves do not exist yet at this point.
    /// </summary>
    void Awake()
    {
        _Instant = this;

		if (BackButtonManager.Instant == null)
		{
        }
    }

	
    /// <summary>
    /// These three are created in code from prefabs rather than assigned in the inspector. Their
    /// setters are private and only Start fills them, so all three are null before Start and are
    /// checked for null in OnDestroy.
    /// </summary>
    public BoastMenuAniController BoastAniController { get; private set; }
    public LoginBonusAniController LoginAniController { get; private set; }
    public GachaDirectionController GachaDirectionController { get; private set; }

    /// <summary>
    /// Constructs the controllers. The order that matters in this method: presenter-based
    /// controllers first, then the three prefab popups, then chat initialization, then
    /// MainLobbyController last. If any constructor or lookup throws, every later field stays null,
    /// and the null checks in OnDestroy then skip those fields.
    /// </summary>
    void Start () {
        // Each constructor receives its inspector-assigned presenter as is; this class does not
        // check the presenters for null before passing them on.
        PostCountManager = new PostCountManagerController(PostCountManagerVP);
        
        // Constructed without a presenter, replacing whatever the public field held before Start.
        GatherParticleController = new GatherParticleController();
        Matching1v1Controller = new Matching1v1Controller();
		EarnMoneyPopupController = new EarnMoneyPopupController (EarnMoneyPopupVP);
		LastWeekRankPopupController = new LastWeekRankPopupController (LastWeekRankPopupVP);
		LeagueInformationPopupController = new LeagueInformationPopupController (LeagueInformationPopupVP);
		OtherLeagueInformationPopupController = new OtherLeagueInformationPopupController (OtherLeagueInformationPopupVP);
        ProfilePopupController = new ProfilePopupController (ProfilePopupVP);
		CueInfoPopupController = new CueInfoPopupController (CueInfoPopupVP);
		FriendAreaSelectPopupController = new FriendAreaSelectPopupController (FriendAreaSelectPopupVP);
		ReceivePostPopupController = new ReceivePostPopupController (ReceivePostPopupVP);
		SeasonEndPopupController = new SeasonEndPopupController (SeasonEndPopupVP);
		SeasonNewPopupController = new SeasonNewPopupController (SeasonNewPopupVP);
		DailyRewardPopupController = new DailyRewardPopupController (DailyRewardPopupVP);
		LevelUpPopupController = new LevelUpPopupController (LevelUpPopupVP);
		FriendReversePopupController = new FriendReversePopupController (FriendReversePopupVP);
		CueDetailPopupController = new CueDetailPopupController (CueDetailPopupVP);
		CueObtainFullPopupController = new CueObtainFullPopupController (CueObtainFullPopupVP);
		CueUpgradeFullPopupController = new CueUpgradeFullPopupController (CueUpgradeFullPopupVP);
		CrystalPurchasePopupController = new CrystalPurchasePopupController (CrystalPurchasePopupVP);
		CueDisassemblePopupController = new CueDisassemblePopupController (CueDisassemblePopupVP);
		CueNotEnoughPopupController = new CueNotEnoughPopupController (CueNotEnoughPopupVP);
		ObtainItemsFullPopupController = new ObtainItemsFullPopupController (ObtainItemsFullPopupVP);
		ObtainCashFullPopupController = new ObtainCashFullPopupController (ObtainCashFullPopupVP);
		CueGradePopupController = new CueGradePopupController (CueGradePopupVP);
		CueUpgradeCardInfoPopupController = new CueUpgradeCardInfoPopupController (CueUpgradeCardInfoPopupVP);
		NicknameRegisterPopupController = new NicknameRegisterPopupController (NicknameRegisterPopupVP);
		EventPageFullPopupController = new EventPageFullPopupController (EventPageFullPopupVP);
		EventPurchaseFullPopupController = new EventPurchaseFullPopupController (EventPurchaseFullPopupVP);
		EventAllInMoneyPopupController = new EventAllInMoneyPopupController (EventAllInMoneyPopupVP);
		EventAllInPopupController = new EventAllInPopupController (EventAllInPopupVP);
		TermsPopupController = new TermsPopupController (TermsPopupVP);
		CouponRegisterPopupController = new CouponRegisterPopupController (CouponRegisterPopupVP);
		ContentsUnlockedPopupController = new ContentsUnlockedPopupController (ContentsUnlockedPopupVP);
		SendToSingleMissionPopupController = new SendToSingleMissionPopupController (SendToSingleMissionPopupVP);
		ShareLinkPopupController = new ShareLinkPopupController (ShareLinkPopupVP);
		FriendRegisterPopupController = new FriendRegisterPopupController (FriendRegisterPopupVP);
		MessageOrderPopupController = new MessageOrderPopupController (MessageOrderPopupVP);
		ClubLeagueInfoPopupController = new ClubLeagueInfoPopupController (ClubLeagueInfoPopupVP);
		ClubNameChangePopupController = new ClubNameChangePopupController (ClubNameChangePopupVP);
		ClubEmblemRegisterPopupController = new ClubEmblemRegisterPopupController (ClubEmblemRegisterPopupVP);
		CharacterObtainFullPopupController = new CharacterObtainFullPopupController (CharacterObtainFullPopupVP);
        
        ExitPopupController = new ExitPopupController(ExitPopupVP);

		ShotClipMenePopupController = new MyShotClipMenuController (ShotClipMenePopupVP);
		ShotClipSavePopupController = new MyShotClipSavePopupController (ShotClipSavePopupVP);

		ChampionRankPopupController = new ChampionRankPopupController (ChampionRankPopupVP);
		ArenaMenu = new ArenaBattleMenuController (ArenaMenuVP);
		ArenaInfoPopupController = new ArenaInfoPopupController (ArenaInfoPopupVP);
		ArenaTicketPopupController = new ArenaTicketPopupController (ArenaTicketPopupVP);
		ArenaRankingPopupController = new ArenaRankingPopupAniController (ArenaRankingPopupVP);
		ArenaShop = new ArenaShopMenuController (ArenaShopMenuVP);
		ArenaShopInfoPopupController = new ArenaShopInfoPopupController (ArenaShopInfoPopupVp);
		ClubBattleChoiceMenuController = new ClubBattleChoiceMenuController (ClubBattleChoiceMenuVP);
		ClubTournamentMenuController = new ClubTournamentMenuController (ClubTournamentMenuVP);
		ClubRepresentMenuController = new ClubRepresentMenuController (ClubRepresentMenuVP);
		ClubPrematchRankingController = new ClubPrematchRankingController (ClubPrematchRankingVP);
        ClubObserverRoomController = new ClubObserverRoomPopupController (ClubObserverRoomVP);
        ClubTournamentRewardController = new ClubTournamentRewardPopupController(ClubTournamentRewardVP);
		TranscendController = new TranscendMenuController (TranscendVP);

		ClubSeasonCampMenuController = new ClubSeasonCampionController (ClubSeasonCampMenuVP);
		ClubSeasonCampInfoPopupController = new ClubSeasonCampInfoController (ClubSeasonCampInfoPopupVP);

		RoomSelectionMenu = new RoomSelectionMenuController (RoomSelectionMenuVP);
		ClubBattleLobbyMenuController = new ClubBattleLobbyMenuController (ClubBattleLobbyMenuVP);
		RankingMenu = new RankingMenuAniController ( RankingMenuAniVP);
		SendPostMenu = new SendPostMenuAniController (SendPostMenuAniVP);
		ReceivePostMenu = new ReceivePostMenuAniController ( ReceivePostMenuAniVP);
		LibraryMenu = new LibraryMenuController( LibraryMenuVP);
		ShopMenu = new ShopMenuController (ShopMenuVP);

        MyProfileController = new MyProfileController (MyProfileVP);
        MyCharacterController = new MyCharacterController (MyCharacterVP);

        MyEquipmentMenuComponent = new MyEquipmentMenuController(MyEquipmentMenuVP);
		// Created among the menu controllers even though its field is declared with the popups;
		// its place here only affects the order of construction.
		CuePartUpgradePopupController = new CuePartUpgradePopupController (CuePartUpgradePopupVP);
		PvPShopMenuComponent = new PvPShopMenuController (PvPShopMenuVP);
		SingleMissionMenuComponent = new SingleMissionMenuController (SingleMissionMenuVP);
		FriendMenu = new FriendMenuController (FriendMenuVP);
		ClubMenu = new ClubMenuController (ClubMenuVP);

		ShopEventPopupController = new ShopEventPopupController (ShopEventPopupVP);
		EventPageController = new EventPageController (EventPageVP);
		AccumulateAttendController = new AccumulateAttendController (AccumulateAttendVP);
		EventObtainController = new EventObtainPopupController (EventObtainVP);
		CueOptionItemController = new CueOptionItemPopupController (CueOptionItemVP);
		PrepareCardmodeController = new PrepareCardmodePopupController (PrepareCardmodeVP);
		CardModeInfoController = new CardModeInfoPopupController (CardModeInfoVP);

        GameOptionController = new GameOptionController(GameOptionVP);
		CharacterEquipController = new CharacterEquipPopupController (CharacterEquipVP);
		CharacterSalesController = new MyCharacterSalesPopupController (CharacterSalesVP);
		PurchaseGroupController = new PurchaseGroupController (PurchaseGroupVP);

        // Start runs once per component and only this block sets the property, so this branch is
        // taken whenever Start runs.
        if (BoastAniController == null)
        {  
            // The new popup is parented next to the send-post menu presenter, so it sits in the
            // same part of the UI hierarchy as that inspector-assigned menu.
            Transform parent = SendPostMenuAniVP.transform.parent;
            // AssetObject.CreateGameObject gets a prefab path, the parent and, as its third
            // argument, a uniform vector of 0.9 on each axis (Vector3.one * 0.9f gives 0.9, 0.9,
            // 0.9).
            GameObject sendPostMenu = AssetObject.CreateGameObject ("GUI/UI_Lobby/GeneralKakaoFriendListPopup.prefab", parent, Vector3.one * 0.9f);
            // Deactivated at once; the component lookups below still work on an inactive object,
            // because GetComponent does not depend on active state.
            sendPostMenu.SetActive (false);
            SendPostMenuAniVP sendPostMenuAniVP = sendPostMenu.GetComponent<SendPostMenuAniVP>();
            // Both presenters are taken from the same root object of the prefab. If either
            // component is missing, GetComponent returns null and that null goes into the
            // constructor.
            BoastMenuVP boastMenuVP = sendPostMenu.GetComponent<BoastMenuVP>();
            BoastAniController = new BoastMenuAniController (sendPostMenuAniVP, boastMenuVP);
        }

        // Same pattern as the boast popup, and it is also placed under the send-post menu's
        // parent.
        if (LoginAniController == null)
        {
            Transform parent = SendPostMenuAniVP.transform.parent;
            GameObject loginMenu = AssetObject.CreateGameObject ("GUI/UI_Lobby/LoginBonusPopup.prefab", parent, Vector3.one * 0.9f);
            loginMenu.SetActive (false);
            // The root carries a ShopMenuAniVP, which is passed to the login bonus controller as
            // its animation presenter.
            ShopMenuAniVP loginBonusMenuAniVP = loginMenu.GetComponent<ShopMenuAniVP>();
            // The true argument includes inactive children. Without it these searches would find
            // nothing, because the root was just deactivated and its children are therefore
            // inactive in the hierarchy.
            var monthly = loginMenu.GetComponentsInChildren<LoginBonusMenuVP>(true);
            var detail = loginMenu.GetComponentsInChildren<LoginBonusDetailVP>(true);
            // Only the first match of each type is used. An empty result makes the [0] index throw
            // IndexOutOfRangeException, which stops Start and leaves every later field unset,
            // including the chat initialization and MainLobbyMenu.
            LoginAniController = new LoginBonusAniController (loginBonusMenuAniVP, monthly[0], detail[0]);
        }

        {
            // This block has no null check, and it is wrapped in braces because declaring parent
            // at method scope would clash with the parent locals in the two blocks above and fail
            // to compile. It is placed under the shop menu's parent rather than the send-post
            // menu's.
            Transform parent = ShopMenuVP.transform.parent;
            GameObject openBox = AssetObject.CreateGameObject("GUI/UI_Lobby/GachaDirectionBox.prefab", parent, Vector3.one * 0.9f);
            openBox.SetActive(false);
            // GetComponent<PopupVP> reads the root object, while GetComponentsInChildren with true
            // reaches the inactive GachaDirectionVP; as with the login popup, [0] throws if the
            // prefab holds none.
            GachaDirectionController = new GachaDirectionController(openBox.GetComponent<PopupVP>(), openBox.GetComponentsInChildren<GachaDirectionVP>(true)[0]);
        }

        // The chat manager is initialized here and reset at the end of OnDestroy, so its setup
        // follows this component's lifetime. It runs after the other controllers and the prefab
        // popups and before MainLobbyController is created.
        ScriptSingleton<GlobalChattingManager>.Instant.Initialize();

        // Created last, after every other controller and the chat manager; the field is private,
        // so only this class holds it.
        MainLobbyMenu = new MainLobbyController (MainLobbyVP);
    }

	/// <summary>
	/// Unity calls this when the object is destroyed, for example when the scene unloads. Each
	/// guarded block calls Unsubscribe on a controller built in Start. The null checks let teardown
	/// continue when Start never ran or stopped partway, since fields not yet assigned are still
	/// null.
	/// </summary>
	void OnDestroy()
	{
		if (PostCountManager != null) {
			PostCountManager.Unsubscribe ();
		}

		if (GatherParticleController != null) {
			GatherParticleController.Unsubscribe ();
		}

		if (EarnMoneyPopupController != null) {
			EarnMoneyPopupController.Unsubscribe ();
		}

		if (LastWeekRankPopupController != null) {
			LastWeekRankPopupController.Unsubscribe ();
		}

		if (LeagueInformationPopupController != null) {
			LeagueInformationPopupController.Unsubscribe ();
		}

		if (OtherLeagueInformationPopupController != null) {
			OtherLeagueInformationPopupController.Unsubscribe ();
		}

        if (ProfilePopupController != null) {
            ProfilePopupController.Unsubscribe ();
        }

		if (CueInfoPopupController != null) {
			CueInfoPopupController.Unsubscribe ();
		}

		if (FriendAreaSelectPopupController != null) {
			FriendAreaSelectPopupController.Unsubscribe ();
		}

		if (ReceivePostPopupController != null) {
			ReceivePostPopupController.Unsubscribe ();
		}

		if (SeasonNewPopupController != null) {
			SeasonNewPopupController.Unsubscribe ();
		}

		if (SeasonEndPopupController != null) {
			SeasonEndPopupController.Unsubscribe ();
		}

		if (DailyRewardPopupController != null) {
			DailyRewardPopupController.Unsubscribe ();
		}

		if (LevelUpPopupController != null) {
			LevelUpPopupController.Unsubscribe ();
		}

		if (FriendReversePopupController != null) {
			FriendReversePopupController.Unsubscribe ();
		}

		if (CueDetailPopupController != null) {
			CueDetailPopupController.Unsubscribe ();
		}

		if (CuePartUpgradePopupController != null) {
			CuePartUpgradePopupController.Unsubscribe ();
		}

		if (CueObtainFullPopupController != null) {
			CueObtainFullPopupController.Unsubscribe ();
		}

		if (CueUpgradeFullPopupController != null) {
			CueUpgradeFullPopupController.Unsubscribe ();
		}

		if (CrystalPurchasePopupController != null) {
			CrystalPurchasePopupController.Unsubscribe ();
		}

		if (CueDisassemblePopupController != null) {
			CueDisassemblePopupController.Unsubscribe ();
		}

		if (CueNotEnoughPopupController != null) {
			CueNotEnoughPopupController.Unsubscribe ();
		}

		if (ObtainItemsFullPopupController != null) {
			ObtainItemsFullPopupController.Unsubscribe ();
		}

		if (ObtainCashFullPopupController != null) {
			ObtainCashFullPopupController.Unsubscribe ();
		}

		if (CueGradePopupController != null) {
			CueGradePopupController.Unsubscribe ();
		}

		if (CueUpgradeCardInfoPopupController != null) {
			CueUpgradeCardInfoPopupController.Unsubscribe ();
		}

		if (NicknameRegisterPopupController != null) {
			NicknameRegisterPopupController.Unsubscribe ();
		}

		if (EventPageFullPopupController != null) {
			EventPageFullPopupController.Unsubscribe ();
		}

		if (EventPurchaseFullPopupController != null) {
			EventPurchaseFullPopupController.Unsubscribe ();
		}

		if (EventAllInPopupController != null) {
			EventAllInPopupController.Unsubscribe ();
		}

		if (EventAllInMoneyPopupController != null) {
			EventAllInMoneyPopupController.Unsubscribe ();
		}

		if (TermsPopupController != null) {
			TermsPopupController.Unsubscribe ();
		}

		if (CouponRegisterPopupController != null) {
			CouponRegisterPopupController.Unsubscribe ();
		}

		if (ContentsUnlockedPopupController != null) {
			ContentsUnlockedPopupController.Unsubscribe ();
		}

		if (SendToSingleMissionPopupController != null) {
			SendToSingleMissionPopupController.Unsubscribe ();
		}

		if (ShareLinkPopupController != null) {
			ShareLinkPopupController.Unsubscribe ();
		}

		if (FriendRegisterPopupController != null) {
			FriendRegisterPopupController.Unsubscribe ();
		}

		if (MessageOrderPopupController != null) {
			MessageOrderPopupController.Unsubscribe ();
		}

		if (ClubLeagueInfoPopupController != null) {
			ClubLeagueInfoPopupController.Unsubscribe ();
		}

		if (ClubNameChangePopupController != null) {
			ClubNameChangePopupController.Unsubscribe ();
		}

		if (ClubEmblemRegisterPopupController != null) {
			ClubEmblemRegisterPopupController.Unsubscribe ();
		}

		if (CharacterObtainFullPopupController != null) {
			CharacterObtainFullPopupController.Unsubscribe ();
		}

        if (ExitPopupController != null)
        {
            ExitPopupController.Unsubscribe();
        }

		if (ShotClipMenePopupController != null) {
			ShotClipMenePopupController.Unsubscribe ();
		}

		if (ShotClipSavePopupController != null) {
			ShotClipSavePopupController.Unsubscribe ();
		}

		if (ChampionRankPopupController != null) {
			ChampionRankPopupController.Unsubscribe ();
		}

		// The main lobby controller, built last in Start, is released here between the popups and
		// the menus; the order of calls in this method does not mirror the order of construction.
		if (MainLobbyMenu != null) {
			MainLobbyMenu.Unsubscribe ();
		}

		if (RoomSelectionMenu != null) {
			RoomSelectionMenu.Unsubscribe ();
		}

		if (ClubBattleLobbyMenuController != null) {
			ClubBattleLobbyMenuController.Unsubscribe ();
		}

		if (RankingMenu != null) {
			RankingMenu.Unsubscribe ();
		}

		if (SendPostMenu != null) {
			SendPostMenu.Unsubscribe ();
		}

		if (ReceivePostMenu != null) {
			ReceivePostMenu.Unsubscribe ();
		}

		if (LibraryMenu != null) {
			LibraryMenu.Unsubscribe ();
		}

		if (ShopMenu != null) {
			ShopMenu.Unsubscribe ();
		}

        if (MyProfileController != null) {
            MyProfileController.Unsubscribe ();
        }

        if (MyCharacterController != null) {
            MyCharacterController.Unsubscribe ();
        }

        if (MyEquipmentMenuComponent != null) {
            MyEquipmentMenuComponent.Unsubscribe ();
        }

		if (PvPShopMenuComponent != null) {
			PvPShopMenuComponent.Unsubscribe ();
		}

		if (SingleMissionMenuComponent != null) {
			SingleMissionMenuComponent.Unsubscribe ();
		}

		if (FriendMenu != null) {
			FriendMenu.Unsubscribe ();
		}

		if (ClubMenu != null) {
			ClubMenu.Unsubscribe ();
		}

		if (ArenaMenu != null) {
			ArenaMenu.Unsubscribe ();
		}

		if (ArenaRankingPopupController != null) {
			ArenaRankingPopupController.Unsubscribe ();
		}

		if (ArenaShop != null) {
			ArenaShop.Unsubscribe ();
		}

		if (ArenaShopInfoPopupController != null) {
			ArenaShopInfoPopupController.Unsubscribe ();
		}

		if (ClubBattleChoiceMenuController != null) {
			ClubBattleChoiceMenuController.Unsubscribe ();
		}

		if (ClubTournamentMenuController != null) {
			ClubTournamentMenuController.Unsubscribe ();
		}

		if (ClubRepresentMenuController != null) {
			ClubRepresentMenuController.Unsubscribe ();
		}

		if( ClubPrematchRankingController != null ) {
			ClubPrematchRankingController.Unsubscribe();
		}

		if( ClubTournamentRewardController != null )
		{
			ClubTournamentRewardController.Unsubscribe();
		}

		if (ClubSeasonCampMenuController != null) {
			ClubSeasonCampMenuController.Unsubscribe ();
		}

		if (ClubSeasonCampInfoPopupController != null) {
			ClubSeasonCampInfoPopupController.Unsubscribe ();
		}

		if (TranscendController != null) {
			TranscendController.Unsubscribe ();
		}

        // The three prefab-based controllers are unsubscribed here. Their GameObjects are children
        // of existing UI objects, so they are destroyed along with that hierarchy.
        if (BoastAniController != null) {
            BoastAniController.Unsubscribe ();
        }

        if (LoginAniController != null) {
            LoginAniController.Unsubscribe ();
        }

        if (GachaDirectionController != null) {
            GachaDirectionController.Unsubscribe();
        }

        if (ShopEventPopupController != null) {
            ShopEventPopupController.Unsubscribe ();
        }

        if (EventPageController != null) {
            EventPageController.Unsubscribe ();
        }

        if (AccumulateAttendController != null) {
            AccumulateAttendController.Unsubscribe ();
        }

        if (EventObtainController != null) {
            EventObtainController.Unsubscribe ();
        }

		if (CueOptionItemController != null) {
			CueOptionItemController.Unsubscribe ();
		}

		if (PrepareCardmodeController != null) {
			PrepareCardmodeController.Unsubscribe ();
		}

		if (CardModeInfoController != null) {
			CardModeInfoController.Unsubscribe ();
		}

        if (GameOptionController != null) {
            GameOptionController.Unsubscribe();
        }

		if (CharacterEquipController != null) {
			CharacterEquipController.Unsubscribe ();
		}

		if (CharacterSalesController != null) {
			CharacterSalesController.Unsubscribe ();
		}

		if (PurchaseGroupController != null) {
			PurchaseGroupController.Unsubscribe ();
		}

        // Runs last and without a guard, pairing with the Initialize call in Start. It is called
        // even when Start stopped before reaching Initialize.
        ScriptSingleton<GlobalChattingManager>.Instant.Reset();
    }
}
