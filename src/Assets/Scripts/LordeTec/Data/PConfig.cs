/*
 * Holds one set of numeric limits, feature switches, shop percentages, URL strings and reward
 * lists, along with the defaults they start from. The constructor sets the defaults, including a
 * nine-slot content table, four cue option entries and a nested ScrollNotifyConfig. Copy then
 * overwrites this instance's values from another PConfig. For the content arrays, the cue entries
 * and the notify object, Copy writes into the objects this instance already holds instead of
 * replacing them, so an instance must come from the constructor before Copy is called on it. The
 * fields from C3_MaxSpin_X to cueAimKissShow use the CodeStage.AntiCheat obscured types, which
 * accept plain float, int and bool values through implicit conversion.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

namespace LordeTec
{
    public class PConfig
	{
		/// <summary>
		/// Defaults to 0.1, while the C3_MinSpin_X/Y fields start at 0.02, so each max begins above
		/// its matching min.
		/// </summary>
		public ObscuredFloat C3_MaxSpin_X;

		public ObscuredFloat C3_MaxSpin_Y;

		public ObscuredFloat C3_MaxSpin_X_AddExtra;

		public ObscuredFloat C3_MaxSpin_Y_AddExtra;

		/// <summary>
		/// Starts at 13 against B8_BS_MinSpeed's 9; both the max and the min have a separate Delta
		/// field, each defaulting to 0.3.
		/// </summary>
		public ObscuredFloat B8_BS_MaxSpeed;

		public ObscuredFloat B8_BS_MaxSpeed_Delta;

		/// <summary>
		/// B8_QB and C3_QB share the same defaults: a max of 12, a min of 7 and a max AddExtra of
		/// 2.
		/// </summary>
		public ObscuredFloat B8_QB_MaxSpeed;

		public ObscuredFloat B8_QB_MaxSpeed_AddExtra;

		public ObscuredFloat C3_QB_MaxSpeed;

		public ObscuredFloat C3_QB_MaxSpeed_AddExtra;

		public ObscuredFloat AIM_Rate;

		public ObscuredInt AIM_C3_Min;

		public ObscuredInt AIM_C3_Max;

		public ObscuredInt AIM_C3_Max_AddExtra;

		public ObscuredFloat AIM_C3_Circle_MaxDist;

		public ObscuredFloat C3_MinSpin_X;

		public ObscuredFloat C3_MinSpin_Y;

		public ObscuredFloat B8_BS_MinSpeed;

		public ObscuredFloat B8_BS_MinSpeed_Delta;

		public ObscuredFloat B8_QB_MinSpeed;

		public ObscuredFloat C3_QB_MinSpeed;

		/// <summary>
		/// Both masse angle defaults are negative, -45 for the min and -5 for the max, so the min
		/// is the more negative value.
		/// </summary>
		public ObscuredFloat MASSE_Min_Angle;

		public ObscuredFloat MASSE_Max_Angle;

		public ObscuredFloat TURN_Min_Time;

		public ObscuredFloat TURN_Max_Time;

		public ObscuredFloat MASSE_Spin_Weight;

		/// <summary>
		/// Of the seven obscured flags from here to GameType_MyTurn_Quit, only
		/// Club_Tournament_Score1 and GameType_MyTurn_Quit start true.
		/// </summary>
		public ObscuredBool B4_RandomRoll;

		public ObscuredBool Race_RandomRoll;

		public ObscuredBool BALL_Die_Valid_Check;

		public ObscuredBool BALL_CCP_Check;

		public ObscuredBool Club_Tournament_Score1;

		public ObscuredBool Club_Tournament_MasseUse;

		public ObscuredBool GameType_MyTurn_Quit;

		public ObscuredFloat cueControlAccel;

		public ObscuredFloat fineControlAccel;

		public ObscuredFloat netCueMoveSyncTime;

		public ObscuredBool cueAimKissShow;

		/// <summary>
		/// Three parallel arrays that share an index. The constructor sizes each to 9 and sets
		/// every slot to Service, unlock level 1 and stage clear 0. Copy loops over this instance's
		/// length, so the source arrays need at least that many entries, and any extra entries are
		/// ignored.
		/// </summary>
		public ConfigContentsStatus[] CONTENTS_Status;

		public int[] COTENTS_UnlockLv;

		public int[] COTENTS_UnlockStageClear;

		public bool enableAccountRestore;

		public bool enableAdWare;

		public bool enableLinkFriend;

		public bool enableMonthlyGoodsAndroid;

		public bool enableMonthlyGoodsiOS;

		/// <summary>
		/// Created by the constructor and refreshed in place by Copy, so it must be non-null on
		/// both instances.
		/// </summary>
		public ScrollNotifyConfig scorllNotifyConfig;

		public int reviewRefreshDay;

		public int allInLimitTime;

		public int gameRoomUnlockCount;

		public int friendGameRoomUnlockCount;

		/// <summary>
		/// Four of these sale percentages start at 10; shopGachaOneSalePercent is not set by the
		/// constructor, so it stays 0.
		/// </summary>
		public int shopGachaSalePercent;

		public int shopGachaNewSalePercent;

		public int shopGachaOneSalePercent;

		public int shopCharacterGachaSalePercent;

		public int shopCharacterGachaNewSalePercent;

		public bool shopLegendCueSaleMark;

		/// <summary>
		/// Holds four entries by default. Copy updates each entry's fields rather than replacing
		/// the objects.
		/// </summary>
		public CueOptionSet[] cueOp;

		public float uiSpinInputAlpha;

		/// <summary>
		/// This URL string and the image URL strings below start as string.Empty rather than null.
		/// </summary>
		public string helpCrystalURL;

		public string shopGachaImage1URL;

		public string shopGachaImage2URL;

		public string clubGachaImage1URL;

		public string clubGachaImage2URL;

		public string clubBuffImageURL;

		public string charGachaImage1URL;

		public string charGachaImage2URL;

		public int msgSendTurnCount;

		public float msgSendWaitTime;

		public bool raceShotBackEnable;

		public int raceShotBackCount;

		public int raceShotBackDiaCount;

		public int cueDisassembleEventPercent;

		public int clubGachaWeeklyPoint;

		public int clubCubGachaRound;

		public int clubBattleJoinTime;

		public bool clubEmblemChangeEnable;

		public int clubBattleEventImageCount;

		public string clubBattleEventImageURL;

		public int clubBattleEventToggleTime;

		public int clubBattleListMaxCount;

		public int clubBattleListReqCount;

		/// <summary>
		/// Both SkillGameMode fields default to RaceMode.
		/// </summary>
		public SkillGameMode legendAddScoreRaceOnly;

		public SkillGameMode foulGuardGameMode;

		public string charLvUpHelpImage;

		public string charMyCardLvUpHelpImage;

		public int shotRecordCount;

		public bool movieFacebookService;

		/// <summary>
		/// The four reward lists start empty. Copy gives this instance new lists holding the same
		/// ArenaShopGachaData objects as the source: adding or removing entries stays separate, but
		/// a change to an entry shows in both configs.
		/// </summary>
		public List<ArenaShopGachaData> arena1GachaData;

		public List<ArenaShopGachaData> arena2GachaData;

		public List<ArenaShopGachaData> arena3GachaData;

		public List<ArenaShopGachaData> mythGachaData;

		public bool arenaShopEnable;

		public bool activeGameReplay;

		public bool activePrematchReplay;

		public int prematch_max_dia;

		public bool nickname_change_once_free;

		public bool transcend_character;

		public bool save_shotclip;

		public bool showAdMobEnable;

		/// <summary>
		/// The three ad percentages default to 0, 100 and 0 (unity, google, applovin), summing to
		/// 100. Only google_ads_per is set by the constructor.
		/// </summary>
		public int unity_ads_per;

		public int google_ads_per;

		public int applovin_ads_per;

		public string ct_reward_info_url;

		public bool CT_DirectButton;

		public bool CT_SeasonCampInfo;

		public string CT_SeasonCampInfo_URL;

		public bool CT_SeasonCampButton;

		/// <summary>
		/// Not set by the constructor, so it stays null until Copy assigns it. Copy shares the
		/// source array rather than copying it.
		/// </summary>
		public int[] ShopEventPageParam;

		public bool enable_cardmode;

        public int cardmode_socre_limit;

        public int cardmode_entry_multiple;

		public bool enable_mythbox;

		public bool enable_specialshop_legend_event;

		public bool enable_newmode_alarm;

		/// <summary>
		/// Starts as an empty list. Copy assigns the source list itself, so both configs then share
		/// one list.
		/// </summary>
		public List<int> show_mission_card;

		/// <summary>
		/// Holds twelve fixed hashtag strings by default. Copy replaces the list with a new one
		/// holding the source's strings.
		/// </summary>
		public List<string> youtubeHashTag;

		public bool enable_char_transcend_2;

		public string dailypack_image_url;

		public bool enable_avatar;

		public bool enable_last_border;

		public bool enable_mythplus_grade;

		public bool enable_flurry;

		public bool enable_firebase_event;

		public bool enable_arena_rematch;

		/// <summary>
		/// enable_table_info starts false, and the three table URLs start as empty strings.
		/// </summary>
		public bool enable_table_info;
		public string table_special_url;
		public string table_cue_url;
		public string table_char_url;

		public PConfig()
		{
			// Each min/max pair starts with the min below the max, for example B8_BS speed 9 to
			// 13, C3_QB speed 7 to 12, AIM_C3 1 to 20 and TURN time 30 to 60.
			this.C3_MaxSpin_X = 0.1f;
			this.C3_MaxSpin_Y = 0.1f;
			this.C3_MaxSpin_X_AddExtra = 0.01f;
			this.C3_MaxSpin_Y_AddExtra = 0.02f;
			this.B8_BS_MaxSpeed = 13f;
			this.B8_BS_MaxSpeed_Delta = 0.3f;
			this.B8_QB_MaxSpeed = 12f;
			this.B8_QB_MaxSpeed_AddExtra = 2f;
			this.C3_QB_MaxSpeed = 12f;
			this.C3_QB_MaxSpeed_AddExtra = 2f;
			this.AIM_Rate = 2f;
			this.AIM_C3_Min = 1;
			this.AIM_C3_Max = 20;
			this.AIM_C3_Max_AddExtra = 6;
			this.AIM_C3_Circle_MaxDist = 0.04f;
			this.C3_MinSpin_X = 0.02f;
			this.C3_MinSpin_Y = 0.02f;
			this.B8_BS_MinSpeed = 9f;
			this.B8_BS_MinSpeed_Delta = 0.3f;
			this.B8_QB_MinSpeed = 7f;
			this.C3_QB_MinSpeed = 7f;
			this.MASSE_Min_Angle = -45f;
			this.MASSE_Max_Angle = -5f;
			this.TURN_Min_Time = 30f;
			this.TURN_Max_Time = 60f;
			this.MASSE_Spin_Weight = 2f;
			this.B4_RandomRoll = false;
			this.Race_RandomRoll = false;
			this.BALL_Die_Valid_Check = false;
			this.BALL_CCP_Check = false;
			this.Club_Tournament_Score1 = true;
			this.Club_Tournament_MasseUse = false;
			this.GameType_MyTurn_Quit = true;
			this.cueControlAccel = 1f;
			this.fineControlAccel = 0.2f;
			this.netCueMoveSyncTime = 0.3f;
			this.cueAimKissShow = false;
			// All three content arrays get the same length of 9. The loop below and the loop in
			// Copy index the other two arrays by CONTENTS_Status.Length, so the lengths must stay
			// equal.
			this.CONTENTS_Status = new ConfigContentsStatus[9];
			this.COTENTS_UnlockLv = new int[9];
			this.COTENTS_UnlockStageClear = new int[9];
			// Fields not assigned here keep the C# defaults of false, 0 or null. Examples are
			// enableLinkFriend, enableMonthlyGoodsiOS and the lowercase enable_ flags.
			this.enableAccountRestore = true;
			this.enableAdWare = true;
			this.enableMonthlyGoodsAndroid = true;
			this.scorllNotifyConfig = new ScrollNotifyConfig();
			this.reviewRefreshDay = 1;
			this.allInLimitTime = 60;
			this.gameRoomUnlockCount = 3;
			this.friendGameRoomUnlockCount = 2;
			this.shopGachaSalePercent = 10;
			this.shopGachaNewSalePercent = 10;
			this.shopCharacterGachaSalePercent = 10;
			this.shopCharacterGachaNewSalePercent = 10;
			this.shopLegendCueSaleMark = true;
			// Only allocates four null slots; they are filled after the content loop at the end of
			// the constructor.
			this.cueOp = new CueOptionSet[4];
			this.uiSpinInputAlpha = 1f;
			this.helpCrystalURL = string.Empty;
			this.shopGachaImage1URL = string.Empty;
			this.shopGachaImage2URL = string.Empty;
			this.clubGachaImage1URL = string.Empty;
			this.clubGachaImage2URL = string.Empty;
			this.clubBuffImageURL = string.Empty;
			this.charGachaImage1URL = string.Empty;
			this.charGachaImage2URL = string.Empty;
			this.msgSendTurnCount = 3;
			this.msgSendWaitTime = 5f;
			this.raceShotBackEnable = true;
			this.raceShotBackCount = 3;
			this.raceShotBackDiaCount = 30;
			this.clubGachaWeeklyPoint = 50;
			this.clubCubGachaRound = 8;
			this.clubBattleJoinTime = 10;
			this.clubBattleEventImageURL = string.Empty;
			this.clubBattleEventToggleTime = 5;
			this.clubBattleListMaxCount = 100;
			this.clubBattleListReqCount = 20;
			this.legendAddScoreRaceOnly = SkillGameMode.RaceMode;
			this.foulGuardGameMode = SkillGameMode.RaceMode;
			this.charLvUpHelpImage = string.Empty;
			this.charMyCardLvUpHelpImage = string.Empty;
			this.shotRecordCount = 10;
			this.arena1GachaData = new List<ArenaShopGachaData>();
			this.arena2GachaData = new List<ArenaShopGachaData>();
			this.arena3GachaData = new List<ArenaShopGachaData>();
			this.mythGachaData = new List<ArenaShopGachaData>();
			this.activeGameReplay = true;
			this.prematch_max_dia = 256;
			this.showAdMobEnable = true;
			this.google_ads_per = 100;
			this.ct_reward_info_url = string.Empty;
			this.CT_SeasonCampInfo_URL = string.Empty;
			this.cardmode_socre_limit = 2;
			this.cardmode_entry_multiple = 2;
			this.show_mission_card = new List<int>();
			// Builds the default hashtag list locally and then stores it in youtubeHashTag.
			List<string> strs = new List<string>();
			strs.Add("#당구");
			strs.Add("#사구");
			strs.Add("#삼구");
			strs.Add("#4구");
			strs.Add("#3구");
			strs.Add("#포켓볼");
			strs.Add("#8볼");
			strs.Add("#9볼");
			strs.Add("#당구게임");
			strs.Add("#모바일게임");
			strs.Add("#카카오게임");
			strs.Add("#당구의 신");
			this.youtubeHashTag = strs;
			this.dailypack_image_url = string.Empty;
			this.table_special_url = string.Empty;
			this.table_cue_url = string.Empty;
			this.table_char_url = string.Empty;

			// Fills every content slot with the same defaults: Service, unlock level 1 and stage
			// clear 0.
			for (int i = 0; i < this.CONTENTS_Status.Length; i++)
			{
				this.CONTENTS_Status[i] = ConfigContentsStatus.Service;
				this.COTENTS_UnlockLv[i] = 1;
				this.COTENTS_UnlockStageClear[i] = 0;
			}
			// The four entries require levels 50, 40, 50 and 1, with rareness High, Rare, Rare and
			// Legend.
			this.cueOp[0] = new CueOptionSet(CueOption.CueCutShot, PAMCueRareness.CueHigh, 50, 0);
			this.cueOp[1] = new CueOptionSet(CueOption.CueKissShow, PAMCueRareness.CueRare, 40, 0);
			this.cueOp[2] = new CueOptionSet(CueOption.CueMasse, PAMCueRareness.CueRare, 50, 0);
			this.cueOp[3] = new CueOptionSet(CueOption.CueExtraAim, PAMCueRareness.CueLegend, 1, 1);
		}

		/// <summary>
		/// Overwrites this instance from con, one field at a time. con must be non-null, and so
		/// must its notify object, cue entries, content arrays and the five lists it copies,
		/// because each is dereferenced or passed to a List constructor.
		/// </summary>
		public void Copy(PConfig con)
		{
			this.B8_BS_MinSpeed = con.B8_BS_MinSpeed;
			this.B8_BS_MinSpeed_Delta = con.B8_BS_MinSpeed_Delta;
			this.B8_QB_MinSpeed = con.B8_QB_MinSpeed;
			this.C3_QB_MinSpeed = con.C3_QB_MinSpeed;
			this.C3_MinSpin_X = con.C3_MinSpin_X;
			this.C3_MinSpin_Y = con.C3_MinSpin_Y;
			this.B8_BS_MaxSpeed = con.B8_BS_MaxSpeed;
			this.B8_BS_MaxSpeed_Delta = con.B8_BS_MaxSpeed_Delta;
			this.B8_QB_MaxSpeed = con.B8_QB_MaxSpeed;
			this.B8_QB_MaxSpeed_AddExtra = con.B8_QB_MaxSpeed_AddExtra;
			this.C3_QB_MaxSpeed = con.C3_QB_MaxSpeed;
			this.C3_QB_MaxSpeed_AddExtra = con.C3_QB_MaxSpeed_AddExtra;
			this.C3_MaxSpin_X = con.C3_MaxSpin_X;
			this.C3_MaxSpin_Y = con.C3_MaxSpin_Y;
			this.C3_MaxSpin_X_AddExtra = con.C3_MaxSpin_X_AddExtra;
			this.C3_MaxSpin_Y_AddExtra = con.C3_MaxSpin_Y_AddExtra;
			this.AIM_Rate = con.AIM_Rate;
			this.AIM_C3_Min = con.AIM_C3_Min;
			this.AIM_C3_Max = con.AIM_C3_Max;
			this.AIM_C3_Max_AddExtra = con.AIM_C3_Max_AddExtra;
			this.AIM_C3_Circle_MaxDist = con.AIM_C3_Circle_MaxDist;
			this.TURN_Min_Time = con.TURN_Min_Time;
			this.TURN_Max_Time = con.TURN_Max_Time;
			this.MASSE_Min_Angle = con.MASSE_Min_Angle;
			this.MASSE_Max_Angle = con.MASSE_Max_Angle;
			this.MASSE_Spin_Weight = con.MASSE_Spin_Weight;
			this.B4_RandomRoll = con.B4_RandomRoll;
			this.Race_RandomRoll = con.Race_RandomRoll;
			this.BALL_Die_Valid_Check = con.BALL_Die_Valid_Check;
			this.BALL_CCP_Check = con.BALL_CCP_Check;
			this.Club_Tournament_Score1 = con.Club_Tournament_Score1;
			this.Club_Tournament_MasseUse = con.Club_Tournament_MasseUse;
			this.GameType_MyTurn_Quit = con.GameType_MyTurn_Quit;
			// Copies element by element into the arrays this instance already holds, so those
			// array objects keep their identity. The loop is bounded by this instance's length,
			// which is 9 from the constructor.
			for (int i = 0; i < this.CONTENTS_Status.Length; i++)
			{
				this.CONTENTS_Status[i] = con.CONTENTS_Status[i];
				this.COTENTS_UnlockLv[i] = con.COTENTS_UnlockLv[i];
				this.COTENTS_UnlockStageClear[i] = con.COTENTS_UnlockStageClear[i];
			}
			this.enableAccountRestore = con.enableAccountRestore;
			this.enableAdWare = con.enableAdWare;
			this.enableLinkFriend = con.enableLinkFriend;
			this.enableMonthlyGoodsAndroid = con.enableMonthlyGoodsAndroid;
			this.enableMonthlyGoodsiOS = con.enableMonthlyGoodsiOS;
			// This instance keeps its own ScrollNotifyConfig object and takes con's three values.
			this.scorllNotifyConfig.Copy(con.scorllNotifyConfig);
			this.reviewRefreshDay = con.reviewRefreshDay;
			this.allInLimitTime = con.allInLimitTime;
			this.cueControlAccel = con.cueControlAccel;
			this.fineControlAccel = con.fineControlAccel;
			this.netCueMoveSyncTime = con.netCueMoveSyncTime;
			this.gameRoomUnlockCount = con.gameRoomUnlockCount;
			this.friendGameRoomUnlockCount = con.friendGameRoomUnlockCount;
			this.shopGachaSalePercent = con.shopGachaSalePercent;
			this.shopGachaNewSalePercent = con.shopGachaNewSalePercent;
			this.shopGachaOneSalePercent = con.shopGachaOneSalePercent;
			this.shopCharacterGachaSalePercent = con.shopCharacterGachaSalePercent;
			this.shopCharacterGachaNewSalePercent = con.shopCharacterGachaNewSalePercent;
			this.shopLegendCueSaleMark = con.shopLegendCueSaleMark;
			// Copies the same three fields as CueOptionSet.Copy, entry by entry, into this
			// instance's existing objects. Both arrays need at least this.cueOp.Length non-null
			// entries, which is 4 by default.
			for (int i = 0; i < this.cueOp.Length; i++)
			{
				this.cueOp[i].op = con.cueOp[i].op;
				this.cueOp[i].rareness = con.cueOp[i].rareness;
				this.cueOp[i].needsLv = con.cueOp[i].needsLv;
			}
			this.cueAimKissShow = con.cueAimKissShow;
			this.uiSpinInputAlpha = con.uiSpinInputAlpha;
			this.helpCrystalURL = con.helpCrystalURL;
			this.shopGachaImage1URL = con.shopGachaImage1URL;
			this.shopGachaImage2URL = con.shopGachaImage2URL;
			this.clubGachaImage1URL = con.clubGachaImage1URL;
			this.clubGachaImage2URL = con.clubGachaImage2URL;
			this.clubBuffImageURL = con.clubBuffImageURL;
			this.charGachaImage1URL = con.charGachaImage1URL;
			this.charGachaImage2URL = con.charGachaImage2URL;
			this.msgSendTurnCount = con.msgSendTurnCount;
			this.msgSendWaitTime = con.msgSendWaitTime;
			this.raceShotBackEnable = con.raceShotBackEnable;
			this.raceShotBackCount = con.raceShotBackCount;
			this.raceShotBackDiaCount = con.raceShotBackDiaCount;
			this.cueDisassembleEventPercent = con.cueDisassembleEventPercent;
			this.clubGachaWeeklyPoint = con.clubGachaWeeklyPoint;
			this.clubCubGachaRound = con.clubCubGachaRound;
			this.clubBattleJoinTime = con.clubBattleJoinTime;
			this.clubEmblemChangeEnable = con.clubEmblemChangeEnable;
			this.clubBattleEventImageCount = con.clubBattleEventImageCount;
			this.clubBattleEventImageURL = con.clubBattleEventImageURL;
			this.clubBattleEventToggleTime = con.clubBattleEventToggleTime;
			this.clubBattleListMaxCount = con.clubBattleListMaxCount;
			this.clubBattleListReqCount = con.clubBattleListReqCount;
			this.legendAddScoreRaceOnly = con.legendAddScoreRaceOnly;
			this.foulGuardGameMode = con.foulGuardGameMode;
			this.charLvUpHelpImage = con.charLvUpHelpImage;
			this.charMyCardLvUpHelpImage = con.charMyCardLvUpHelpImage;
			this.shotRecordCount = con.shotRecordCount;
			this.movieFacebookService = con.movieFacebookService;
			// Each new List is a separate list that holds the same element references as the
			// source. A null source list throws ArgumentNullException.
			this.youtubeHashTag = new List<string>(con.youtubeHashTag);
			this.arena1GachaData = new List<ArenaShopGachaData>(con.arena1GachaData);
			this.arena2GachaData = new List<ArenaShopGachaData>(con.arena2GachaData);
			this.arena3GachaData = new List<ArenaShopGachaData>(con.arena3GachaData);
			this.mythGachaData = new List<ArenaShopGachaData>(con.mythGachaData);
			this.arenaShopEnable = con.arenaShopEnable;
			this.activeGameReplay = con.activeGameReplay;
			this.activePrematchReplay = con.activePrematchReplay;
			this.prematch_max_dia = con.prematch_max_dia;
			this.nickname_change_once_free = con.nickname_change_once_free;
			this.transcend_character = con.transcend_character;
			this.save_shotclip = con.save_shotclip;
			this.showAdMobEnable = con.showAdMobEnable;
			this.unity_ads_per = con.unity_ads_per;
			this.google_ads_per = con.google_ads_per;
			this.applovin_ads_per = con.applovin_ads_per;
			this.ct_reward_info_url = con.ct_reward_info_url;
			this.CT_DirectButton = con.CT_DirectButton;
			this.CT_SeasonCampInfo = con.CT_SeasonCampInfo;
			this.CT_SeasonCampInfo_URL = con.CT_SeasonCampInfo_URL;
			this.CT_SeasonCampButton = con.CT_SeasonCampButton;
			// Reference assignment: after Copy, both configs point to the same array, so a change
			// to an element through one config shows in the other.
			this.ShopEventPageParam = con.ShopEventPageParam;
			this.enable_cardmode = con.enable_cardmode;
            this.cardmode_socre_limit = con.cardmode_socre_limit;
            this.cardmode_entry_multiple = con.cardmode_entry_multiple;
			this.enable_mythbox = con.enable_mythbox;
			this.enable_specialshop_legend_event = con.enable_specialshop_legend_event;
			this.enable_newmode_alarm = con.enable_newmode_alarm;
			// Also a reference assignment, unlike youtubeHashTag and the reward lists, so both
			// configs share one list.
			this.show_mission_card = con.show_mission_card;
			this.enable_char_transcend_2 = con.enable_char_transcend_2;
			this.dailypack_image_url = con.dailypack_image_url;
			this.enable_avatar = con.enable_avatar;
			this.enable_last_border = con.enable_last_border;
			this.enable_mythplus_grade = con.enable_mythplus_grade;
			this.enable_flurry = con.enable_flurry;
			this.enable_firebase_event = con.enable_firebase_event;
			this.enable_arena_rematch = con.enable_arena_rematch;
			this.enable_table_info = con.enable_table_info;
			this.table_special_url = con.table_special_url;
			this.table_cue_url = con.table_cue_url;
			this.table_char_url = con.table_char_url;
		}

	}
}
