/*
 * Drives the character screen's two pages: a basic page that spends material items on the selected
 * character, and a level-up page that spends other owned characters. `Show` reloads the character
 * model and `InitMyCharacter` sorts it with equipped characters first, then selects the first
 * card. Taps on list cells go through `CardSelect`, which branches on the page state and the
 * level-up sub-state, and fills the shared selection lists. Those lists are sent with the enhance
 * request. The server reply arrives in `NET_RS_CHAR_LOAD_END`, which plays the slider tween.
 * `End_LevelupAnimation` then clears the lists, re-sorts the list and reselects the refreshed
 * character.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LordeTec;

public class MyCharacterVP : ComponentMenuVP
{

	[Header ("Char Main Tap & Page")]
	// 키우기와 초월 탭
	public UIToggle BasicTap = null;
	public UIToggle LvUpTap = null;
	
	// 키우기페이지 와 초월페이지
	public Transform BasicPage = null;
	public Transform LvUpPage = null;
	
	[Header ("Select Char Info")]
	// 선택중인 캐릭터 및 레벨
	public CharacterCardVP MainCharCard = null;
	public UILabel CharLv = null;
	
	[Header ("Character State")]
	// 캐릭터 상태
	public Transform MaxGradeLevel = null;
	public Transform CanLevelUp = null;
	public Transform CanEvolveTranscend = null;
	public Transform CanEvolve = null;
	public Transform CanTranscend = null;
	// 장착 / 해제 모드
	public UIGrid CharHandelGrid = null;
	public Transform CharEquip = null;
	public Transform CharUnequip = null;

	[Header ("Can Level Up(Basic)")]
	// 다음 레벨 문자 소재 사용 가능인지..
	public UILabel NextLv = null;
	public Transform LvArrow = null;
	// 슬라이더
	public UISlider NextLevelSlider = null;
	public UISlider CurrLevelSlider = null;
	// 슬라이더 數치
	public UILabel ExpLabel = null;
	// 소재 카드들
	public Transform[] ExpItems = null;
	
	[Header ("Can Evolve")]
	// 현재 단계/목표 단계
	public Transform BeforeGrade = null;
	public Transform NextGrade = null;
	public UILabel InfoNotice = null;
	
	[Header ("LvUpPage")]
	public Transform LevelSlider2 = null;
	public Transform CanLvUpTrn = null;
	public Transform MaxLvTrn = null;
	public Transform NeedEvolve = null;
	public Transform NeedTranscend = null;
	
	// 다음 레벨 문자
	public UILabel NextLv2 = null;
	// 슬라이더
	public UISlider NextLevelSlider2 = null;
	public UISlider CurrLevelSlider2 = null;
	// 슬라이더 數치
	public UILabel ExpLabel2 = null;
	// 재료 캐릭터 카드들
	public UIScrollView MateCharScroll = null;
	public UIGrid MateCharGrid = null;
	// 선택한 카드수
	public UILabel SelCardNum = null;
	
	[Header ("Char Skill Group(Lucky)")]
	// 럭키 스킬 정보
	public UILabel[] LuckySkillType = null;
	public UILabel[] LuckySkillExplan = null;
	public UISlider[] LuckyCurr = null, LuckyNext = null;
	public UILabel RemainLuckySkill = null;
	
	[Header ("Char Skill Group(Passive)")]
	// 패시브 스킬 정보
	public UILabel[] PassiveSkillType = null;
	public UILabel[] PassiveSkillExplan = null;
	public UISlider[] PassiveCurr = null, PassiveNext = null;
	
	[Header ("Char Skill Group(Set Effect)")]
	// 세트 효과 스킬
	public Transform BasicSkillTap = null;
	public Transform SetSkillTap = null;
	public UILabel SetInfo = null;
	public UITexture CueTexture = null;
	
	/////정렬############################################
	// 정렬
	public UILabel NowSortName = null;
	public UISprite SortArrow = null;
	public UISprite SortPop = null;
	[Header ("Sort Tap Group")]
	public Transform[] SortTapGroup = new Transform[4];
	
	/// <summary>
	/// The numeric values 0 to 3 double as indexes into `SortTapGroup`, so the enum order must
	/// match the order of the sort buttons in that array.
	/// </summary>
	private enum SortState
	{
		NONE = -1, GRADE = 0, CHAR, LEVEL, NEWEIST
	}
	private SortState sortState = SortState.NONE;
	
	public UIGrid SortGrid = null;
	
	[Header ("My Char Inventory Group")]
	public Transform CharPrefab = null;
	public UIScrollView CharScrollView = null;
	/////정렬############################################
	
	[Header ("Wrap Cont")]
	public CUIListView m_ListView = null;
	
	[Header ("Effects")]
	public GameObject FX_Levelup = null;

	CharacterData SelectedData = null;
	CharacterModel Model = null;
	
	/// <summary>
	/// `Use_Material_Serial` and `Use_Material_Amount` are parallel lists: entry k pairs a material
	/// serial with how many of it to use. Only `Calc_Material_LvUp` fills them, and the enhance
	/// request needs them to be the same length.
	/// </summary>
	private List<long> Use_Material_Serial = new List<long>();
	private List<int> Use_Material_Amount = new List<int>();
	/// <summary>
	/// Serials of the characters picked as level-up fodder on the level-up page, in pick order.
	/// Cell highlights, the material grid's children (named by serial) and `SelCardNum` are all
	/// kept in step with this list.
	/// </summary>
	private List<long> Use_CharCard_Serial = new List<long>();
	private Dictionary<long, MateCharInfo> MateChar = new Dictionary<long, MateCharInfo>();
	
	/// <summary>
	/// Besides choosing which page is visible, the numeric value (BASIC 0, LVUP 1) indexes the
	/// per-page skill label and slider arrays in `Set_SkillSlider` and `Set_SkillSliderInit`.
	/// </summary>
	[SerializeField]
	private PageState _PageState = PageState.BASIC;
	
	/// <summary>
	/// On the level-up page, `MAIN_CHAR` means the next tap picks the character to raise, and
	/// `MATERIAL_CHAR` means taps add or remove fodder. The selection methods move it between the
	/// two.
	/// </summary>
	[SerializeField]
	private LvUpPageState _LvPageState = LvUpPageState.MAIN_CHAR;
	
	public class MateCharInfo
	{
		public Transform Trans = null;
		public UISprite LvUpSelect = null;
	}

	private enum PageState
	{
		BASIC = 0, LVUP
	}

	private enum LvUpPageState
	{
		MAIN_CHAR = 0, MATERIAL_CHAR
	}

	public enum RQ_ACTION
	{
		DEFAULT = 0, RQ_EQUIP
	}

	/// <summary>
	/// Tells `NET_RS_CHAR_LOAD_END` which request the reply belongs to. The unequip button sets
	/// `RQ_EQUIP` before sending, and the handler resets it to `DEFAULT` once used.
	/// </summary>
	private RQ_ACTION rq_action = RQ_ACTION.DEFAULT;

	public RQ_ACTION RQ_ACT
	{
		get { return rq_action;}
		set { rq_action = value; }
	}

	/// <summary>
	/// The model is renewed before `InitMyCharacter` runs, so the sort and the first-card selection
	/// work on the current character data.
	/// </summary>
	public override void Show()
	{
		base.Show ();

		UIModelManager.CharModel.RenewcharData ();
		InitMyCharacter ();
	}

	public override void Hide()
	{
		base.Hide ();
	}

	/// <summary>
	/// Only cells carrying a `CharacterCardMiniVP` are accepted. The data passed on is looked up
	/// again in `NetData` by serial rather than taken from the cell, and serials absent there are
	/// ignored.
	/// </summary>
	public void OnClick_CharacterCard(Transform target)
	{
		long serial = -1;

		if (target.GetComponent<CharacterCardMiniVP>() != null)
		{
			serial = target.GetComponent<CharacterCardMiniVP>().CharData.charSerial;
		}
		else
			return;

		if (serial != (-1) && NetData.Instant.MyCharacterData.ContainsKey(serial) )
		{
			CharacterData miniTemp = NetData.Instant.MyCharacterData[serial];
			CardSelect(miniTemp);
		}
	}

	/// <summary>
	/// Feeds the current selection back in. On the level-up page this hits the same-serial branch
	/// and empties the main slot; on the basic page it redraws the panel for the same character.
	/// </summary>
	public void OnClick_MainCharCard()
	{
		CardSelect(SelectedData);
	}

	/// <summary>
	/// Toggle groups fire for both the tab being turned off and the one being turned on; only the
	/// "on" event is acted on, and the tab is identified by its object name.
	/// </summary>
	public void Toggle_MainTap(UIToggle val)
	{
		if ( false == val.value )
			return;

		switch ( val.name )
		{
		case "BasicTap":
			TitleLabel.text = GeneralUtils.GetMenuTitle (UIDefine.Mascot, UIDefine.MyCharacter);
			Set_MainPage (PageState.BASIC);
			break;
		case "LvUpTap":
			TitleLabel.text = GeneralUtils.GetMenuTitle (UIDefine.Mascot, UIDefine.CharLvUp);
			Set_MainPage (PageState.LVUP);
			break;
		}

	}

	/// <summary>
	/// The cue preview texture follows the skill tabs only while the set-effect tab exists: it is
	/// hidden for the basic tab and shown for the set tab.
	/// </summary>
	public void Toggle_SkillTap(UIToggle val)
	{
		if( true == val.value)
		{
			if ( val.name == BasicSkillTap.name )
			{
				if( SetSkillTap.gameObject.activeSelf == true)
				{
					CueTexture.gameObject.SetActive (false);
				}
				return;
			}

			if ( val.name == SetSkillTap.name)
			{
				if( SetSkillTap.gameObject.activeSelf == true)
				{
					CueTexture.gameObject.SetActive (true);

				}
				return;
			}
		}
	}

	//정렬 버튼 펼치기
	public void OnClick_PopSortMenu()
	{
		// The arrow's flip doubles as the open/closed state of the sort popup. Any flip other than
		// Horizontally counts as closed, so a tap opens the popup.
		switch (SortArrow.flip)
		{
		case UIBasicSprite.Flip.Nothing:
		default:
			SortArrow.flip = UIBasicSprite.Flip.Horizontally;
			SortPop.alpha = 1;
			break;
		case UIBasicSprite.Flip.Horizontally:
			SortArrow.flip = UIBasicSprite.Flip.Nothing;
			SortPop.alpha = 0;
			break;
		}
	}
	
	public void OnClick_SortCharacters(Transform val)
	{
		// A null argument comes from `InitMyCharacter` and applies the grade sort without toggling
		// the popup or selecting a card.
		if( val == null)
		{
			SortCharacters( SortState.GRADE);
			return;
		}
		// Cases match the button object names. An unrecognised name sorts nothing but still
		// toggles the popup and reselects the first card.
		switch (val.name)
		{
		case "Grade":
			SortCharacters(SortState.GRADE);
			break;
		case "Char":
			SortCharacters(SortState.CHAR);
			break;
		case "Level":
			SortCharacters(SortState.LEVEL);
			break;
		case "Neweist":
			SortCharacters(SortState.NEWEIST);
			break;
		}
		// Picking an entry closes the open popup by flipping it back, then the first card in the
		// re-sorted list is selected.
		OnClick_PopSortMenu();

		if (CharScrollView.transform.childCount != 0)
		{
			OnClick_CharacterCard(CharScrollView.transform.GetChild(0));
		}
	}
	
	/// <summary>
	/// The material lists must hold at least one entry and have equal lengths; they are filled by
	/// `Calc_Material_LvUp` when a character in the level-up state is shown on the basic page.
	/// </summary>
	public void OnClick_MaterialLevelUp()
	{
		if (Use_Material_Serial.Count == 0 || Use_Material_Serial.Count != Use_Material_Amount.Count)
		{
			PopupManager.Instant.AddToastMsg( null, Localization.Get("22210009"));
			return;
		}

		// The loading screen stays up until `End_LevelupAnimation` hides it after the reply's
		// tween finishes.
		PopupManager.Instant.AddLoadingScreen(true);
		NetworkSession.Instant.On_rq_char_enhance( SelectedData.charSerial, Use_CharCard_Serial, Use_Material_Serial, Use_Material_Amount);
	}

	/// <summary>
	/// A harsher warning is chosen if any fodder card is above level 1 or would itself be ready to
	/// evolve or transcend. The careful popup's OK leads to the normal popup, whose OK sends the
	/// request, so the harsher case asks twice.
	/// </summary>
	public void OnClick_MateCharLevelUp()
	{
		if (Use_CharCard_Serial.Count == 0)
			return;

		bool careful = false;
		for (int i = 0 ; i < Use_CharCard_Serial.Count ; i++)
		{
			//레벨업 된 경험치나 스킬성장이 플레이어에 이득을줘서 균형이 깨지면 안되는 검사입니다
			if( Model.myCharacterData[Use_CharCard_Serial[i]].charLevel > 1)
			{
				careful = true;
				break;
			}

			// The `break` inside this switch leaves only the switch, so the loop keeps scanning.
			// `careful` is already set, so the outcome is the same.
			switch( CharacterUtils.Check_CharState(Model.myCharacterData[Use_CharCard_Serial[i]],true))
			{
				case CharState.EVOLVE:
				case CharState.TRANSCEND:
					careful = true;
					break;
			}

		}

		if( careful)
		{
			Careful_WarningPopup();
			return;
		}

		Normal_WarningPopup();
	}

	/// <summary>
	/// The equip popup opens only for a character that is not already equipped; otherwise a toast
	/// is shown and nothing else happens.
	/// </summary>
	public void OnClick_EquipCharCard()
	{
		if (CharacterUtils.Check_CharState(SelectedData, false) != CharState.EQUIP)
		{
			ReferenceManager.ShowCharacterEquipPopup(SelectedData.charSerial);
			
		}

		if (CharacterUtils.Check_CharState(SelectedData, false) == CharState.EQUIP)
		{
			PopupManager.Instant.AddToastMsg( null, "Already Equip Char");
			return;
		}
	}

	/// <summary>
	/// Each slot in the equipped list whose serial matches the selection gets an `On_rq_char_equip`
	/// with that slot index and 0. `RQ_ACT` is set first so the reply takes the equip branch in
	/// `NET_RS_CHAR_LOAD_END`.
	/// </summary>
	public void OnClick_UnequipCharCard()
	{
		for (int i = 0; i < NetData.Instant.AccountProfile.account.equippedcharSerial.Count; i++)
		{
			if (NetData.Instant.AccountProfile.account.equippedcharSerial[i] == SelectedData.charSerial)
			{
				RQ_ACT = RQ_ACTION.RQ_EQUIP;
				NetworkSession.Instant.On_rq_char_equip(i, 0);
			}
		}
	}
	
	public void OnClick_OpenCharSalesPopup()
	{
		ReferenceManager.ShowCharacterSalesPopup();
	}
	
	/// <summary>
	/// Drops every fodder pick and its grid copy. `Refresh` rebinds visible cells through
	/// `UpdateCharList`, which clears their level-up highlights because the list is now empty.
	/// </summary>
	public void OnClick_MateCharAllClear()
	{
		Use_CharCard_Serial.Clear ();
		NGUITools.DestroyChildren (MateCharGrid.transform);
		MateCharGrid.Reposition ();
		
		m_ListView.Refresh();
	}

	/// <summary>
	/// The back-button manager is given where to return and which switch to apply, and then
	/// `CloseLatestUI` performs the navigation using those values.
	/// </summary>
	public void OnClick_ToTranscendMenu()
	{
		MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = "CharacterToTranscend";						// 돌아올 메뉴
		MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.MyEquipmentMenuComponent;			// 돌아오는 메뉴 세팅 / 이건 나 자신, 돌아갈곳 아님
		MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch = BackButtonManager.MenuSwitch.Idle;		// 돌아갈 메뉴의 Switch값
		
		MonoSingleton<BackButtonManager>.Instant.CloseLatestUI();	// 뒤로가기 실행
	}

	public void OnClick_ShowEvolvePopup()
	{
		PopupMenu.Instant.OpenCharacterEvolPopup( SelectedData, new EventDelegate.Callback( RefreshList));
	}
	
	public void OnClick_ToShop()
	{
		MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = "CharacterInvenMenu";						// 돌아올 메뉴
		MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.ShopMenu;			// 돌아오는 메뉴 세팅 / 이건 나 자신, 돌아갈곳 아님
		MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch = BackButtonManager.MenuSwitch.CharacterShop;		// 돌아갈 메뉴의 Switch값
		
		MonoSingleton<BackButtonManager>.Instant.CloseLatestUI();
	}

	public void OnClick_ToLibrary()
	{
		UIControllerManager.Instant.MyCharacterController.HideView ();

		// When the card mode is set to return to room select, only the card-mode switch is
		// changed. In every other case the return menu, previous menu and switch are set for the
		// library.
		if( MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch == BackButtonManager.CardModeMenu.RETURN_ROOM_SELECT)
		{
			MonoSingleton<BackButtonManager>.Instant.CardModeMenuSwitch = BackButtonManager.CardModeMenu.INFO_CHAR_LIBRARY;
		}
		else
		{
			MonoSingleton<BackButtonManager>.Instant.ReturnMenuName = "CharacterInvenMenu";						// 돌아올 메뉴
			MonoSingleton<BackButtonManager>.Instant.PreviousMenu = UIControllerManager.Instant.LibraryMenu;			// 돌아오는 메뉴 세팅 / 이건 나 자신, 돌아갈곳 아님
			MonoSingleton<BackButtonManager>.Instant.PreviousMenuSwitch = BackButtonManager.MenuSwitch.PartShop;		// 돌아갈 메뉴의 Switch값
		}
	}

	private void InitMyCharacter ()
	{
		/// Set Page 
		TitleLabel.text = Localization.Get("22010028");
		// The model must be assigned before sorting, because `SortCharacters` and the list
		// callbacks read `Model`. Clearing `SelectedData` makes the following first-card tap a
		// fresh selection.
		Model = UIModelManager.CharModel;
		SelectedData = null;

		BasicTap.value = true;
		_PageState = PageState.BASIC;
		_LvPageState = LvUpPageState.MAIN_CHAR;

		/////정렬############################################
		// 정렬변수 초기화
		sortState = SortState.GRADE;
		SortArrow.flip = UIBasicSprite.Flip.Nothing;
		SortPop.alpha = 0;
		
		// sortState의 분류에 따라 변경됨
		OnClick_SortCharacters( null);

		// The first child of the scroll view is the top cell, which after sorting is the first
		// equipped character when one exists.
		if (CharScrollView.transform.childCount != 0)
		{
			OnClick_CharacterCard(CharScrollView.transform.GetChild(0));
		}

		m_ListView.Reset ();

		/////정렬############################################
	}

	private void Reset_MyCharacterList()
	{
		Generate_CharCards();
		m_ListView.Reset();

	}
	
	/// <summary>
	/// Moves equipped characters to the front and binds the list view's item and count callbacks
	/// before `Init`.
	/// </summary>
	private void Generate_CharCards()
	{
		List<long> testSerial = NetData.Instant.AccountProfile.account.equippedcharSerial;
		
		// Walking the equipped serials from last to first and inserting each match at index 0
		// leaves them in equipped order. For example, equipped [A,B] and list [X,B,A] becomes
		// [B,X,A] and then [A,B,X].
		for ( int i = testSerial.Count -1; i >= 0; --i)
		{
			for (int j = 0; j < Model.currMyCharacterData.Count; j++)
			{
				if( testSerial[i] == Model.currMyCharacterData[j].charSerial)
				{
					CharacterData CloneChar = new CharacterData();
					
					CloneChar = CharacterUtils.Clone(Model.currMyCharacterData[j]);
					Model.currMyCharacterData.RemoveAt(j);
					Model.currMyCharacterData.Insert(0, CloneChar);
				}
			}
		}
		
		// `CUIListView` pulls row data lazily, so these callbacks decide what every visible cell
		// shows and how many rows exist.
		m_ListView.OnUpdateItem = UpdateCharList;
		m_ListView.OnGetItemCount = GetCharListCount;
		m_ListView.Init ();
	}

	/// <summary>
	/// Sets the comparer type and its label, sorts the model list, moves equipped characters to the
	/// front, then rebuilds the list view. `End_LevelupAnimation` and the equip reply also call it
	/// to redraw after data changes.
	/// </summary>
	private void SortCharacters( SortState state)
	{
		sortState = state;
		
		// 자체 정렬
		switch (state)
		{
		case SortState.GRADE:
			CharacterUtils.SetCharSortType( CharacterUtils.CharSortType.Grade);
			NowSortName.text = Localization.Get("22010027");
			break;
		case SortState.CHAR:
			CharacterUtils.SetCharSortType( CharacterUtils.CharSortType.Character);
			NowSortName.text = Localization.Get("22010028");
			break;
		case SortState.LEVEL:
			CharacterUtils.SetCharSortType( CharacterUtils.CharSortType.Level);
			NowSortName.text = Localization.Get("22010029");
			break;
		case SortState.NEWEIST:
			CharacterUtils.SetCharSortType( CharacterUtils.CharSortType.New);
			NowSortName.text = Localization.Get("22010030");
			break;
		}
		


		// Hides the button for the active sort and shows the rest. For LEVEL (2), element 2 is
		// hidden and elements 0, 1 and 3 are visible.
		for (int i = 0; i < SortTapGroup.Length; i++)
		{	
			SortTapGroup[i].gameObject.SetActive( (int) sortState != i);
		}

		// Sorting needs at least two entries; a single entry only gets `AssignCharTable`, the same
		// call made after the rebuild below.
		if( Model.currMyCharacterData.Count > 1)
		{
			Model.currMyCharacterData.Sort(CharacterUtils.CallbackCharSort);
		}
		else if ( Model.currMyCharacterData.Count == 1)
		{
			CharacterUtils.AssignCharTable(Model.currMyCharacterData[0]);
		}

		// The same equipped-to-front move runs again in `Generate_CharCards` through
		// `Reset_MyCharacterList`. On a list already in that order the second pass leaves it
		// unchanged, e.g. [A,B,X] stays [A,B,X].
		List<long> testSerial = NetData.Instant.AccountProfile.account.equippedcharSerial;
		for ( int i = testSerial.Count -1; i >= 0; --i)
		{
			for (int j = 0; j < Model.currMyCharacterData.Count; j++)
			{
				if( testSerial[i] == Model.currMyCharacterData[j].charSerial)
				{
					CharacterData CloneChar = new CharacterData();
					
					CloneChar = CharacterUtils.Clone(Model.currMyCharacterData[j]);
					Model.currMyCharacterData.RemoveAt(j);
					Model.currMyCharacterData.Insert(0, CloneChar);
				}
			}
		}
		
		Reset_MyCharacterList();
		
		if( GetCharListCount() == 1)
		{
			CharacterUtils.AssignCharTable(Model.currMyCharacterData[0]);
		}

		SortGrid.Reposition();
	}

	/// <summary>
	/// Searches only the cards currently present as children of the scroll view. It skips cells
	/// without data and returns null when no child holds the serial, so callers must check for
	/// null.
	/// </summary>
	private CharacterCardMiniVP FindCharacterData( long Serial)
	{
		for (int i = 0; i < CharScrollView.transform.childCount; i++)
		{
			CharacterCardMiniVP miniTemp = CharScrollView.transform.GetChild(i).GetComponent<CharacterCardMiniVP>();

			if( miniTemp.CharData == null)
			{
				continue;
			}

			if( miniTemp.CharData.charSerial == Serial)
			{
				return miniTemp;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Tweens the current-exp slider from its shown value (0 if hidden or empty) to the preview
	/// slider's value over 0.3 seconds. `End_LevelupAnimation` runs when the tween finishes. The
	/// page state picks which slider pair is used.
	/// </summary>
	private void Show_LevelupAnimaion()
	{
		float curSlider = 0f;
		float nextSlider = 0f;
		
		switch ( _PageState)
		{
		case PageState.BASIC:			
			if ( CurrLevelSlider.gameObject.activeSelf == true && CurrLevelSlider.value > 0)
			{
				curSlider = CurrLevelSlider.value;
			}
			
			nextSlider = NextLevelSlider.value;
			
			// A `TweenSlider` is added on first use and reused after that. Its finished callbacks
			// are cleared in `End_LevelupAnimation` so they do not pile up across level-ups.
			TweenSlider ts = CurrLevelSlider.GetComponent<TweenSlider>();
			if ( ts == null)
			{
				CurrLevelSlider.gameObject.AddComponent<TweenSlider>();
				ts = CurrLevelSlider.GetComponent<TweenSlider>();
			}
			
			ts.gameObject.SetActive(true);
			TweenUtils.Set(ts, curSlider, nextSlider, 0.3f, UITweener.Method.Linear);
			
			// The callback is bound by method name, so renaming `End_LevelupAnimation` breaks this
			// without a compile error. Its single parameter slot is filled with a Vector3.
			EventDelegate ed2 = new EventDelegate(this, "End_LevelupAnimation");
			
			ed2.parameters[0] = new EventDelegate.Parameter();
			ed2.parameters[0].expectedType = typeof(Vector3);
			// The x offset is the sprite width times the fill fraction, which puts the effect at
			// the fill's end. A 400-wide bar at 0.75 gives x = 300.
			ed2.parameters[0].value = new Vector3( (NextLevelSlider.GetComponent<UISprite>().localSize.x * nextSlider), 0, 0);
			
			ts.AddOnFinished(ed2);
			
			break;
		case PageState.LVUP:
			if ( CurrLevelSlider2.gameObject.activeSelf == true && CurrLevelSlider2.value > 0)
			{
				curSlider = CurrLevelSlider2.value;
			}
			
			nextSlider = NextLevelSlider2.value;
			
			ts = CurrLevelSlider2.GetComponent<TweenSlider>();
			if ( ts == null)
			{
				CurrLevelSlider2.gameObject.AddComponent<TweenSlider>();
				ts = CurrLevelSlider2.GetComponent<TweenSlider>();
			}
			
			ts.gameObject.SetActive(true);
			TweenUtils.Set(ts, curSlider, nextSlider, 0.3f, UITweener.Method.Linear);
			
			EventDelegate ed3 = new EventDelegate(this, "End_LevelupAnimation");
			
			ed3.parameters[0] = new EventDelegate.Parameter();
			ed3.parameters[0].expectedType = typeof(Vector3);
			ed3.parameters[0].value = new Vector3( (NextLevelSlider2.GetComponent<UISprite>().localSize.x * nextSlider), 0, 0);
			
			ts.AddOnFinished(ed3);
			
			break;
		}
	}


	/// <summary>
	/// Draws the main character panel for the current page. With `isShow` set, it shows the
	/// character and picks the state panels from `Check_CharState`; without it, it clears the slot,
	/// and on the level-up page also the fodder picks.
	/// </summary>
	private void MainCharSetting(CharacterData Data, bool isShow)
	{
		switch (_PageState)
		{
		case PageState.BASIC:
			if (isShow)
			{
				MainCharCard.gameObject.SetActive( true);
				MainCharCard.Set( Data);
				CharLv.text = "Lv." + Data.charLevel.ToString();
				
				CharState state = CharacterUtils.Check_CharState( Data, true);
				
				MaxGradeLevel.gameObject.SetActive( state == CharState.MAX);
				CanLevelUp.gameObject.SetActive( state == CharState.LEVELUP);
				CanEvolveTranscend.gameObject.SetActive( state == CharState.EVOLVE || state == CharState.TRANSCEND);
				
				// Each state fills its own panel: LEVELUP computes the material preview, MAX only
				// refreshes skills, and EVOLVE and TRANSCEND show current and next grade stars
				// with a notice.
				switch( state)
				{
				case CharState.LEVELUP:
					Calc_Material_LvUp( Data);
					break;
				case CharState.MAX:
					Set_SkillSlider( Data);
					break;
				case CharState.EVOLVE:
					CanEvolve.gameObject.SetActive( state == CharState.EVOLVE);
					CanTranscend.gameObject.SetActive( state == CharState.TRANSCEND );
					
					Set_SkillSlider( Data);
					
					CharacterUtils.CharGradeStarSetting( BeforeGrade, Data.charGrade);
					CharacterUtils.CharGradeStarSetting( NextGrade, Data.charGrade + 1);
					// The second format argument is ten times the next grade, e.g. grade 3 gives
					// 40.
					InfoNotice.text = string.Format( Localization.Get("22000054"), Data.MaxLvl, ( Data.charGrade + 1) * 10);
					break;
				case CharState.TRANSCEND:
					CanEvolve.gameObject.SetActive( state == CharState.EVOLVE );
					CanTranscend.gameObject.SetActive( state == CharState.TRANSCEND );
					
					Set_SkillSlider( Data);
					
					CharacterUtils.CharGradeStarSetting( BeforeGrade, Data.charGrade);
					CharacterUtils.CharGradeStarSetting( NextGrade, Data.charGrade + 1);
					InfoNotice.text = string.Format( Localization.Get("22210000"), Data.MaxLvl, ( Data.charGrade + 1) * 10);
					
					break;
				}
				
				// 탭은 키우기로 셋팅
				BasicSkillTap.GetComponent<UIToggle>().optionCanBeNone = true;
				// `optionCanBeNone` is briefly allowed so both tabs can be switched off inside
				// their group. Turning the basic tab back on afterwards fires its change event
				// even if it was already active.
				BasicSkillTap.GetComponent<UIToggle>().value = false;
				BasicSkillTap.GetComponent<UIToggle>().optionCanBeNone = false;
				
				SetSkillTap.GetComponent<UIToggle>().optionCanBeNone = true;
				SetSkillTap.GetComponent<UIToggle>().value = false;
				SetSkillTap.GetComponent<UIToggle>().optionCanBeNone = false;
				
				BasicSkillTap.GetComponent<UIToggle>().value = true;
				
				// Exactly one of the equip and unequip buttons is shown; the grid is repositioned
				// so the visible one is laid out.
				CharEquip.gameObject.SetActive( CharacterUtils.Check_CharState( Data, false) != CharState.EQUIP);
				CharUnequip.gameObject.SetActive( CharacterUtils.Check_CharState( Data, false) == CharState.EQUIP);
				CharHandelGrid.Reposition();
			}
			else
			{
				MainCharCard.gameObject.SetActive( true);
				CharLv.text = string.Empty;
				
				MaxGradeLevel.gameObject.SetActive( false);
				CanLevelUp.gameObject.SetActive( false);
				CanEvolveTranscend.gameObject.SetActive( false);
			}
			break;
		case PageState.LVUP:
			if (isShow)
			{
				MainCharCard.gameObject.SetActive( true);
				MainCharCard.Set( Data);
				CharLv.text = "Lv." + Data.charLevel.ToString();
				
				Set_SkillSlider( Data);
				
				// Resets the preview bar and shows current exp over the level's maximum, e.g. 30
				// of 120 gives 0.25.
				NextLevelSlider2.value = 0;
				CurrLevelSlider2.gameObject.SetActive(true);
				CurrLevelSlider2.value = (float)(Data.charExp) / (float)(Data.MaxExp);
				ExpLabel2.text = String.Format(Localization.Get("22000629"),Data.charExp, Data.MaxExp);
				
				CharState state = CharacterUtils.Check_CharState( Data, true);
				LevelSlider2.gameObject.SetActive( state == CharState.LEVELUP);
				CanLvUpTrn.gameObject.SetActive( state == CharState.LEVELUP);
				MaxLvTrn.gameObject.SetActive( state == CharState.MAX);
				NeedEvolve.gameObject.SetActive( state == CharState.EVOLVE);
				NeedTranscend.gameObject.SetActive( state == CharState.TRANSCEND);
				
				// The children of the can-level-up panel stay hidden until at least one fodder
				// card is picked.
				for (int i = 0; i < CanLvUpTrn.childCount; i++)
				{
					CanLvUpTrn.GetChild(i).gameObject.SetActive(false);
				}

			}
			else
			{
				// Clearing the main slot also drops every fodder pick, because the picks only make
				// sense for a chosen target.
				MainCharCard.gameObject.SetActive( false);
				CharLv.text = string.Empty;
				
				Set_SkillSliderInit( PageState.LVUP);
				
				Use_CharCard_Serial.Clear();
				NGUITools.DestroyChildren(MateCharGrid.transform);
				
				m_ListView.Refresh();
				
				CanLvUpTrn.gameObject.SetActive( false);
				MaxLvTrn.gameObject.SetActive( false);
				NeedEvolve.gameObject.SetActive( false);
				NeedTranscend.gameObject.SetActive( false);
			}
			break;
		}
	}

	#region Select Cell Info
	/// <summary>
	/// Routes a tapped card by page and, on the level-up page, by whether the tap picks the target
	/// or toggles fodder.
	/// </summary>
	private void CardSelect(CharacterData Data)
	{
		switch (_PageState)
		{
		case PageState.BASIC:
		{
			CardSelectBasic( Data);
		}
			break;
		case PageState.LVUP:
		{
			switch(_LvPageState)
			{
			case LvUpPageState.MAIN_CHAR:
				CardSelectLvUp_MainChar( Data);
				break;
			case LvUpPageState.MATERIAL_CHAR:
				CardSelectLvUp_MateChar( Data);
				break;
			}
		}
			break;
		}
	}
	
	/// <summary>
	/// Removes the highlight from the previous selection's cell (when that cell is present),
	/// highlights the new one, and redraws the panel. Each tap replaces the selection.
	/// </summary>
	private void CardSelectBasic( CharacterData Data)
	{
		CharacterCardMiniVP miniTemp = null;
		if( SelectedData != null)
		{
			miniTemp = FindCharacterData (SelectedData.charSerial);
			if( miniTemp != null)
			{
				miniTemp.SelectBasic( false);
			}
		}
		
		SelectedData = Data;
		miniTemp = FindCharacterData (SelectedData.charSerial);
		if( miniTemp != null)
		{
			miniTemp.SelectBasic( true);
		}
		MainCharSetting( Data, true);
	}
	
	private void CardSelectLvUp_MainChar( CharacterData Data)
	{
		CharacterCardMiniVP miniTemp = null;
		
		// Tapping the already-selected target deselects it and returns to target-picking mode.
		if( SelectedData != null && SelectedData.charSerial == Data.charSerial)
		{
			miniTemp = FindCharacterData (SelectedData.charSerial);
			if( miniTemp != null)
			{
				miniTemp.SelectBasic( false);
			}
			SelectedData = null;
			
			MainCharSetting( Data, false);
			_LvPageState = LvUpPageState.MAIN_CHAR;
			return;
		}
		
		if( SelectedData != null)
		{
			miniTemp = FindCharacterData (SelectedData.charSerial);
			if( miniTemp != null)
			{
				miniTemp.SelectBasic( false);
			}
		}
		
		SelectedData = Data;
		miniTemp = FindCharacterData (SelectedData.charSerial);
		if( miniTemp != null)
		{
			miniTemp.SelectBasic( true);
		}
		MainCharSetting( Data, true);
		
		// Only a character below its level cap moves on to fodder picking; a capped one leaves the
		// page waiting for another target.
		if( Data.charLevel < Data.MaxLvl)
		{
			_LvPageState = LvUpPageState.MATERIAL_CHAR;
		}
		else
	    {
			_LvPageState = LvUpPageState.MAIN_CHAR;
		}
		
	}
	
	/// <summary>
	/// Three cases: no target yet (this card becomes the target), the target tapped again (clear
	/// everything), or another card (toggle it as fodder). The fodder case keeps the picks, the
	/// grid copies, the preview and the count label in step.
	/// </summary>
	private void CardSelectLvUp_MateChar( CharacterData Data)
	{
		CharacterCardMiniVP miniTemp = null;
		
		if( SelectedData == null)
		{// 캐릭터가 없을때
			SelectedData = Data;
			
			miniTemp = FindCharacterData( SelectedData.charSerial);
			if( miniTemp != null)
			{
				miniTemp.SelectBasic( true);
			}
			
			
			MainCharCard.gameObject.SetActive( true);
			MainCharCard.Set( Data);
			CharLv.text = "Lv." + Data.charLevel.ToString();
			
			BasicSkillTap.GetComponent<UIToggle>().value = true;
			if( SetSkillTap.gameObject.activeSelf)
			{
				CueTexture.gameObject.SetActive( false);
			}
			
			if( Data.charLevel < Data.MaxLvl)
			{
				_LvPageState = LvUpPageState.MATERIAL_CHAR;
			}
			else
			{
				_LvPageState = LvUpPageState.MAIN_CHAR;
			}
			
			// The panels are chosen from the state, except the max panel, which needs grade 8 at
			// the level cap.
			LevelSlider2.gameObject.SetActive( CharacterUtils.Check_CharState( Data, true) == CharState.LEVELUP || CharacterUtils.Check_CharState( Data, true) == CharState.MAX);
			CanLvUpTrn.gameObject.SetActive( CharacterUtils.Check_CharState( Data, true) == CharState.LEVELUP );
			MaxLvTrn.gameObject.SetActive( Data.charGrade == 8 && Data.charLevel == Data.MaxLvl);
			NeedEvolve.gameObject.SetActive( CharacterUtils.Check_CharState( Data, false) == CharState.EVOLVE);
			NeedTranscend.gameObject.SetActive( CharacterUtils.Check_CharState( Data, false) == CharState.TRANSCEND);
			
			for (int i = 0; i < CanLvUpTrn.childCount; i++)
			{
				CanLvUpTrn.GetChild( i).gameObject.SetActive( false);
			}
			
		}
		else if( SelectedData.charSerial == Data.charSerial)
		{// 선택되어있는 캐릭터를 누를때
			// Clears the target and all fodder: cell highlights, the list, the grid copies and the
			// previews, then returns to target picking.
			miniTemp = FindCharacterData( SelectedData.charSerial);
			if( miniTemp != null)
			{
				miniTemp.SelectBasic( false);
			}
			MainCharCard.gameObject.SetActive( false);
			
			Set_SkillSliderInit( PageState.LVUP);
			
			for( int i = 0 ; i < Use_CharCard_Serial.Count; ++i)
			{
				miniTemp = FindCharacterData( Use_CharCard_Serial[i]);
				if( miniTemp != null)
				{
					miniTemp.SelectLvUp( false);
				}
			}
			Use_CharCard_Serial.Clear();
			
			NGUITools.DestroyChildren(MateCharGrid.transform);
			
			SelectedData = null;
			CharLv.text = string.Empty;
			
			LevelSlider2.gameObject.SetActive( false);
			CanLvUpTrn.gameObject.SetActive( false);
			MaxLvTrn.gameObject.SetActive( false);
			NeedEvolve.gameObject.SetActive( false);
			NeedTranscend.gameObject.SetActive( false);
			
			_LvPageState = LvUpPageState.MAIN_CHAR;
		}
		else
		{// 그 외의 선택되지않은 캐릭터
		 // 선택할 캐릭터가 장착캐릭이면 거름				
			if( CharacterUtils.Check_CharState (Data, false) == CharState.EQUIP)
			{
				// Equipped characters cannot be used as fodder.
				PopupManager.Instant.AddToastMsg(null, Localization.Get("22210012"));
				return;
			}
			
			miniTemp = FindCharacterData( Data.charSerial);
			
			// A null cell means the card is not currently present in the scroll view. Only a card
			// already picked can be handled then: it is removed by serial, since the grid copies
			// are named after serials.
			if( miniTemp == null)
			{/// 어떤경우에도 Mate Char가 존재 해야함
				if( Use_CharCard_Serial.Contains( Data.charSerial))
				{
					Use_CharCard_Serial.Remove(Data.charSerial);
					DestroyImmediate (MateCharGrid.transform.Find(Data.charSerial.ToString()).gameObject);
					
					int nextLv = Calc_Character_LvUp();
					
					if( SelectedData.charLevel < nextLv)
					{
						NextLv2.text = "[368AFFFF]Lv." + nextLv.ToString();
						Set_SkillSlider( SelectedData, nextLv);
					}
					else
					{
						Set_SkillSlider( SelectedData);
					}
					
					if( Use_CharCard_Serial.Count == 0)
					{
						for(int i = 0; i < CanLvUpTrn.childCount ; i ++)
						{
							CanLvUpTrn.GetChild( i).gameObject.SetActive( false);
						}
					}
					
					MateCharGrid.Reposition();
					MateCharScroll.ResetPosition();
					return;
				}
				Debug.Log("miniTemp == null");
				return;
			}
			
			// A level-up highlight alpha of 0 marks an unpicked card, so this branch adds it and
			// the other branch removes it.
			if( miniTemp.LvUpSelect.alpha == 0)
			{
				int nextLv = Calc_Character_LvUp();
				
				// The cap check uses the total from the picks made before this card, so the card
				// that pushes past the cap is still accepted and only later picks are refused. The
				// toast key depends on `PAM.isEnableCharTrans2` and on whether the cap is 70 or
				// 80.
				if( nextLv >= SelectedData.MaxLvl)
				{
					if(LordeTec.PAM.Instant.isEnableCharTrans2())
					{
						if(SelectedData.MaxLvl == 70)
						{
							PopupManager.Instant.AddToastMsg(null, Localization.Get("22210011"));	// 더 초월하고싶으면 초월을 해라ㅡㅡ
						}else
							{
							PopupManager.Instant.AddToastMsg(null, Localization.Get("22210010"));	// 꽉찼어ㅡㅡ
							}
					}else
					{
						if(SelectedData.MaxLvl == 80)
						{
							PopupManager.Instant.AddToastMsg(null, Localization.Get("22210011"));	// 더 초월하고싶으면 초월을 해라ㅡㅡ
						}else
						{
							PopupManager.Instant.AddToastMsg(null, Localization.Get("22210010"));	// 꽉찼어ㅡㅡ
						}
					}
					return;
				}
				
				miniTemp.SelectLvUp( true);
				Use_CharCard_Serial.Add( Data.charSerial);
				
				nextLv = Calc_Character_LvUp();
				
				// After adding, the preview is recomputed. A higher level updates the label and
				// the skill preview; an equal level only updates the label.
				if( SelectedData.charLevel < nextLv)
				{
					NextLv2.text = "[368AFFFF]Lv." + nextLv.ToString();
					Set_SkillSlider( SelectedData, nextLv);
				}
				else if( SelectedData.charLevel == nextLv)
				{
					NextLv2.text = "[368AFFFF]Lv." + nextLv.ToString();
				}
				else
				{
					NextLv2.gameObject.SetActive( false);
					Set_SkillSlider( SelectedData);
				}
				
				// The grid copy is scaled to 0.76 and named with the serial, so removal can find
				// it with `Find`.
				Transform copyN = Instantiate<Transform>( CharPrefab).transform;
				copyN.parent = MateCharGrid.transform;
				copyN.gameObject.SetActive( true);
				
				copyN.localScale = Vector3.one * 0.76f;
				
				copyN.name = Data.charSerial.ToString();
				copyN.GetComponent<CharacterCardMiniVP>().SetCharacterSaleCardVP(Data);
				copyN.GetComponent<CharacterCardMiniVP>().CharData = Data;
				
				MateCharGrid.Reposition();
				MateCharScroll.ResetPosition();
				
				// The first pick reveals the can-level-up panel's children; removals hide them
				// again once the list is empty.
				for (int i = 0; i < CanLvUpTrn.childCount; i++)
				{
					CanLvUpTrn.GetChild(i).gameObject.SetActive(true);
				}
			}
			else
			{
				miniTemp.SelectLvUp( false);
				
				DestroyImmediate (MateCharGrid.transform.Find(Data.charSerial.ToString()).gameObject);
				
				MateCharGrid.Reposition();
				MateCharScroll.ResetPosition();
				
				Use_CharCard_Serial.Remove(Data.charSerial);
				
				int nextLv = Calc_Character_LvUp();
				
				if( SelectedData.charLevel < nextLv)
				{
					NextLv2.text = "[368AFFFF]Lv." + nextLv.ToString();
					Set_SkillSlider( SelectedData, nextLv);
				}
				else
				{
					Set_SkillSlider( SelectedData);
				}
				
				if( Use_CharCard_Serial.Count == 0)
				{
					for(int i = 0; i < CanLvUpTrn.childCount ; i ++)
					{
						CanLvUpTrn.GetChild( i).gameObject.SetActive( false);
					}
				}
			}
			
			// The count label is refreshed after every add or remove in the fodder branch.
			SelCardNum.text = String.Format(Localization.Get("22030103"),Use_CharCard_Serial.Count);
		}
	}
	#endregion
	
	/// <summary>
	/// Its OK only opens the normal confirmation, which in turn sends the request, so careful cases
	/// need two confirmations.
	/// </summary>
	private void Careful_WarningPopup()
	{
		PopupManager.Instant.AddMsgBoxOkCancel( new EventDelegate.Callback( Normal_WarningPopup), null, Localization.Get("22210006"), false, false);
	}

	private void Normal_WarningPopup()
	{
		PopupManager.Instant.AddMsgBoxOkCancel (new EventDelegate.Callback (Confime_LevelUp), null, Localization.Get ("22210007"), false, false);
	}
	
	private void Confime_LevelUp()
	{
		// Refuses a request that carries materials but no character cards; character cards alone
		// or with empty material lists go through.
		if( Use_Material_Serial.Count > 0 && Use_Material_Amount.Count > 0 && Use_CharCard_Serial.Count == 0)
		{
			PopupManager.Instant.AddToastMsg(null, "Not Match OnClick_MaterialLevelUp Info");
			return;
		}

		PopupManager.Instant.AddLoadingScreen(true);
		NetworkSession.Instant.On_rq_char_enhance( SelectedData.charSerial, Use_CharCard_Serial, Use_Material_Serial, Use_Material_Amount);
	}
	
	/// <summary>
	/// Runs when the slider tween ends. It spawns the level-up effect at the bar's fill end, plays
	/// the sound, drops the loading screen and every pick, re-sorts, and then reselects the
	/// refreshed target.
	/// </summary>
	private void End_LevelupAnimation (Vector3 pos)
	{
		if ( _PageState == PageState.BASIC && CurrLevelSlider.GetComponent<TweenSlider>() != null) 
		{
			CurrLevelSlider.GetComponent<TweenSlider>().onFinished.Clear();
		}
		
		if ( _PageState == PageState.LVUP && CurrLevelSlider2.GetComponent<TweenSlider>() != null)
		{
			CurrLevelSlider2.GetComponent<TweenSlider>().onFinished.Clear();
		}
		
		// Effect 가져오기 , 정해진 스킬이 있으면 그걸쓰고 아니면 묶음스킬을 씀 캐릭터별로 int형 하나 더파야함
		Transform obj = ((GameObject)Instantiate(FX_Levelup)).transform;
		
		// Root 지정
		obj.parent = _PageState == PageState.BASIC ? CurrLevelSlider.transform : CurrLevelSlider2.transform;
		// The effect is parented to the active page's current slider, so the tween's position is
		// local to that bar.
		obj.localScale = Vector3.one;
		
		// 위치 지정 argu로
		obj.localPosition = pos;
		
		obj.gameObject.SetActive(true);
		
		// queue 지정 A상태 queue 보다 높게
		int newQueue = 0;
		// Each renderer in the effect gets a queue 5 above the slider's draw call, so the effect
		// draws over the bar. If the slider has no sprite, the queue is 0.
		if ( _PageState == PageState.BASIC)
		{
			if ( CurrLevelSlider.GetComponent<UISprite>() != null)
			{
				newQueue = CurrLevelSlider.GetComponent<UISprite>().drawCall.finalRenderQueue + 5;
			}
			
		}
		else
		{
			if ( CurrLevelSlider2.GetComponent<UISprite>() != null)
			{
				newQueue = CurrLevelSlider2.GetComponent<UISprite>().drawCall.finalRenderQueue + 5;
			}
		}
		
		List<Renderer> result = new List<Renderer>();
		GlobalUtility.FindAllRendererTransform( obj, result);

		foreach( Renderer r in result)
		{
			if( r.material != null)
			{
				r.material.renderQueue = newQueue;
			}
		}
		
		// The effect object removes itself after 2 seconds.
		Destroy(obj.gameObject, 2.0f);
		
		MonoSingleton<JukeBox>.Instant.Play(UIDefine.SFX_CueLvlUpEnd, false);
		
		PopupManager.Instant.HideLoadingScreen();
		Use_Material_Serial.Clear ();
		Use_Material_Amount.Clear ();
		Use_CharCard_Serial.Clear();	

		SelCardNum.text = String.Format(Localization.Get("22030103"),Use_CharCard_Serial.Count);		
		
		m_ListView.Refresh();
		NGUITools.DestroyChildren (MateCharGrid.transform);
		MateCharGrid.Reposition ();
		MateCharScroll.ResetPosition();
		
		// Re-sorting rebuilds the list from the updated model, and the reference below is then
		// swapped for the new `NetData` entry, so stale level and exp are not shown.
		SortCharacters (sortState);
		
		if ( SelectedData != null && NetData.Instant.MyCharacterData.ContainsKey( SelectedData.charSerial))
		{
			SelectedData = NetData.Instant.MyCharacterData[ SelectedData.charSerial];
		}

		// The preview is recomputed for the active page before `CardSelect` redraws it with the
		// fresh data.
		switch(_PageState)
		{
		case PageState.BASIC:
			if ( SelectedData != null)
				Calc_Material_LvUp( SelectedData);
			break;
		case PageState.LVUP:
			Calc_Character_LvUp();
			break;
		}
		
		if ( SelectedData != null)
			CardSelect( NetData.Instant.MyCharacterData[SelectedData.charSerial]);
	}
	

	/// <summary>
	/// Plans how many of the three material tiers to use to reach the level cap, highest tier
	/// first. It stores the plan in the material lists, simulates the levels gained, and fills the
	/// sliders, the material counts and the set-effect panel.
	/// </summary>
	private void Calc_Material_LvUp(CharacterData Data)
	{
		long NextLv_TotalExp = 0;
		long NeedRemainExp = 0;
		long CurTotalExp = 0;
		long RemainExp = 0;
		long SetLevel = 0;
		
		Use_Material_Serial.Clear();
		Use_Material_Amount.Clear();
		
		// Starts from the exp still needed to reach the cap and counts down as items are taken.
		NextLv_TotalExp = NeedRemainExp = CharacterUtils.GetRemainingMaxLvlExp(Data);
		
		int[] materialCounts = {InventoryModel.MaterialCount( CharacterUtils.CharUseMaterialIndex( Data.CharacterType, 1)),
			InventoryModel.MaterialCount( CharacterUtils.CharUseMaterialIndex( Data.CharacterType, 2)),
			InventoryModel.MaterialCount( CharacterUtils.CharUseMaterialIndex( Data.CharacterType, 3))};
		
		int[] needMat = new int[3];
		
		// Takes items from tier 3 down to tier 1 until the need is covered. With 1000 needed, one
		// tier-3 item worth 500 and ten tier-2 items worth 100, it uses 1 + 5 items and `needMat`
		// becomes [0,5,1].
		for( int c = materialCounts.Length - 1 ; c >= 0 ; --c)
		{
			// ID
			BS_MATERIAL material = TableUtil.materialTable(CharacterUtils.CharUseMaterialIndex( Data.CharacterType, c + 1));
			// 아이템당 경험치
			long mat_Exp = material.Param1;
			
			for( int j = 0; j < materialCounts[c] && NeedRemainExp > 0; j++)
			{//사용수만큼
				NeedRemainExp -= mat_Exp;
				
				if( NeedRemainExp <= 0)
				{// 최대 렙까지
					needMat[c] = j + 1;
					break;
				}
				needMat[c] = j + 1;
			}
			
			// Only tiers actually used go into the parallel lists, so their order is tier 3, then
			// 2, then 1.
			if( needMat[c] > 0 )
			{
				Use_Material_Serial.Add( InventoryModel.MyMaterialsIndex[material.index].Serial);
				Use_Material_Amount.Add( needMat[c]);
			}
			CurTotalExp += mat_Exp * needMat[c];
		}

		// If the need reached zero, the items cover the cap. Otherwise the gained exp is spent
		// level by level below.
		RemainExp = CurTotalExp;
		if( NeedRemainExp <= 0)
		{// 아이템으로 레벨만렙
			SetLevel = Data.MaxLvl;
		}
		else
		{// 아이템으로 레벨을 못올릴때
		    
			int NextLv_RemainExp = CharacterUtils.GetNextLvlExp(Data) - (int)(Data.charExp);
			
			// At level 5 with 50 needed for level 6, 120 gained and a next cost of 100: the first
			// step leaves 70 at level 6, and 70 < 100 then stops at level 6 with 70 left.
			for( int i = Data.charLevel + 1; i <= Data.MaxLvl; ++i)
			{
				long comp = RemainExp - NextLv_RemainExp;

				if( comp > 0)
				{
					RemainExp -= NextLv_RemainExp;
					SetLevel = i;
				}
				else
				{
					if ( comp == 0)
					{
						RemainExp -= NextLv_RemainExp;
						SetLevel = i;
						break;
					}

					// Too little exp for the next step keeps the last level fully paid for. An
					// exact match counts as reaching level i with nothing left.
					SetLevel = i - 1;
					break;
				}
				
				//레벨이 늘어났을때 해줘야함
				NextLv_RemainExp = TableUtil.charLvlExp[Data.tableLvlUp.LvlUp_ID][i];
			}
		}
		
		
		// The next-level label and arrow appear only when some material exp would be used.
		NextLv.gameObject.SetActive(CurTotalExp > 0);
		LvArrow.gameObject.SetActive(CurTotalExp > 0);
		
		NextLv.text = "[368AFFFF]Lv." + SetLevel.ToString();
		
		// With no level gain, both bars share the level's maximum exp: the current bar shows owned
		// exp, the preview shows owned plus gained. With a gain, only the preview shows the
		// leftover over the new level's cost, or a full bar at the cap.
		if( SetLevel - Data.charLevel <= 0)
		{
			CurrLevelSlider.gameObject.SetActive(true);
			NextLevelSlider.gameObject.SetActive(true);

			long nextExp = CurTotalExp + Data.charExp; 
			CurrLevelSlider.value = (float)(Data.charExp) / ((float)( Data.MaxExp));
			NextLevelSlider.value = (float)(nextExp) / ((float)( Data.MaxExp));
			
			ExpLabel.text = String.Format(Localization.Get("22000629"),nextExp, Data.MaxExp);

		}
		else
		{
			CurrLevelSlider.gameObject.SetActive(false);
			NextLevelSlider.gameObject.SetActive(true);
			
			if(SetLevel == Data.MaxLvl)
			{
				NextLevelSlider.value = 1;
				ExpLabel.text = String.Format(Localization.Get("22000629"),Data.MaxExp, Data.MaxExp);
			}
			else
			{
				NextLevelSlider.value = (float)(RemainExp) / (float)(TableUtil.charLvlExp[Data.tableLvlUp.LvlUp_ID][(int)SetLevel]);
				ExpLabel.text = String.Format(Localization.Get("22000629"),RemainExp, TableUtil.charLvlExp[Data.tableLvlUp.LvlUp_ID][(int)SetLevel]);
			}
		}
		
		//재료 플러스 이미지
		for (int i = 0; i < ExpItems.Length; ++i)
		{
			// `ExpItems[i]`, `needMat[i]` and material tier i + 1 line up. The amount label shows
			// planned use against owned count, with 0 owned when the inventory lacks that
			// material.
			ExpItems[i].Find("Type").GetComponent<UISprite>().spriteName = CharacterUtils.CharacterTypeSprite( Data);
			ExpItems[i].Find("Material").GetComponent<UISprite>().spriteName = CharacterUtils.CharMaterialSpriteByType( Data, i + 1);
			
			// 재료로 쓴 아이디
			int Mat_id = CharacterUtils.CharUseMaterialIndex((CharacterType) Data.charType, i + 1);
			
			
			if( InventoryModel.MyMaterialsIndex.ContainsKey(Mat_id))
			{
				ExpItems[i].Find("Amount").GetComponent<UILabel>().text = String.Format( Localization.Get("22000629"),
				                                                                         needMat[i], InventoryModel.MaterialCount(Mat_id));
			}
			else
			{
				ExpItems[i].Find("Amount").GetComponent<UILabel>().text = String.Format( Localization.Get("22000629"),
				                                                                        needMat[i], 0);
			}
		}
		Set_SkillSlider ( Data, (int) SetLevel);
		


		// The set-effect tab is shown only for characters whose table row enables it.
		SetSkillTap.gameObject.SetActive( TableUtil.CharacterTable( SelectedData).Use_Set_Effect);
		SetSkillTap.GetComponent<UIToggle>().value = false;
		
		if( TableUtil.CharacterTable( SelectedData).Use_Set_Effect)
		{
			BS_CHAR mine = TableUtil.CharTable( SelectedData.charIndex);
			BS_SETEFFECT set = TableUtil.SetEffect( TableUtil.CharacterTable( SelectedData).Set_Effect_Index);
			CueData milestone = CueModel.CreateLibraryCueData( TableUtil.cueTable( mine.Set_Effect_Cue), 3);
			
			if( mine == null || set == null)
			{
				SetSkillTap.gameObject.SetActive( false);
				SetSkillTap.GetComponent<UIToggle>().value = false;
				return;
			}
			
			string Comp = String.Empty;
			string ment = set.desc_Num.ToString();
			string cuename = TableUtil.cueTable( mine.Set_Effect_Cue).cue_Name.ToString();
			
			switch( set.Effect_type)
			{
			default:
				SetSkillTap.gameObject.SetActive( false);
				SetSkillTap.GetComponent<UIToggle>().value = false;
				break;
			case 1:
				Comp = Localization.Get("22010050");
				break;
			case 2:
				Comp = Localization.Get("22010051");
				break;
			}
			
			// The percentage is `100 * Param1 / 1000`, e.g. a `Param1` of 250 gives 25.
			SetInfo.text = String.Format( Localization.Get(ment), Localization.Get(cuename), Comp, (100 * set.Param1 / 1000));
			
			// for setting use
			NGUITools.DestroyChildren( CueTexture.transform);
			CueTexture.mainTexture = CueUtils.CueTexture(milestone);
			
			CueUtils.AddCueEffect ( CueTexture.transform, TableUtil.EvolutionTable ( milestone.CueIndex, milestone.Grade));
		}
		
	}
	
	/// <summary>
	/// Adds up the exp from the picked fodder characters, works out the level the target would
	/// reach, and updates the level-up page's bars. Returns that level, or 0 when no target is
	/// selected; callers compare it with the target's current level.
	/// </summary>
	private int Calc_Character_LvUp()
	{
		if( SelectedData == null)
		{
			return 0;
		}
		
		int NextLv_RemainExp = CharacterUtils.GetRemainingMaxLvlExp(SelectedData);
		
		int SetLevel = 0;
		long CurTotalExp = 0;
		long RemainExp = 0;
		
		for (int i = 0; i < Use_CharCard_Serial.Count; ++i)
		{
			long tempExp = 0;
			CharacterData miniTemp = NetData.Instant.MyCharacterData[Use_CharCard_Serial[i]];
			// A fodder card gives its accumulated exp up to the level below its own, scaled by the
			// same-character or different-character rate and floored. A level-1 card gives none of
			// this part.
			if( miniTemp.charLevel > 1)
			{
				tempExp += CharacterUtils.GetAccLvlExp( miniTemp, miniTemp.charLevel - 1);
			}
			
			if (SelectedData.charIndex == miniTemp.charIndex)
			{
				tempExp = (long)Mathf.Floor(tempExp * UIDefine.EqualCharExpRate);
			}
			else
			{
				tempExp = (long)Mathf.Floor(tempExp * UIDefine.DiffCharExpRate);
			}
			
			long defaultExp;
			
			if ( SelectedData.charIndex == miniTemp.charIndex)
			{
				defaultExp =  TableUtil.CharEvolutionTable( miniTemp).DefaultExp;
			}
			else
			{
				// The base exp from the evolution table counts in full for the same character. For
				// a different character it is scaled by the ratio of the two rates.
				defaultExp = (long)Mathf.Floor( TableUtil.CharEvolutionTable( miniTemp).DefaultExp * UIDefine.DiffCharExpRate / UIDefine.EqualCharExpRate);
			}
			
			CurTotalExp += tempExp + defaultExp;
		}
		
		// 최대 수치를 넘지않음 
		if( CurTotalExp - NextLv_RemainExp >= 0)
		{
			// If the total covers all the exp remaining to the cap, the target is set to the cap
			// with no leftover.
			SetLevel = SelectedData.MaxLvl;
			RemainExp = 0;
		}
		else
		{
			// `NextLv_Exp` is a running cumulative cost, unlike the per-level cost in
			// `Calc_Material_LvUp`, so each comparison is against the total exp needed to reach
			// level i.
			int NextLv_Exp = CharacterUtils.GetNextLvlExp(SelectedData) - (int)(SelectedData.charExp);
			BS_CHAR chart = TableUtil.CharTable(SelectedData.charIndex);
			for( int i = SelectedData.charLevel + 1; i <= SelectedData.MaxLvl ; i++)
			{
				long comp = CurTotalExp - NextLv_Exp;
				if( comp > 0)
				{
					SetLevel = i;
					RemainExp = comp;
				}
				else
				{
					if( comp == 0)
					{
						SetLevel = i;
						RemainExp = comp;
						break;
					}
					
					SetLevel = i - 1;
					// The leftover is the total minus the cumulative cost up to `SetLevel`. At
					// level 5 with costs 50 then 100 and 120 gained, this gives 120 - (150 - 100)
					// = 70 at level 6.
					RemainExp = CurTotalExp - (NextLv_Exp - TableUtil.charLvlExp[chart.LvlUp_ID][SetLevel]);
					break;
				}
				
				NextLv_Exp += TableUtil.charLvlExp[chart.LvlUp_ID][i];
			}
		}
		
		// The bar layout mirrors `Calc_Material_LvUp`: no gain shows the current and combined
		// bars; a gain shows only the preview bar.
		if( SetLevel - SelectedData.charLevel <= 0)
		{
			CurrLevelSlider2.gameObject.SetActive(true);
			NextLevelSlider2.gameObject.SetActive(true);
			
			long nextExp = CurTotalExp + SelectedData.charExp; 
			CurrLevelSlider2.value = (float)(SelectedData.charExp)/((float)( SelectedData.MaxExp));
			NextLevelSlider2.value = (float)(nextExp)/((float)( SelectedData.MaxExp));
			
			ExpLabel2.text = String.Format(Localization.Get("22000629"),nextExp, SelectedData.MaxExp);
		}
		else
		{
			CurrLevelSlider2.gameObject.SetActive(false);
			NextLevelSlider2.gameObject.SetActive(true);
			
			if(SetLevel == SelectedData.MaxLvl)
			{
				NextLevelSlider2.value = 1;
				ExpLabel2.text = String.Format(Localization.Get("22000629"),TableUtil.charLvlExp[SelectedData.tableLvlUp.LvlUp_ID][SetLevel], TableUtil.charLvlExp[SelectedData.tableLvlUp.LvlUp_ID][SetLevel]);
			}
			else
			{
				NextLevelSlider2.value = (float)(RemainExp)/(float)(TableUtil.charLvlExp[SelectedData.tableLvlUp.LvlUp_ID][SetLevel]);
				ExpLabel2.text = String.Format(Localization.Get("22000629"),RemainExp, TableUtil.charLvlExp[SelectedData.tableLvlUp.LvlUp_ID][SetLevel]);
			}
		}
		return SetLevel;
	}

	private void RefreshList()
	{
		m_ListView.Refresh ();
	}

	#region Set Skill Slider
	/// <summary>
	/// Blanks the skill names, descriptions and gauges for one page, using the page's numeric value
	/// as the array index.
	/// </summary>
	private void Set_SkillSliderInit (PageState state)
	{
		int index = (int)(state);
		
		LuckySkillType[index].text = String.Empty;
		LuckySkillExplan[index].text = String.Empty;
		LuckyCurr[index].value = 0;
		LuckyNext[index].value = 0;
		
		PassiveSkillType[index].text = String.Empty;
		PassiveSkillExplan[index].text = String.Empty;
		PassiveCurr[index].value = 0;
		PassiveNext[index].value =0;
	}
	
	/// <summary>
	/// Passes 0 as the next level, so the comparison below always takes the current-only branch and
	/// both "next" gauges are cleared.
	/// </summary>
	private void Set_SkillSlider(CharacterData Data)
	{
		Set_SkillSlider (Data, 0);
	}
	
	private void Set_SkillSlider(CharacterData Data, int NextLv)
	{
		int index = (int)(_PageState);
		
		// When a higher level is previewed, one entry from `CharacterUtils.Clone` gets the new
		// level and another keeps the current one. The current gauges come from the unchanged
		// entry and the next gauges from the raised one.
		if ( Data.charLevel < NextLv )
		{
			CharacterData testNext = CharacterUtils.Clone(Data);
			CharacterData testCur = CharacterUtils.Clone(Data);
			
			testNext.charLevel = NextLv;
			
			CharacterUtils.GetCharActiveSkill(testCur);
			CharacterUtils.GetCharPassiveSkill(testCur);
			
			LuckySkillType[index].text = testCur.ActiveSkill.Name;
			LuckySkillExplan[index].text = CharacterUtils.GetCharSkillInfo( testNext, testNext.charLevel, true, ( ( ( NextLv != 0) && ( testNext.charLevel <= testNext.MaxLvl)) ? true : false));
			LuckyCurr[index].value = CharacterUtils.GetCharActiveSkill( testCur).GaugeValue;
			LuckyNext[index].value = CharacterUtils.GetCharActiveSkill( testNext).GaugeValue;
			
			PassiveSkillType[index].text = testCur.PassiveSkill.Name;
			PassiveSkillExplan[index].text = CharacterUtils.GetCharSkillInfo( testNext, testNext.charLevel, false, ( ( ( NextLv != 0) && ( testNext.charLevel <= testNext.MaxLvl)) ? true : false));
			PassiveCurr[index].value = CharacterUtils.GetCharPassiveSkill( testCur).GaugeValue;
			PassiveNext[index].value = CharacterUtils.GetCharPassiveSkill( testNext).GaugeValue;
		}
		else
		{
			CharacterData test = CharacterUtils.Clone(Data);
			
			LuckySkillType[index].text = test.ActiveSkill.Name;
			LuckySkillExplan[index].text = CharacterUtils.GetCharSkillInfo( test, test.charLevel, true, ( ( test.charLevel != 0 ) && ( test.charLevel <= test.MaxLvl)) ? true : false);
			LuckyCurr[index].value = test.ActiveSkill.GaugeValue;
			LuckyNext[index].value = 0;
			
			PassiveSkillType[index].text = test.PassiveSkill.Name;
			PassiveSkillExplan[index].text = CharacterUtils.GetCharSkillInfo( test, test.charLevel, false, ( ( test.charLevel != 0 ) && ( test.charLevel <= test.MaxLvl)) ? true : false);
			PassiveCurr[index].value = test.PassiveSkill.GaugeValue;
			PassiveNext[index].value = 0;
		}
		
		// The set-effect panel is built from `SelectedData`, not from the `Data` argument, so it
		// always describes the selected character.
		SetSkillTap.gameObject.SetActive( TableUtil.CharacterTable( SelectedData).Use_Set_Effect);
		
		if( TableUtil.CharacterTable( SelectedData).Use_Set_Effect)
		{
			BS_CHAR mine = TableUtil.CharTable( SelectedData.charIndex);
			BS_SETEFFECT set = TableUtil.SetEffect( TableUtil.CharacterTable( SelectedData).Set_Effect_Index);
			CueData milestone = CueModel.CreateLibraryCueData( TableUtil.cueTable( mine.Set_Effect_Cue), 3);
			
			if( mine == null || set == null)
			{
				SetSkillTap.gameObject.SetActive( false);
				return;
			}
			
			string Comp = String.Empty;
			string ment = set.desc_Num.ToString();
			string cuename = TableUtil.cueTable( mine.Set_Effect_Cue).cue_Name.ToString();
			
			switch( set.Effect_type)
			{
			default:
				SetSkillTap.gameObject.SetActive( false);
				break;
			case 1:
				Comp = Localization.Get("22010050");
				break;
			case 2:
				Comp = Localization.Get("22010051");
				break;
			}
			
			SetInfo.text = String.Format( Localization.Get(ment), Localization.Get(cuename), Comp, (100 * set.Param1 / 1000));
			
			// for setting use
			NGUITools.DestroyChildren( CueTexture.transform);
			CueTexture.mainTexture = CueUtils.CueTexture(milestone);

			CueUtils.AddCueEffect ( CueTexture.transform, TableUtil.EvolutionTable ( milestone.CueIndex, milestone.Grade));
		}
	}
	#endregion
	
	/// <summary>
	/// Switches pages and discards all picks and planned materials, so nothing from one page's flow
	/// carries into the other. It then reselects or clears the target to suit the new page.
	/// </summary>
	private void Set_MainPage(PageState pageState)
	{
		
		_PageState = pageState;
		
		BasicPage.gameObject.SetActive(_PageState == PageState.BASIC);
		LvUpPage.gameObject.SetActive(_PageState == PageState.LVUP);
		
		// Every cell's level-up highlight is hidden directly by child name; the pick list is
		// cleared just below.
		for (int i = 0; i < CharScrollView.transform.childCount; i++)
		{
			CharScrollView.transform.GetChild(i).Find("LvUpSelect").GetComponent<UISprite>().alpha = 0;
		}
		
		Use_Material_Serial.Clear ();
		Use_Material_Amount.Clear ();
		Use_CharCard_Serial.Clear();
		
		NGUITools.DestroyChildren (MateCharGrid.transform);
		
		switch (_PageState)
		{
		// The basic page keeps the current target, falls back to the first card, or blanks its
		// panels when the list is empty.
		case PageState.BASIC:
		{
			if( SelectedData != null)
			{
				CardSelect(SelectedData);
			}
			else
			{
				if (CharScrollView.transform.childCount != 0)
				{
					OnClick_CharacterCard(CharScrollView.transform.GetChild(0));
				}
				else
				{
					Set_SkillSliderInit(PageState.BASIC);
					MaxGradeLevel.gameObject.SetActive( false);
					CanLevelUp.gameObject.SetActive( false);
					CanEvolveTranscend.gameObject.SetActive( false);
				}
			}
		}
			break;
		case PageState.LVUP:
		{
			SelCardNum.text = String.Format(Localization.Get("22030103"),Use_CharCard_Serial.Count);	
			
			if( SelectedData == null)
			{
				return;
			}
			
			// A target already at its level cap cannot take fodder, so entering the level-up page
			// deselects it and waits for a new target.
			if( SelectedData.charLevel == SelectedData.MaxLvl)
			{
				MainCharCard.gameObject.SetActive( false);
				
				Set_SkillSliderInit( PageState.LVUP);
				
				CharLv.text = string.Empty;
				
				CanLvUpTrn.gameObject.SetActive( false);
				MaxLvTrn.gameObject.SetActive( false);
				NeedEvolve.gameObject.SetActive( false);
				NeedTranscend.gameObject.SetActive( false);
				
				for( int i = 0 ; i < CanLvUpTrn.childCount; ++i)
				{
					CanLvUpTrn.GetChild( i).gameObject.SetActive( false);
				}
				
				CharacterCardMiniVP miniTemp = FindCharacterData( SelectedData.charSerial);
				if( miniTemp != null)
				{
					miniTemp.SelectBasic( false);
				}
				SelectedData = null;
				_LvPageState = LvUpPageState.MAIN_CHAR;
			}
			else
			{
				// A target below its cap stays selected, with its panels and bars set for the
				// level-up page, and fodder picking begins.
				Set_SkillSlider(SelectedData);
				
				CharState state = CharacterUtils.Check_CharState( SelectedData, true);
				CanLvUpTrn.gameObject.SetActive( state == CharState.LEVELUP);
				
				if( state == CharState.LEVELUP)
				{
					LevelSlider2.gameObject.SetActive( true);
				}
				
				MaxLvTrn.gameObject.SetActive( SelectedData.charGrade == 8 && SelectedData.charLevel == SelectedData.MaxLvl);
				
				state = CharacterUtils.Check_CharState( SelectedData, false);
				NeedEvolve.gameObject.SetActive( state == CharState.EVOLVE);
				NeedTranscend.gameObject.SetActive( state == CharState.TRANSCEND );
				
				for (int i = 0; i < CanLvUpTrn.childCount; i++)
				{
					CanLvUpTrn.GetChild(i).gameObject.SetActive(false);
				}
				
				LevelSlider2.gameObject.SetActive( true);
				CurrLevelSlider2.gameObject.SetActive( true);
				
				Calc_Character_LvUp();
				
				_LvPageState = LvUpPageState.MATERIAL_CHAR;                       
			}
			
			NGUITools.DestroyChildren(MateCharGrid.transform);
			MateCharGrid.Reposition();
			MateCharScroll.ResetPosition();
		}
			break;
		}
	}
	
	/// <summary>
	/// List-view callback that binds row `index` of the sorted model list to a reused cell. It
	/// restores both highlights from `SelectedData` and the pick list, so reused cells never keep
	/// another row's marks.
	/// </summary>
	public void UpdateCharList( int index, GameObject go) 
	{
		CharacterCardMiniVP miniTemp = go.GetComponent<CharacterCardMiniVP>();
		
		CharacterData tempData = Model.currMyCharacterData[ index];
		
		miniTemp.SetCharacterSaleCardVP( tempData);
		miniTemp.CharData = tempData;
		
		if ( SelectedData != null && SelectedData.charSerial == miniTemp.CharData.charSerial)
		{
			miniTemp.SelectBasic( true);
		}
		else
		{
			miniTemp.SelectBasic( false);
		}
		
		if ( Use_CharCard_Serial.Contains( tempData.charSerial))
		{
			miniTemp.SelectLvUp( true);
		}
		else
		{
			miniTemp.SelectLvUp( false);
		}
	}
	
	/// <summary>
	/// Reports the row count to the list view; it must match the list `UpdateCharList` reads.
	/// </summary>
	public int GetCharListCount()
	{
		return Model.currMyCharacterData.Count;
	}
	
	/// <summary>
	/// Ignored while the view is inactive. A default reply comes from an enhance request and starts
	/// the bar tween; an equip reply redraws the main panel, resets the flag and re-sorts so the
	/// equipped characters move to the front.
	/// </summary>
	public void NET_RS_CHAR_LOAD_END( rs_char_load_end Protocol)
	{
		if (false == IsActive)
			return;

		switch( rq_action)
		{
		case RQ_ACTION.DEFAULT:
			Show_LevelupAnimaion ();
			break;
		case RQ_ACTION.RQ_EQUIP:
			MainCharSetting( SelectedData, true);
			rq_action = RQ_ACTION.DEFAULT; 
			SortCharacters( sortState);
			m_ListView.Refresh();
			break;
		}
	}

	/// <summary>
	/// Ignored while inactive. Otherwise the target is reselected with its refreshed data, which
	/// assumes `SelectedData` is set.
	/// </summary>
	public void NET_RS_CHAR_UPGRADE( rs_char_upgrade Protocol )
	{
		if (false == IsActive)
			return;
	
		CardSelect( NetData.Instant.MyCharacterData[SelectedData.charSerial]);
	}

	#region Comparison

	private static Comparison<CharacterData> lo;
	#endregion
}
