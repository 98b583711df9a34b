/*
 * Static UI helpers. They turn table and account data into sprite names, colours, localized
 * labels, and money and time text. They check whether the player can pay a shop price and show the
 * matching popup. They also wrap scene changes and the lobby's start-up requests. Account data is
 * read from NetData's AccountProfile, and tables through TableUtil, on every call, so results
 * follow the latest data received.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LordeTec;

// UI 공용 유틸 : 스프라이트 이름, 재화/시간 표시, 재화 부족 체크, 게임 시작 등
public static class GeneralUtils
{
	/// <summary>
	/// Looked up on every access, so the text follows the current localization.
	/// </summary>
	public static string OK { get { return Localization.Get("10200006"); } }
	public static string NO { get { return Localization.Get("10200007"); } }
	public static string CANCEL { get { return Localization.Get("22000118"); } }

	/// <summary>
	/// UTC origin for the Unix-second conversions in the Time region.
	/// </summary>
	static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	#region Debug
	public static void DebugPopup(string message)
	{
		LogFile.Write(message);
		// The message always goes to the log file; the popup appears only with debug alerts on and
		// a PopupManager present.
		if (GlobalGameData.showDebugAlert && MonoSingleton<PopupManager>.Verify())
			MonoSingleton<PopupManager>.Instant.AddDebugMsg(message);
	}
	#endregion

	#region Sprite
	// 리그 등급 : 101 ~ 106
	public static string GradeSprite(int grade)
	{
		// A grade above LeagueStartIndex is reduced by it; a grade at or below it is used as is.
		// Zero or a negative grade becomes league 1.
		int league = grade > UIDefine.LeagueStartIndex ? grade - UIDefine.LeagueStartIndex : grade;
		if (league <= 0)
			league = 1;
		return UIDefine.GradeSpritePrefix + league;
	}

	public static string MyGradeSprite()
	{
		return GradeSprite(LordeTec.NetData.Instant.AccountProfile.account.grade);
	}

	public static string ClubEmblemSprite(int emblem)
	{
		// A missing emblem (zero or less) uses the default, and only the last three digits pick
		// the sprite: 1005 gives prefix + 5.
		if (emblem <= 0)
			emblem = UIDefine.ClubDefaultEmblem;
		return UIDefine.ClubEmblemPrefix + (emblem % 1000);
	}

	// 테두리 : 0 이면 없음
	public static void BorderSetting(bool isProfile, UISprite border, int borderIndex)
	{
		if (border == null)
			return;

		border.gameObject.SetActive(borderIndex > 0);
		if (borderIndex > 0)
			border.spriteName = (isProfile ? "profile_border_" : "clubmark_border_") + borderIndex;
	}

	public static string ItemGradeSprite(int grade)
	{
		return CueUtils.UpgradeGradeSprite(grade);
	}

	public static string ItemGradeSpriteForCues(int grade)
	{
		return CueUtils.CueGradeSprite(grade);
	}

	public static string OptionItemBorderSetting(int grade)
	{
		return "option_grade_" + grade;
	}

	public static Color ItemGradeColor(int grade)
	{
		// Grades 1–2 are white, 3–5 blue, 6–7 purple; any other grade, including 0, gets the same
		// yellow as CoinYellow.
		switch (grade)
		{
			case 1:
			case 2:
				return Color.white;
			case 3:
			case 4:
			case 5:
				return new Color32(0x4F, 0xC3, 0xFF, 0xFF);
			case 6:
			case 7:
				return new Color32(0xB7, 0x34, 0xD0, 0xFF);
			default:
				return new Color32(0xFF, 0xCD, 0x00, 0xFF);
		}
	}

	public static string PaymentTypeSprite(BS_DATA.ESHOP_PAYMENT_TYPE type)
	{
		switch (type)
		{
			case BS_DATA.ESHOP_PAYMENT_TYPE.GOLD: return UIDefine.MoneySprite;
			case BS_DATA.ESHOP_PAYMENT_TYPE.GEM: return UIDefine.CashSprite;
			case BS_DATA.ESHOP_PAYMENT_TYPE.CRYSTAL: return UIDefine.CrystalSprite;
			case BS_DATA.ESHOP_PAYMENT_TYPE.SILVER_TROPHY: return UIDefine.SilverTrophySprite;
			case BS_DATA.ESHOP_PAYMENT_TYPE.GOLD_TROPHY: return UIDefine.GoldTrophySprite;
			// Payment types without their own icon show the generic price symbol.
			default: return UIDefine.PriceSymbol;
		}
	}

	// shopIndex 상품의 결제 재화 아이콘
	public static string ShopPaymentTypeSprite(int shopIndex)
	{
		BS_SHOPTABLE table = TableUtil.shopTable(shopIndex);
		if (table == null)
			return UIDefine.MoneySprite;
		return PaymentTypeSprite(table.shop_PaymentType);
	}

	public static string ShopPaymentTypeLocalize(BS_DATA.ESHOP_PAYMENT_TYPE type)
	{
		switch (type)
		{
			case BS_DATA.ESHOP_PAYMENT_TYPE.GOLD: return Localization.Get("12100203");
			case BS_DATA.ESHOP_PAYMENT_TYPE.GEM: return Localization.Get("12100204");
			case BS_DATA.ESHOP_PAYMENT_TYPE.CRYSTAL: return Localization.Get("22000380");
			case BS_DATA.ESHOP_PAYMENT_TYPE.SILVER_TROPHY: return Localization.Get("22000292");
			case BS_DATA.ESHOP_PAYMENT_TYPE.GOLD_TROPHY: return Localization.Get("22044001");
			default: return string.Empty;
		}
	}

	// 랭킹 보상 타입 : 1 골드, 2 캐시, 3 크리스탈
	public static string RankPrizeTypeSprite(int prizeType)
	{
		// Relies on the prize type numbers matching ESHOP_PAYMENT_TYPE values.
		return PaymentTypeSprite((BS_DATA.ESHOP_PAYMENT_TYPE)prizeType);
	}

	// 싱글 미션 보상 머니 타입 : 1 골드, 2 캐시, 3 크리스탈
	public static string SingleMissionMoneySprite(int moneyType)
	{
		return PaymentTypeSprite((BS_DATA.ESHOP_PAYMENT_TYPE)moneyType);
	}

	public static string SingleMissionMoneyName(int moneyType)
	{
		return ShopPaymentTypeLocalize((BS_DATA.ESHOP_PAYMENT_TYPE)moneyType);
	}

	public static Texture IconTexture(BS_MESSAGETABLE message)
	{
		if (message == null)
			return null;
		// The path is Icon_Path + Icon_Name + ".png"; the result is null when the loaded asset is
		// not a Texture2D.
		return ScriptSingleton<AssetFiles>.Instant.LoadAsset(message.Icon_Path + message.Icon_Name + ".png") as Texture2D;
	}

	public static Texture IconTexture(int messageIndex)
	{
		return IconTexture(TableUtil.messageTable(messageIndex));
	}

	public static Color CoinYellow() { return new Color32(0xFF, 0xCD, 0x00, 0xFF); }
	public static Color CashGreen() { return new Color32(0x72, 0xFF, 0x00, 0xFF); }
	public static Color CrystalLime() { return new Color32(0xC8, 0xFF, 0x64, 0xFF); }
	public static Color TransPuple() { return new Color32(0xB7, 0x34, 0xD0, 0xFF); }
	#endregion

	#region Name
	public static string LeagueName(int grade)
	{
		BS_LEAGUETABLE table = TableUtil.leagueTable(grade);
		if (table == null)
			return string.Empty;
		return Localization.Get(table.league_Name.ToString());
	}

	// "브론즈 리그" -> "브론즈"
	public static string LeagueNameNoSuffix(int grade)
	{
		string name = LeagueName(grade);
		// Cuts at the last space only if it is not the first character; a name with no space is
		// returned whole.
		int space = name.LastIndexOf(' ');
		return space > 0 ? name.Substring(0, space) : name;
	}

	public static string MyLeagueName()
	{
		return LeagueName(LordeTec.NetData.Instant.AccountProfile.account.grade);
	}

	public static string GetMenuTitle(string title, string subTitle)
	{
		return title + " > " + subTitle;
	}

	public static string ItemOwned(bool owned)
	{
		return owned ? Localization.Get("22000242") : Localization.Get("22000243");
	}

	/// <summary>
	/// Parallel to LocationCodes: entry i names code i, so the two arrays must keep the same order
	/// and length.
	/// </summary>
	static readonly string[] LocationNames =
	{
		"전국", "서울", "경기도", "인천", "강원도", "충청남도", "대전", "충청북도", "부산",
		"울산", "대구", "경상북도", "경상남도", "전라남도", "광주", "전라북도", "제주도"
	};

	static readonly WorldUserRankingAreaCode[] LocationCodes =
	{
		WorldUserRankingAreaCode.ALL, WorldUserRankingAreaCode.SEOUL, WorldUserRankingAreaCode.GYEONGG, WorldUserRankingAreaCode.INCHEON,
		WorldUserRankingAreaCode.KANGWON, WorldUserRankingAreaCode.CHUNGCHEONGN, WorldUserRankingAreaCode.DAEJEON, WorldUserRankingAreaCode.CHUNGCHEONGB,
		WorldUserRankingAreaCode.BUSAN, WorldUserRankingAreaCode.WOULSAN, WorldUserRankingAreaCode.DAEGU, WorldUserRankingAreaCode.KYEONGSANGB,
		WorldUserRankingAreaCode.KYEONGSANGN, WorldUserRankingAreaCode.JEOLLAN, WorldUserRankingAreaCode.GWANGJU, WorldUserRankingAreaCode.JEOLLAB,
		WorldUserRankingAreaCode.JEJU
	};

	// 지역 코드 -> 지역 이름
	public static string ProcessLocation(int location)
	{
		// Linear search; a code not in the table gives an empty string.
		for (int i = 0; i < LocationCodes.Length; i++)
		{
			if ((int)LocationCodes[i] == location)
				return LocationNames[i];
		}
		return string.Empty;
	}
	#endregion

	#region Money
	public static string GetCoinText(long money)
	{
		return string.Format(UIDefine.PriceFormat, money);
	}

	public static string MoneyLimitParse(long money)
	{
		return string.Format(UIDefine.PriceFormat, money);
	}

	public static string ReverseMoneyLimitParse(string money)
	{
		// Strips the thousands separators only; null or empty input becomes "0".
		if (string.IsNullOrEmpty(money))
			return "0";
		return money.Replace(",", string.Empty);
	}

	public static bool IsNotEnoughMoney(BS_SHOPTABLE table)
	{
		return IsNotEnoughMoney(table, table.shop_PaymentCost);
	}

	// 가진 재화가 가격보다 적으면 안내 후 true
	public static bool IsNotEnoughMoney(BS_SHOPTABLE table, float cost)
	{
		ProfileMoney money = LordeTec.NetData.Instant.AccountProfile.money;
		// Payment types not listed here never block a purchase.
		switch (table.shop_PaymentType)
		{
			// A gold shortage asks before opening the coin shop; gem and crystal shortages show a
			// toast and open their shops; trophy shortages only show a toast.
			case BS_DATA.ESHOP_PAYMENT_TYPE.GOLD:
				if (money.Coin < cost)
				{
					NoMoneyPopup();
					return true;
				}
				break;
			case BS_DATA.ESHOP_PAYMENT_TYPE.GEM:
				if (money.Cash < cost)
				{
					MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000151"));
					ReferenceManager.ShowCashShopPopup();
					return true;
				}
				break;
			case BS_DATA.ESHOP_PAYMENT_TYPE.CRYSTAL:
				if (money.Crystal < cost)
				{
					MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000382"));
					ReferenceManager.ShowCrystalShopPopup();
					return true;
				}
				break;
			case BS_DATA.ESHOP_PAYMENT_TYPE.SILVER_TROPHY:
				if (money.SilverTrophy < cost)
				{
					MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000161"));
					return true;
				}
				break;
			case BS_DATA.ESHOP_PAYMENT_TYPE.GOLD_TROPHY:
				if (money.GoldTrophy < cost)
				{
					MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000162"));
					return true;
				}
				break;
		}
		return false;
	}

	public static void NoMoneyPopup()
	{
		MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(ReferenceManager.ShowCoinShopPopup, null, Localization.Get("22000160"), OK, CANCEL, true, false);
	}

	// 3쿠션 스테이크맥스 : 입장료 2배 필요
	public static void NoMoneyPopup3Cushion()
	{
		MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(ReferenceManager.ShowCoinShopPopup, null, Localization.Get("22000153"), OK, CANCEL, true, false);
	}
	#endregion

	#region Time
	public static long CurrentTime()
	{
		// Whole seconds since the epoch, with the fraction truncated.
		return (long)(DateTime.UtcNow - UnixEpoch).TotalSeconds;
	}

	public static DateTime GetDate(long unixTime)
	{
		// The result is converted to the device's local time.
		return UnixEpoch.AddSeconds(unixTime).ToLocalTime();
	}

	public static string GetEventShortDate(long unixTime)
	{
		return GetDate(unixTime).ToString("MM.dd");
	}

	public static TimeSpan Parse2TimeSpan(DateTime endTime)
	{
		// Compared with local now, so endTime should be local time; the span is negative once
		// endTime has passed.
		return endTime - DateTime.Now;
	}

	public static int ParseDays(long seconds)
	{
		// Whole days only: 90000 seconds gives 1.
		return (int)(seconds / 86400);
	}

	// 초 -> HH:mm:ss
	public static string ParseTime(long seconds)
	{
		if (seconds < 0)
			seconds = 0;
		// Hours are not capped at 24: 90061 gives "25:01:01".
		return string.Format("{0:D2}:{1:D2}:{2:D2}", seconds / 3600, (seconds % 3600) / 60, seconds % 60);
	}

	public static string ParseDayOrTime(long seconds)
	{
		// From one day upward only the day count is shown, and the rest is dropped.
		if (seconds >= 86400)
			return (seconds / 86400) + "일";
		return ParseTime(seconds);
	}

	// 초 -> "1일 2시간 3분 4초" (0 인 단위는 생략)
	public static string ParseTimeKorean(long seconds)
	{
		if (seconds < 0)
			seconds = 0;
		StringBuilder builder = new StringBuilder();
		// 3725 gives hours 1, minutes 2, secs 5, so "1시간 2분 5초". 3600 gives "1시간" after the trim,
		// and 0 gives "0초" because the seconds are written when nothing else was.
		long days = seconds / 86400;
		long hours = (seconds % 86400) / 3600;
		long minutes = (seconds % 3600) / 60;
		long secs = seconds % 60;
		if (days > 0) builder.Append(days).Append("일 ");
		if (hours > 0) builder.Append(hours).Append("시간 ");
		if (minutes > 0) builder.Append(minutes).Append("분 ");
		if (secs > 0 || builder.Length == 0) builder.Append(secs).Append("초");
		return builder.ToString().TrimEnd();
	}

	public static string ParseTimeKoreanClubLeagueRemaining(float seconds)
	{
		return ParseTimeKorean((long)seconds);
	}

	// 남은(지난) 시간 : 가장 큰 단위 하나
	public static string ParseRemainingTime(long seconds)
	{
		// The sign is dropped, so past and future spans read the same. Below an hour the result is
		// in minutes, at least 1: 30 seconds gives "1분".
		if (seconds < 0)
			seconds = -seconds;
		if (seconds >= 86400)
			return (seconds / 86400) + "일";
		if (seconds >= 3600)
			return (seconds / 3600) + "시간";
		return Math.Max(1, seconds / 60) + "분";
	}

	public static string ParseRemainingCueTime(long seconds)
	{
		return ParseRemainingTime(seconds);
	}

	public static string ParseRemainingCueShopTime(long seconds)
	{
		return ParseRemainingTime(seconds);
	}

	// 1/1000초 -> mm:ss.ff
	public static string ParseTimeDotHundred(long milliseconds)
	{
		if (milliseconds < 0)
			milliseconds = 0;
		long seconds = milliseconds / 1000;
		// 61234 ms gives "01:01.23"; minutes are not capped at 60 and the hundredths are
		// truncated.
		return string.Format("{0:D2}:{1:D2}.{2:D2}", seconds / 60, seconds % 60, (milliseconds % 1000) / 10);
	}

	// 1/1000초 -> mm'ss"ff
	public static string ParseTimeDotHundred_2(long milliseconds)
	{
		if (milliseconds < 0)
			milliseconds = 0;
		long seconds = milliseconds / 1000;
		return string.Format("{0:D2}'{1:D2}\"{2:D2}", seconds / 60, seconds % 60, (milliseconds % 1000) / 10);
	}
	#endregion

	#region Etc
	public static int ParseStringToInt(string text)
	{
		// Keeps every digit wherever it appears: "1,234원" gives 1234, "-5" gives 5, and digit runs
		// too large for int give 0.
		if (string.IsNullOrEmpty(text))
			return 0;

		StringBuilder digits = new StringBuilder();
		foreach (char c in text)
		{
			if (char.IsDigit(c))
				digits.Append(c);
		}

		int value;
		return int.TryParse(digits.ToString(), out value) ? value : 0;
	}

	public static string RemoveFileExtension(string path)
	{
		if (string.IsNullOrEmpty(path))
			return path;
		// Only a dot after the last slash counts: "dir/file.png" becomes "dir/file", while "a.b/c"
		// is unchanged.
		int dot = path.LastIndexOf('.');
		int slash = path.LastIndexOf('/');
		return dot > slash ? path.Substring(0, dot) : path;
	}

	public static int BoolToInt(bool value)
	{
		return value ? 1 : 0;
	}

	public static bool IsOdd(int value)
	{
		// Testing != 0 also handles negatives, where -3 % 2 is -1.
		return value % 2 != 0;
	}

	public static int[] DeepClone(int[] source)
	{
		if (source == null)
			return null;
		// Returns a new array with the same values.
		return (int[])source.Clone();
	}

	public static int Lowest(List<int> values)
	{
		int lowest = int.MaxValue;
		foreach (int v in values)
		{
			if (v < lowest)
				lowest = v;
		}
		// An empty list gives 0 instead of the int.MaxValue seed.
		return values.Count > 0 ? lowest : 0;
	}

	public static int Highest(List<int> values)
	{
		int highest = int.MinValue;
		foreach (int v in values)
		{
			if (v > highest)
				highest = v;
		}
		// An empty list gives 0 instead of the int.MinValue seed.
		return values.Count > 0 ? highest : 0;
	}

	public static T[] GetValues<T>()
	{
		return (T[])Enum.GetValues(typeof(T));
	}

	public static UIPanel FindParentPanel(Transform transform)
	{
		// Checks the starting transform itself first, then each parent up to the root.
		while (transform != null)
		{
			UIPanel panel = transform.GetComponent<UIPanel>();
			if (panel != null)
				return panel;
			transform = transform.parent;
		}
		return null;
	}

	// 스크롤 중이면 멈춘다
	public static void StopIfMoving(UIScrollView scrollView)
	{
		if (scrollView == null)
			return;

		// Clearing scroll input and momentum, and disabling any SpringPanel, stops both drag
		// motion and the spring-back.
		scrollView.mScroll = 0f;
		scrollView.mMomentum = Vector3.zero;
		SpringPanel sp = scrollView.GetComponent<SpringPanel>();
		if (sp != null)
			sp.enabled = false;
		scrollView.mShouldMove = false;
	}

	// 파티클 렌더큐를 위젯 위로 올린다
	public static void SetParticleDepth(UIWidget widget, Transform particle)
	{
		if (widget == null || particle == null)
			return;

		// With a draw call already built, the render queue is set at once; otherwise the handler
		// waits for the widget's first render.
		if (widget.drawCall != null)
		{
			ApplyRenderQueue(particle, widget.drawCall.finalRenderQueue + 1);
			return;
		}

		void OnRender(Material mat)
		{
			// Removes itself first, so it runs only once; the particle may have been destroyed by
			// then, hence the check.
			widget.onRender -= OnRender;
			if (particle != null && widget.drawCall != null)
				ApplyRenderQueue(particle, widget.drawCall.finalRenderQueue + 1);
		}
		widget.onRender += OnRender;
	}

	static void ApplyRenderQueue(Transform particle, int renderQueue)
	{
		// Every renderer under the particle gets the same queue, one above the widget's draw call.
		List<Renderer> renderers = new List<Renderer>();
		GlobalUtility.FindAllRendererTransform(particle, renderers);
		foreach (Renderer r in renderers)
		{
			if (r.material != null)
				r.material.renderQueue = renderQueue;
		}
	}

	public static bool CurrSceneLobby()
	{
		return AGSceneManager.Instant.CurrScene == AGSceneManager.SceneType.LobbyScene;
	}

	public static bool IsSingleMissionLocked(int stageID)
	{
		// Only the stage right after the last cleared one is open: with stage 4 cleared, 5 is open
		// and 6 is locked.
		return stageID > LordeTec.NetData.Instant.GetLastMissionStage(1) + 1;
	}

	// 토너먼트 결승 승자가 정해졌는지
	public static bool IsTournamentFinal()
	{
		// Entry 6 of TournamentInfo is read as the final; a winnerSerial of 0 means no winner yet.
		TournamentInfo final = LordeTec.NetData.Instant.TournamentInfo[6];
		return final != null && final.winnerSerial != 0;
	}

	// 리그 승급에 필요한 토너먼트 우승 횟수를 채웠는지
	public static bool IsMyTournamentRequirementFinished()
	{
		ProfileAccount account = LordeTec.NetData.Instant.AccountProfile.account;
		BS_LEAGUETABLE league = TableUtil.leagueTable(account.grade);
		if (league == null)
			return true;
		// Wins in both tournament kinds count together; a grade with no league row counts as
		// finished.
		return account._8BallTournamentWinCnt + account._3CushionRaceWinCnt >= league.league_promotionTournamentWinCnt;
	}

	public static bool IsContentLockedNoNotification(ConfigContents content)
	{
		// Locked if the content is in Dev status, the account level is below its unlock level, or
		// the last cleared stage is below its required stage.
		return PAM.Instant.GetContentsStatus(content) == ConfigContentsStatus.Dev
			|| PAM.Instant.GetContentsUnlockLevel(content) > LordeTec.NetData.Instant.AccountProfile.account.lv
			|| PAM.Instant.GetContentUnlockStageClear(content) > LordeTec.NetData.Instant.GetLastMissionStage(1);
	}

	// 게임 씬으로 이동
	public static void GameStart(bool videoReplay, bool gameReplay)
	{
		// The replay flags are set before the scene change so the game scene can read them on
		// load.
		GlobalGameData.Instant.videoReplay = videoReplay;
		GlobalGameData.Instant.gameReplay = gameReplay;
		AGSceneManager.Instant.ChangeScene(AGSceneManager.SceneType.GameScene);
	}

	// 로그인 후 로비에 필요한 기본 데이터 요청
	public static void RequestDefaultData()
	{
		// These calls only send the requests, in this order.
		LordeTec.NetworkSession session = LordeTec.NetworkSession.Instant;
		session.On_rq_cue_load();
		session.On_rq_char_load();
		session.On_rq_material_load();
		session.On_rq_piece_load();
		session.On_rq_avatar_load();
		session.On_rq_billiard_table_load();
		session.On_rq_guild_info(LordeTec.NetData.Instant.AccountProfile.account.guildSerial);
	}
	#endregion
}
