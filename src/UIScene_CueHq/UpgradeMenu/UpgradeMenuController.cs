/*
 * Runs the cue upgrade screen. The constructor binds the view's buttons and the server-response
 * events, and Unsubscribe detaches the same event handlers. InitData reads the current cue from
 * the shared UpgradeMenu model and redraws one of two panels: the level-up panel, where material
 * cards feed experience, or the grade-up panel, where other cues are consumed. Which panel shows
 * depends on whether the level has reached Grade*10. Autofill picks materials, PreviewLvlUp
 * projects the result, and the click handlers send enhance or upgrade requests behind a loading
 * screen that the response handlers hide before redrawing. After a level-up,
 * doNotUpdateWhileExpBarAnimationActive stops InitData from overwriting the stepped experience-bar
 * animation until OnFinish clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LordeTec;

public class UpgradeMenuController : AnimatedController
{
	/// <summary>
	/// View holding every widget this controller drives; set once in the constructor.
	/// </summary>
	private UpgradeMenuVP VP;
	/// <summary>
	/// Shared model that supplies the cue being upgraded and receives the not-enough-material
	/// details for its popup.
	/// </summary>
	private UpgradeMenuModel Data;
	CuePartUpgradePopupModel cuePartUpgradePopupData;

	/// <summary>
	/// Captured once, before any tween runs, and reused as the start of the move-in tween and the
	/// end of the move-out tween.
	/// </summary>
	Vector3 upgradeFromPos;

	const float AnimationDuration = .3f;

	/// <summary>
	/// Set by ExpBarAnimation and cleared by OnFinish, ShowView and HideView. While it is set,
	/// InitData leaves the level labels, stat buttons and bar alone, and the remove-part, autofill
	/// and level-up clicks are ignored.
	/// </summary>
	public bool doNotUpdateWhileExpBarAnimationActive = false;

	/// <summary>
	/// Every ReferenceManager and network subscription made here has a matching removal in
	/// Unsubscribe, so a new handler should be added in both places.
	/// </summary>
	public UpgradeMenuController(UpgradeMenuVP vp)
	{		
		ReferenceManager.UpgradePartData += UpgradePart;
		ReferenceManager.CueEnhanceDataProcessed += CueLevelUp;
		ReferenceManager.CueUpgradeData += CueUpgrade;
		ReferenceManager.CueDeconstructData += DisassembledCue;

		VP = vp;
		upgradeFromPos = VP.UpgradeAnimation.from;

		foreach (var btn in VP.UpgradeButtons()) {
			btn.Clicked += OnClickCuePartUpgradeButton;
		}

		VP.SellButton.Clicked += OnClickDisassembleCue;
		VP.DefaultSellButton.Clicked += OnClickDisassembleCue;
		
		// Both loops assume exactly three part slots and three cue slots; each slot starts hidden.
		for (int i = 0; i < 3; ++i) {
			VP.PartImageButtons()[i].Hide();
			VP.PartImageButtons()[i].RemoveButton.Clicked += OnClickRemoveParts;
		}
		for (int i = 0; i < 3; ++i) {
			VP.CueImageButtons()[i].Hide();
			VP.CueImageButtons()[i].RemoveButton.Clicked += OnClickRemoveCue;
		}

		VP.LevelUpButton.Clicked += OnClickCueLvlUp;
		VP.CueUpgradeButton.Clicked += OnClickCueUpgrade;

		VP.GradeButton.Clicked += OnClickViewGradeInfo;
		VP.DefaultGradeButton.Clicked += OnClickViewGradeInfo;

		VP.AutoFillButton.Clicked += OnClickAutofill;

		VP.CueInfoButton.Clicked += OnClickCueInfo;
		VP.LegendaryButton.Clicked += OnClickCueInfo;
		VP.ArenaButton.Clicked += OnClickCueInfo;
		VP.ArenaLegendaryButton.Clicked += OnClickCueInfo;

		VP.TranscendButton.Clicked += OnClickTranscendButton;

		Data = UIModelManager.UpgradeMenu;
		cuePartUpgradePopupData = UIModelManager.CuePartUpgradePopupModel;

		// The network events are bound only when a session verifies, and Unsubscribe applies the
		// same check before removing them.
		if (NetworkSession.Verify()) {
			NetworkSession.Instant.Event.rs_cue_slot_open_event += NET_RS_CUE_SLOT_OPEN;
			NetworkSession.Instant.Event.rs_cue_slot_set_event += NET_RS_CUE_SLOT_SET;
		}
	}

	public override void Unsubscribe()
	{
		ReferenceManager.UpgradePartData -= UpgradePart;
		ReferenceManager.CueEnhanceDataProcessed -= CueLevelUp;
		ReferenceManager.CueUpgradeData -= CueUpgrade;
		ReferenceManager.CueDeconstructData -= DisassembledCue;

		if (NetworkSession.Verify()) {
			NetworkSession.Instant.Event.rs_cue_slot_open_event -= NET_RS_CUE_SLOT_OPEN;
			NetworkSession.Instant.Event.rs_cue_slot_set_event -= NET_RS_CUE_SLOT_SET;
		}

		base.Unsubscribe();
	}

	/// <summary>
	/// Clears the flag before base.ShowView, so a flag left set by an interrupted animation cannot
	/// block the redraw.
	/// </summary>
	public override void ShowView()
	{
		VP.Show();
		doNotUpdateWhileExpBarAnimationActive = false;

		base.ShowView();
	}



	/// <summary>
	/// Closes the menu whenever a deconstruct response arrives; the response content is not
	/// inspected.
	/// </summary>
	void DisassembledCue(rs_cue_deconstruct data)
	{
		HideView();
	}

	public override void HideView()
	{
		// Guards against a second hide, which would restart the move-out tween.
		if (!IsActive) return;

		base.HideView();

		doNotUpdateWhileExpBarAnimationActive = false;
	}

	/// <summary>
	/// Slides the panel from upgradeFromPos to the origin over AnimationDuration (0.3 s);
	/// AfterMoveIn does nothing.
	/// </summary>
	protected override void MoveInAnimation()
	{
		base.MoveInAnimation();

		TweenUtils.Set(VP.UpgradeAnimation, upgradeFromPos, Vector3.zero, AnimationDuration, UITweener.Method.EaseInOut);
		EventDelegate.Set(VP.UpgradeAnimation.onFinished, AfterMoveIn);
	}

	/// <summary>
	/// Reverse slide; VP.Hide runs only in AfterMoveOut, so the panel stays visible until the tween
	/// finishes.
	/// </summary>
	protected override void MoveOutAnimation()
	{
		base.MoveOutAnimation();

		TweenUtils.Set(VP.UpgradeAnimation, Vector3.zero, upgradeFromPos, AnimationDuration, UITweener.Method.EaseOut);
		EventDelegate.Set(VP.UpgradeAnimation.onFinished, AfterMoveOut);
	}

	void AfterMoveIn()
	{

	}

	void AfterMoveOut()
	{
		VP.Hide();
	}


	/// <summary>
	/// Clears Selected on every owned cue, releasing the marks AutofillCueUpgrade placed on
	/// material cues.
	/// </summary>
	protected override void ResetData ()
	{
		base.ResetData ();

		foreach (var cueBase in CueModel.MyCueData.Values){
			cueBase.Selected = false;
		}
	}

	/// <summary>
	/// A result of 0 means success and triggers a redraw; any other result only removes the loading
	/// screen.
	/// </summary>
	void UpgradePart(rs_cue_advstat_enhance data)
	{
		PopupManager.Instant.HideLoadingScreen();

		if (data.result !=0) return;
		
		InitData();
	}

	/// <summary>
	/// No result is checked here: every enhance notification hides the loading screen and plays the
	/// experience animation.
	/// </summary>
	void CueLevelUp()
	{
		PopupManager.Instant.HideLoadingScreen();
		LevelUpAnimation();
	}

	void CueUpgrade (rs_cue_upgrade data)
	{
		PopupManager.Instant.HideLoadingScreen();
		ReferenceManager.ShowCueUpgradeFXPopup(UpgradeType.NORMAL);
		InitData ();
	}

	/// <summary>
	/// Level shown on the labels during the stepped animation. It starts at previousCueLevel and
	/// goes up by one per bar wrap in OnFinishRepeat.
	/// </summary>
	int previouspreviousCueLevel;
	/// <summary>
	/// ExpBarAnimation runs first so the flag is already set when InitData refreshes the rest of
	/// the panel.
	/// </summary>
	void LevelUpAnimation()
	{
		ExpBarAnimation();
		InitData();
	}

	/// <summary>
	/// Parallel lists of bar fill ratios, one start/end pair per tween segment, played in order by
	/// OnFinishRepeat.
	/// </summary>
	List<float> startExp = new List<float>();
	List<float> endExp = new List<float>();
	float originalRate;
	float newExpRate;
	float timeLimit = 0f;
	int loopIndex;

	void ExpBarAnimation()
	{
		doNotUpdateWhileExpBarAnimationActive = true;
		previouspreviousCueLevel = previousCueLevel;
		// Levels gained since OnClickCueLvlUp recorded previousCueLevel, which was taken before
		// the request.
		int countLoop = cueData.CurrLvl - previousCueLevel;

		// No level gained: one 0.5 s tween from the current fill to CurrExp/MaxExp, then OnFinish.
		if (countLoop == 0) {
			timeLimit = NoLvlUpDuration;
			originalRate = VP.ExpBar.value;
			newExpRate = (float)cueData.CurrExp / (float)cueData.MaxExp;
			TweenUtils.Set(VP.ExpAnimation, originalRate, newExpRate, timeLimit);
			VP.ExpAnimation.SetOnFinished(OnFinish);
		} else {
			startExp.Clear();
			endExp.Clear();

			// One level gained: two 0.6 s segments, current→1 and then 0→new ratio.
			if (countLoop == 1) {
				timeLimit = TwoLevelDuration;
				startExp.Add(VP.ExpBar.value); endExp.Add(1);
				startExp.Add(0.0f); endExp.Add((float)cueData.CurrExp / (float)cueData.MaxExp);
			} else {
				// For countLoop 3, each segment lasts (0.6 + 0.2*3)/3 = 0.4 s; for countLoop 2,
				// 0.6/2 = 0.3 s. The segment count is always countLoop+1: for 3 levels, current→1,
				// 0→1, 0→1, then 0→ratio.
				if (countLoop > 2) {
					timeLimit = (TwoLevelDuration + (MultiDuration * countLoop)) / countLoop;
				} else {
					timeLimit = TwoLevelDuration / countLoop;
				}
				startExp.Add(VP.ExpBar.value); endExp.Add(1);
				for (int i = 1; i < countLoop; ++i) {
					startExp.Add(0); endExp.Add(1);
				}
				startExp.Add(0); endExp.Add((float)cueData.CurrExp / (float)cueData.MaxExp);
			}
			// Only the first segment starts here; OnFinishRepeat chains the remaining segments
			// through the tween's finish callback.
			loopIndex = 0;

			TweenUtils.Set(VP.ExpAnimation, startExp[loopIndex], endExp[loopIndex], timeLimit);
			VP.ExpAnimation.SetOnFinished(OnFinishRepeat);
		}


	}

	const float NoLvlUpDuration = 0.5f;
	const float TwoLevelDuration = 0.6f;
	const float MultiDuration = 0.2f;
	
	/// <summary>
	/// Most recent level-up particle; UpdateDepth reads it and treats null as already destroyed.
	/// </summary>
	GameObject particleFX;

	void OnFinish()
	{
		// Cleared first so the InitData call at the end performs a full redraw.
		doNotUpdateWhileExpBarAnimationActive = false;

		JukeBox.Instant.Play(UIDefine.SFX_CueLvlUpEnd);

		VP.LineFX.SetActive(true);
		VP.LineFXAnimation.Stop();
		VP.LineFXAnimation.Play();

		for(int i = 0; i < 4; i++)
		{
			VP.TextAnimations()[i].SetActive(true);
			// Gain per stat is the current base stat minus the level table's stat at
			// previousCueLevel. Example: base 120 against 100 at the old level gives the name
			// followed by " +20".
			VP.TextAnimationAmountLabels[i].text = UIDefine.CueStatName[i] + " +" + (cueData.CurrBaseStats[i] - TableUtil.LevelUpTableByLevel(cueData, previousCueLevel).Stats[i]).ToString();

			// Each popup fades from 1 to 0 and rises from y 0 to 24 over 0.45 s, both starting
			// after MultiDuration (0.2 s).
			TweenUtils.Set(VP.TextAnimationAlphas[i], 1, 0,0.45f);
			VP.TextAnimationAlphas[i].delay = MultiDuration;

			var fromPos = VP.TextAnimations()[i].transform.localPosition;
			fromPos.y = 0;
			var toPos = VP.TextAnimations()[i].transform.localPosition;
			toPos.y = 24;
			
			TweenUtils.Set(VP.TextAnimationPositions[i], fromPos, toPos, 0.45f);
			VP.TextAnimationPositions[i].delay = MultiDuration;
		}

		// The level toast appears only when the level actually changed, not on an experience-only
		// gain.
		if (cueData.CurrLvl != previousCueLevel) {
			var Toast = PopupManager.Instant.AddToastMsg(null, cueData.CurrLvl + UIDefine.LvlString);
			Toast.PopupText.fontSize = 40;
		}

		if (TutorialManager.IsTutorialMode) {
			TutorialManager.Instant.CustomTutorialEnd();
		}

		InitData();
	}

	/// <summary>
	/// Runs when a segment ends. It advances loopIndex and stops once past the last segment. Each
	/// wrap raises the label by one level. With countLoop 2, finishing segment 0 shows previous+1
	/// and finishing segment 1 shows previous+2. The final segment is then handed to OnFinish
	/// instead of this method.
	/// </summary>
	void OnFinishRepeat()
	{

		loopIndex++;

		if (loopIndex > startExp.Count - 1) return;

		previouspreviousCueLevel++;
		VP.CueTopLvl.text = "Lv. " + previouspreviousCueLevel;
		VP.CueBottomLvl.text ="Lv. " + previouspreviousCueLevel;

		TweenUtils.Set(VP.ExpAnimation, startExp[loopIndex], endExp[loopIndex], timeLimit);

		CreateParticle();
		JukeBox.Instant.Play(UIDefine.SFX_CueLvlUp);

		if (loopIndex == startExp.Count - 1) {
			VP.ExpAnimation.SetOnFinished(OnFinish);
		} else {
			VP.ExpAnimation.SetOnFinished(OnFinishRepeat);
		}
	}
	
	/// <summary>
	/// Snapshot of the cue being edited, set in InitData. The click handlers read it, so they
	/// depend on InitData having run with a non-null model cue.
	/// </summary>
	public LordeTec.CueData cueData { get; set; }
	protected override void InitData ()
	{
		base.InitData ();

		// With no cue in the model, every widget keeps its previous state.
		if (Data.CurrentCueData == null) return;

		cueData = Data.CurrentCueData;

		VP.LegendaryButton.gameObject.SetActive(cueData.Rareness == 5);
		VP.LegendDetail_1.gameObject.SetActive (cueData.Rareness == 5);
		VP.LegendDetail_2.gameObject.SetActive (cueData.Rareness == 5);

		// Arena cues: rareness 5 shows the legendary arena button and sprite, rarenesses 4 and 3
		// show the plain arena button with their own label text, and any other rareness hides both
		// buttons but still shows the detail using the rareness-3 text.
		if (TableUtil.CueTable(cueData).Arena_Type == 1) {
			VP.ArenaDetail_1.gameObject.SetActive(true);
			switch (cueData.Rareness) {
			case 5:
				VP.ArenaButton.gameObject.SetActive(false);
				VP.ArenaLegendaryButton.gameObject.SetActive(true);
				VP.ArenaDetail_1.GetComponent<UISprite>().spriteName = "legend_arena_cue_icon";
				VP.ArenaDetail_1.FindChild ("Label").GetComponent<UILabel>().color = new Color32(220,36,194,255);
				VP.ArenaDetail_1.FindChild ("Label").GetComponent<UILabel>().text = Localization.Get("22030531");
				break;
            case 4:
				VP.ArenaButton.gameObject.SetActive(true);
				VP.ArenaLegendaryButton.gameObject.SetActive(false);
				VP.ArenaDetail_1.GetComponent<UISprite>().spriteName = "arena_cue_icon";
				VP.ArenaDetail_1.FindChild ("Label").GetComponent<UILabel>().color = new Color32(255,217,102,255);
				VP.ArenaDetail_1.FindChild ("Label").GetComponent<UILabel>().text = Localization.Get("22030530");
				break;
            case 3:
                VP.ArenaButton.gameObject.SetActive(true);
				VP.ArenaLegendaryButton.gameObject.SetActive(false);
				VP.ArenaDetail_1.GetComponent<UISprite>().spriteName = "arena_cue_icon";
				VP.ArenaDetail_1.FindChild ("Label").GetComponent<UILabel>().color = new Color32(255,217,102,255);
				VP.ArenaDetail_1.FindChild ("Label").GetComponent<UILabel>().text = Localization.Get("22030529");
                break;
			default:
				VP.ArenaButton.gameObject.SetActive(false);
				VP.ArenaLegendaryButton.gameObject.SetActive(false);
				VP.ArenaDetail_1.GetComponent<UISprite>().spriteName = "arena_cue_icon";
				VP.ArenaDetail_1.FindChild ("Label").GetComponent<UILabel>().color = new Color32(255,217,102,255);
				VP.ArenaDetail_1.FindChild ("Label").GetComponent<UILabel>().text = Localization.Get("22030529");
				break;
			}
		} else {
			VP.ArenaButton.gameObject.SetActive(false);
			VP.ArenaLegendaryButton.gameObject.SetActive(false);
			VP.ArenaDetail_1.gameObject.SetActive (false);
		}

		// Skipped during the animation so OnFinishRepeat's stepped level labels are not replaced
		// by the final level.
		if (!doNotUpdateWhileExpBarAnimationActive) {
			VP.CueTopLvl.text = "Lv. " + cueData.CurrLvl;
			VP.CueBottomLvl.text = "Lv. " + cueData.CurrLvl;

			VP.CueUpgradeDataVP.Set(cueData);
			CueStatUpgrade();
		}

		// Experience text always refreshes, for example "350/1000".
		VP.CueExp.text = cueData.CurrExp + "/" + cueData.MaxExp;

		// The level cap for a grade is Grade*10. A grade-3 cue at level 30 gets the grade-up
		// panel; at level 29 it gets the level-up panel.
		if (cueData.CurrLvl != cueData.Grade*10) 
			ShowNormalUpgrade();
		else 
			ShowFullUpgrade();

		// Adjusted only on the level-up panel and after ShowNormalUpgrade, so it overrides that
		// method's Grade<6 choice. On the full panel, ShowFullUpgrade's choice stands.
		if (cueData.CurrLvl != cueData.Grade*10) 
			VP.AutoFillButton.gameObject.SetActive(!CueUtils.IsReadyToTranscend(cueData));

		VP.LevelUpButton.gameObject.SetActive(!CueUtils.IsReadyToTranscend(cueData));
				
		// Stat level indexes are 0 power, 1 aim, 2 spin, 3 time, matching CueStatUpgrade's button
		// order.
		VP.PowerLvl.text = string.Format("Lv.{0}", cueData.CurrStatLvs[0]);
		VP.AimLvl.text = string.Format("Lv.{0}", cueData.CurrStatLvs[1]);
		VP.SpinLvl.text = string.Format("Lv.{0}", cueData.CurrStatLvs[2]);
		VP.TimeLvl.text = string.Format("Lv.{0}", cueData.CurrStatLvs[3]);

		// Rareness 6 or higher unlocks the myth option panel and fills it.
		VP.MythOption.FindChild("Lock").gameObject.SetActive (cueData.Rareness < 6);
		VP.MythOption.FindChild("UnLock").gameObject.SetActive (cueData.Rareness >= 6);

		if (cueData.Rareness >= 6)
			VP.Setting_MythOption (cueData);

		// Together with the buttonMaterial clear in ShowNormalUpgrade, each redraw drops the
		// current material selection.
		for (int i = 0; i < VP.PartImageButtons().Length; ++i) {
			VP.PartImageButtons()[i].Hide();
		}

		VP.CueOptionGrid.Reposition();
		VP.CueDetailGrid.Reposition();
	}

	void CueStatUpgrade()
	{
		// Yellow means that stat can level up individually, gray means it cannot. normalSprite is
		// set too, so the button's idle state matches the sprite.
		bool[] cueStatLvlup = CueUtils.CueStatIndividualLvlUpCheck(cueData);

		VP.UpgradePowerButton.GetComponent<UISprite>().spriteName = cueStatLvlup[0] ? "btn_common_yellow" : "btn_common_gray";
		VP.UpgradePowerButton.GetComponent<UIButtonX>().normalSprite = cueStatLvlup[0] ? "btn_common_yellow" : "btn_common_gray";
		VP.UpgradeAimButton.GetComponent<UISprite>().spriteName = cueStatLvlup[1] ? "btn_common_yellow" : "btn_common_gray";
		VP.UpgradeAimButton.GetComponent<UIButtonX>().normalSprite = cueStatLvlup[1] ? "btn_common_yellow" : "btn_common_gray";
		VP.UpgradeSpinButton.GetComponent<UISprite>().spriteName = cueStatLvlup[2] ? "btn_common_yellow" : "btn_common_gray";
		VP.UpgradeSpinButton.GetComponent<UIButtonX>().normalSprite = cueStatLvlup[2] ? "btn_common_yellow" : "btn_common_gray";
		VP.UpgradeTimeButton.GetComponent<UISprite>().spriteName = cueStatLvlup[3] ? "btn_common_yellow" : "btn_common_gray";
		VP.UpgradeTimeButton.GetComponent<UIButtonX>().normalSprite = cueStatLvlup[3] ? "btn_common_yellow" : "btn_common_gray";
	}

	/// <summary>
	/// Grade 6 and above hide the autofill and grade-up buttons. The cost and selected materials
	/// are reset before the possible early return, so they are cleared even during the animation.
	/// </summary>
	void ShowNormalUpgrade()
	{
		VP.transform.FindChild("CueLvlUp/L_PriceLabel").gameObject.SetActive(true);
		VP.transform.FindChild("CueLvlUp/LvlUpBG").gameObject.SetActive(true);
		VP.transform.FindChild("CueLvlUp/MoneyBG").gameObject.SetActive(true);
		if (cueData.Grade < 6) {
			VP.transform.FindChild("CueLvlUp/AutoFillButton").gameObject.SetActive(true);
			VP.CueUpgradeButton.gameObject.SetActive(true);
		} else {
			VP.transform.FindChild("CueLvlUp/AutoFillButton").gameObject.SetActive(false);
			VP.CueUpgradeButton.gameObject.SetActive(false);
		}
		VP.NormalUpgrade.SetActive(true);
		VP.FullUpgrade.SetActive(false);

		upgradeCost = 0;
		buttonMaterial.Clear();
		VP.LvlUpPossible.SetActive(CueUtils.CueLvlUpCheck(cueData));
		VP.UpgradeCost.text = upgradeCost.ToString();

		// While the animation runs, the tween owns the bar value and the preview.
		if (doNotUpdateWhileExpBarAnimationActive) return;

		// MaxExp 0 would make the float division give NaN or Infinity, so the bar is shown full
		// instead.
		if (cueData.MaxExp != 0) { 
			VP.ExpBar.value = (float)cueData.CurrExp / (float)cueData.MaxExp;
		} else {
			VP.ExpBar.value = 1;
		}
		PreviewLvlUp();
	}

	/// <summary>
	/// Button visibility follows the same Grade&lt;6 rule as the normal panel. The rest is skipped
	/// during the animation so the panel switch waits for OnFinish's redraw.
	/// </summary>
	void ShowFullUpgrade()
	{
		VP.transform.FindChild("CueLvlUp/L_PriceLabel").gameObject.SetActive(false);
		VP.transform.FindChild("CueLvlUp/LvlUpBG").gameObject.SetActive(false);
		VP.transform.FindChild("CueLvlUp/MoneyBG").gameObject.SetActive(false);
		if (cueData.Grade < 6) {
			VP.transform.FindChild("CueLvlUp/AutoFillButton").gameObject.SetActive(true);
			VP.CueUpgradeButton.gameObject.SetActive(true);
		} else {
			VP.transform.FindChild("CueLvlUp/AutoFillButton").gameObject.SetActive(false);
			VP.CueUpgradeButton.gameObject.SetActive(false);
		}

		if (doNotUpdateWhileExpBarAnimationActive) return;

		VP.NormalUpgrade.SetActive(false);
		VP.FullUpgrade.SetActive(true);

		VP.UpgradeCost.text = TableUtil.EvolutionTable(cueData).Gold.ToString();
		VP.UpgradePossible.SetActive(false);

		int IfCurrGrade,IfUpgradeGrade;
		// Below grade 6 this loads the evolution row and its material row, which
		// AutofillCueUpgrade and OnClickCueUpgrade later read. At grade 6 those tables are not
		// refreshed, and the max-level or transcend widget is shown instead.
		if (cueData.Grade < 6) {
			IfCurrGrade = cueData.Grade;
			IfUpgradeGrade = cueData.Grade+1;
			originalCueTable = TableUtil.EvolutionTable(cueData);
			requiredCueMaterialTable = TableUtil.cueEvolutionTable(originalCueTable.Material_ID);
			SetMaterialCueInfo();
			VP.UpgradePossible.SetActive(CueUtils.CueEvolutionCheck(cueData));
			VP.NotMaxLvl.SetActive(true);
			VP.MaxLvl.SetActive(false);
			VP.Transcend.SetActive(false);
		} else {
			IfCurrGrade = cueData.Grade;
			IfUpgradeGrade = cueData.Grade;
			VP.NotMaxLvl.SetActive(false);
			VP.MaxLvl.SetActive(!CueUtils.IsReadyToTranscend(cueData));
			VP.Transcend.SetActive(CueUtils.IsReadyToTranscend(cueData));
		}
		// The slots and dictionary are emptied, but the Selected flags on previously chosen cues
		// are cleared only by ResetData and OnClickRemoveCue.
		for (int i =0; i < 3; ++i) {
			VP.CueImageButtons()[i].Hide();
		}
		cueMaterial.Clear();

		CueUtils.SetCueGrade(VP.CurrGrade, IfCurrGrade);
		CueUtils.SetCueGrade(VP.UpgradeGrade,IfUpgradeGrade);
		// Grade 3 formats the localized text with 30 and 40; grade 6 formats it with 60 and 60.
		VP.UpgradeInfoLabel.text = string.Format(Localization.Get("22000054"), IfCurrGrade*10, IfUpgradeGrade*10);
	}

	/// <summary>
	/// Reads originalCueTable and requiredCueMaterialTable, so it must follow their assignment in
	/// ShowFullUpgrade.
	/// </summary>
	void SetMaterialCueInfo()
	{
		VP.UpgradeMaterial.SetActive(true);
		VP.MaterialNameCountLabel.text 
			= Localization.Get(requiredCueMaterialTable.Cue_Name.ToString()) + " " + originalCueTable.Material_Count + UIDefine.CountString;
		CueUtils.SetCueGrade(VP.MaterialGrade, requiredCueMaterialTable.Grade);
		VP.MaterialImage.mainTexture = CueUtils.CueTextureByEvolutionTable(requiredCueMaterialTable, true);
		VP.GradeTextLabel.text = requiredCueMaterialTable.Grade + UIDefine.StarString;

		for (int i=0; i<3; ++i) {
			// Slot i shows only when i+1 <= Material_Count; a count of 2 shows slots 0 and 1. Each
			// shown slot loads a texture whose path is built from the current cue's Index.
			if (i + 1 > originalCueTable.Material_Count) {
				VP.CueUpgradeMaterialCues()[i].gameObject.SetActive(false);
			} else {
				VP.CueUpgradeMaterialCues()[i].gameObject.SetActive(true);
				string fileName = "GUI/UI_Table/UI_CueProfile/" + cueData.Index + ".png";
				VP.CueUpgradeMaterialCues()[i].mainTexture = ScriptSingleton<AssetFiles>.Instant.LoadAsset(fileName) as Texture2D;
			}
		}
	}

	void OnClickCuePartUpgradeButton()
	{
		// Matches the clicked button by reference; if nothing matches, ClickedPartIndex keeps its
		// previous value.
		var clickedPart = UIButton.current as UIButtonX;
		for (int i = 0; i < VP.UpgradeButtons().Length; ++i) {
			if (clickedPart == VP.UpgradeButtons()[i]) {
				cuePartUpgradePopupData.ClickedPartIndex = i;
				break;
			}
		}
		cuePartUpgradePopupData.CurrentCueData = cueData;
		ReferenceManager.ShowCuePartUpgradePopup();
	}

	/// <summary>
	/// Takes one card out of a slot. Example: 3 cards at Param2 50 with cost 150 become 2 cards and
	/// cost 100. When the count drops below 1, the slot's entry is removed.
	/// </summary>
	void OnClickRemoveParts()
	{
		if (doNotUpdateWhileExpBarAnimationActive) return;

		// The remove button's parent carries the slot view that resets its display.
		var part = (UIButton.current.transform.parent as Transform).GetComponent<PartImageButtonVP>();
		part.RemoveParts();

		int index = -1;
		for (int i = 0; i < 3; ++i) {
			if (UIButton.current == VP.PartImageButtons()[i].RemoveButton) {
				index = i;
				break;
			}
		}
		buttonMaterial[index].SelectionCount--;
		upgradeCost -= TableUtil.materialTable(buttonMaterial[index].Index).Param2;

		if (buttonMaterial[index].SelectionCount < 1) {
			buttonMaterial.Remove(index);
		}

		PreviewLvlUp();
		VP.UpgradeCost.text = upgradeCost.ToString();
	}

	void OnClickAutofill()
	{
		if (doNotUpdateWhileExpBarAnimationActive) return;

		// Cues that are not permanent are refused before any selection is made.
		if (!cueData.Permanent) {
			LogFile.Write("기간제 큐 업그레이드 시도");
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000245"));
			return;
		}

		// The visible panel decides which autofill runs, level-up materials or grade-up cues.
		if (VP.NormalUpgrade.activeSelf) {
			AutofillCueLvlUp();
		} else {
			AutofillCueUpgrade();
		}
	}

	/// <summary>
	/// Greedy fill from material kind 2 down to 0. Each kind takes as many whole cards as fit the
	/// remaining experience (Param1 per card), capped by the owned count. Example: remaining 2500
	/// with kind 2 at 1000 (1 owned) takes 1 and leaves 1500; kind 1 at 500 then takes 3 and leaves
	/// 0. Cost adds Param2 per card.
	/// </summary>
	void AutofillCueLvlUp()
	{
		upgradeCost = 0;
		buttonMaterial.Clear();
		CueData cueBase = cueData;

		int[] expByMaterial = new int[3];
		int remainingLvlUpExp = CueUtils.GetRemainingMaxLvlExp(cueBase);
		for (int i = 2; i >= 0; --i) {
			if (InventoryModel.MyMaterialsIndex.ContainsKey(UIDefine.CueUpgradeMaterialIndex[i])
				&& InventoryModel.MyMaterialsIndex[UIDefine.CueUpgradeMaterialIndex[i]].Count > 0)
			{
				var material = InventoryModel.MyMaterialsIndex[UIDefine.CueUpgradeMaterialIndex[i]];
				BS_MATERIAL matTable = TableUtil.materialTable(material.Index);
				expByMaterial[i] = remainingLvlUpExp / matTable.Param1;
				if (expByMaterial[i] > material.Count) expByMaterial[i] = material.Count;
				remainingLvlUpExp -= expByMaterial[i] * matTable.Param1;
				upgradeCost += matTable.Param2 * expByMaterial[i];
			}
		}

		// exp가 남아 있으면, 아주 조금이라도 더 올라가도록 함.
		if (remainingLvlUpExp != 0) {
			// Scans from kind 0 upward and adds one extra card from the first kind that still has
			// unused cards. This slightly overshoots rather than leaving a remainder.
			for (int i=0; i < 3; ++i) {
				if (InventoryModel.MyMaterialsIndex.ContainsKey(UIDefine.CueUpgradeMaterialIndex[i])
					&& InventoryModel.MyMaterialsIndex[UIDefine.CueUpgradeMaterialIndex[i]].Count > expByMaterial[i])
				{
					var material = InventoryModel.MyMaterialsIndex[UIDefine.CueUpgradeMaterialIndex[i]];
					BS_MATERIAL matTable = TableUtil.materialTable(material.Index);
					expByMaterial[i] += 1;
					upgradeCost += matTable.Param2;
					break;
				}
			}
		}

		// Slot i always holds material kind i, and buttonMaterial is keyed by that slot index,
		// which OnClickRemoveParts relies on.
		for (int i=0; i < 3; ++i) {
			VP.PartImageButtons()[i].Hide();
			if (InventoryModel.MyMaterialsIndex.ContainsKey(UIDefine.CueUpgradeMaterialIndex[i])
				&& expByMaterial[i] > 0) 
			{
				var material = InventoryModel.MyMaterialsIndex[UIDefine.CueUpgradeMaterialIndex[i]].Clone();
				material.SelectionCount = expByMaterial[i];
				VP.PartImageButtons()[i].Set(material);
				buttonMaterial.Add(i, material);
			}
		}
		PreviewLvlUp();
		VP.UpgradeCost.text = upgradeCost.ToString();

		// No cards chosen: the preview bar is hidden and the card info popup opens.
		if (buttonMaterial.Count == 0) {
			VP.LvlUpReadyBar.gameObject.SetActive(false);

			LogFile.Write("성장 카드가 없는데 자동채우기 누름");
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000055"));
			ReferenceManager.ShowUpgradeCardInfoPopup();
		}
	}

	void OnClickCueLvlUp()
	{
		// Checks run in order: animation running, not permanent, no materials, then coins. The
		// coin check is skipped in tutorial mode.
		if (doNotUpdateWhileExpBarAnimationActive) return;

		if (!cueData.Permanent) {
			PopupManager.Instant.AddToastMsg(null, UIDefine.TemporaryCueUpgradeBan);
			return;
		}


		if (buttonMaterial.Count == 0) {
			LogFile.Write("자동채우기로 재료 설정 안하고 업그레이드 누름");
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000056"));
			return;
		}

		if (!TutorialManager.IsTutorialMode && upgradeCost > NetData.Instant.AccountProfile.money.Coin) {
			LogFile.Write("돈이 없는데 레벨업 시도");
			PopupManager.Instant.AddToastMsg(null, Localization.Get("10400001"));
			ReferenceManager.ShowCoinShopPopup();
			return;
		}

		materialSerial.Clear();
		materialCount.Clear();

		// Builds parallel serial and count lists in the dictionary's enumeration order, skipping
		// slots whose count dropped to zero.
		foreach (MaterialData data in buttonMaterial.Values) {
			if (data.SelectionCount <= 0) continue;

			materialSerial.Add(data.Serial);
			materialCount.Add(data.SelectionCount);
		}

		// Recorded before the request so ExpBarAnimation can count the levels gained from the
		// response.
		previousCueLevel = cueData.CurrLvl;

		NetworkSession.Instant.On_rq_cue_enhance(cueData.Serial, materialSerial, materialCount);
		PopupManager.Instant.AddLoadingScreen();
	}

	/// <summary>
	/// Slot index mapped to the selected material; SelectionCount holds how many cards that slot
	/// consumes.
	/// </summary>
	Dictionary<int, MaterialData> buttonMaterial = new Dictionary<int, MaterialData>();
	List<long> materialSerial = new List<long>();
	List<int> materialCount = new List<int>();

	/// <summary>
	/// Total experience is the sum of SelectionCount*Param1 over the slots. With none, the preview
	/// stays hidden. Only a strict excess over MaxExp counts as a level-up, so exactly MaxExp shows
	/// a full bar without the level indicator.
	/// </summary>
	void PreviewLvlUp()
	{
		VP.LvlUpReadyBar.gameObject.SetActive(false);
		VP.LvlUpReady.SetActive(false);

		int totalExp = 0;
		foreach (int index in buttonMaterial.Keys) {
			totalExp += buttonMaterial[index].SelectionCount * TableUtil.materialTable(buttonMaterial[index].Index).Param1;
		}

		if (totalExp <= 0) return;

		VP.LvlUpReadyBar.gameObject.SetActive(true);

		long newExp = cueData.CurrExp + totalExp;

		if (newExp > cueData.MaxExp) {
			VP.LvlUpReadyBar.value = 1;
			VP.LvlUpReady.SetActive(true);

			int addLvl = 0;
			// Subtracts each next level's requirement, stepping back one level if the subtraction
			// goes negative. Example: level 5, newExp 2300, requirements 1000, 1200, 1500 give
			// 1300, then 100, then negative, so addLvl ends at 2 and the label shows 7. The loop
			// stops at MaxLvl.
			while (newExp > 0) {
				if (cueData.CurrLvl + addLvl >= cueData.MaxLvl) break;

				newExp -= CueUtils.GetNextLvlExp(cueData, addLvl++);

				if (newExp < 0) addLvl--;
			}
			int newLvl = cueData.CurrLvl + addLvl;
			if (newLvl > cueData.MaxLvl) {
				newLvl = cueData.MaxLvl;
			}

			VP.LvlUpReadyLvlLabel.text = newLvl.ToString();
		} else {
			VP.LvlUpReady.SetActive(false);
			VP.LvlUpReadyBar.value = (float)(cueData.CurrExp + totalExp) / (float)cueData.MaxExp;
		}
	}

	/// <summary>
	/// Grade 6 is refused. Otherwise it gathers the cues that CueUtils accepts as material and
	/// sorts them by ascending level, so the lowest-level cues are used first. Array.Sort is
	/// unstable, so cues with equal levels may come in any order.
	/// </summary>
	void AutofillCueUpgrade()
	{
		if (cueData.Grade == 6) {
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000182"));
			return;
		}

		cueMaterial.Clear();
		validCues.Clear();
		foreach (CueData cueBase in CueModel.MyCueData.Values) {
			if (CueUtils.IsInvalidCueMaterial(cueBase, cueData))
				continue;
			validCues.Add(cueBase);
		}
		CueData[] selectedCues = validCues.ToArray();
		Array.Sort<CueData>(selectedCues, 
			delegate(CueData cueData1, CueData cueData2) {
            	return cueData1.CurrLvl.CompareTo(cueData2.CurrLvl);
			});
		
		// Takes at most Material_Count cues. Example: a count of 2 with valid levels 12, 5, 30
		// picks 5 then 12, marking each Selected.
		for (int i = 0; i < selectedCues.Length; i++) {
			if (i >= originalCueTable.Material_Count) break;

			selectedCues[i].Selected = true;
			VP.CueImageButtons()[i].Set(selectedCues[i]);
			cueMaterial.Add(i, selectedCues[i]);
		}

		// A shortfall loads the shared model with the required material's details before opening
		// the not-enough popup.
		if (cueMaterial.Count < originalCueTable.Material_Count) {
			Data.MaterialCueGradeNumber = requiredCueMaterialTable.Grade;
			Data.MaterialCueName = Localization.Get(requiredCueMaterialTable.Cue_Name.ToString());
			Data.MaterialCueImage = CueUtils.CueTextureByEvolutionTable(requiredCueMaterialTable, true);
			Data.MaterialRequiredNumber = originalCueTable.Material_Count;
			Data.Arena_Type = TableUtil.cueTable(cueData.Index).Arena_Type;
			ReferenceManager.ShowCueNotEnoughPopup();
		}
	}

	/// <summary>
	/// Releases the cue in the clicked slot: clears its Selected mark and removes its slot entry.
	/// </summary>
	void OnClickRemoveCue()
	{
		var part = (UIButton.current.transform.parent as Transform).GetComponent<CueImageButtonVP>();
		part.RemoveParts();

		int index = -1;
		for (int i = 0; i < 3; ++i) {
			if (UIButton.current == VP.CueImageButtons()[i].RemoveButton) {
				index = i;
				break;
			}
		}

		cueMaterial[index].Selected = false;
		cueMaterial.Remove(index);
	}

	void OnClickCueUpgrade()
	{
		if (!cueData.Permanent) {
			PopupManager.Instant.AddToastMsg(null, UIDefine.TemporaryCueUpgradeBan);
			return;
		}

		if (cueData.Grade == 6) {
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000182"));
			return;
		}
		// The count must reach Material_Count. Serials are sent in the dictionary's enumeration
		// order.
		if (cueMaterial.Count == 0) {
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000057"));
			return;
		}
		if (cueMaterial.Count < originalCueTable.Material_Count) {
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000058"));
			return;
		}
		cueSerial.Clear();
		foreach (CueData cueBase in cueMaterial.Values) {
			cueSerial.Add(cueBase.Serial);
		}
		NetworkSession.Instant.On_rq_cue_upgrade(cueData.Serial, cueSerial);
		PopupManager.Instant.AddLoadingScreen();
	}

	/// <summary>
	/// Scratch list rebuilt on each grade-up autofill.
	/// </summary>
	List<CueData> validCues = new List<CueData>();
	/// <summary>
	/// Slot index mapped to the cue chosen as material for the grade-up.
	/// </summary>
	Dictionary<int, CueData> cueMaterial = new Dictionary<int, CueData>();
	List<long> cueSerial = new List<long>();

	/// <summary>
	/// Assigned in ShowFullUpgrade only for grades below 6; the grade-up autofill and request read
	/// them.
	/// </summary>
	BS_CUE_EVOLUTION originalCueTable;
	BS_CUE_EVOLUTION requiredCueMaterialTable;

	void OnClickViewGradeInfo()
	{
		ReferenceManager.ShowCueGradePopup();
	}

	void OnClickDisassembleCue()
	{
		ReferenceManager.ShowCueDisassemblePopup();
	}

	void OnClickCueInfo()
	{
		ReferenceManager.ShowCueDetaiFromUpgradeMenu ();
	}

	void OnClickTranscendButton()
	{
		// Logs the same click to both analytics services before opening the transcend menu.
		FlurryEvent.SendFlurryEvent(LOBBY.MyEquipment.EventName, LOBBY.MyEquipment.Name.MyEquipment_Transcendence.ToString (), "Click");
		FirebaseManager.Instant.Get ().SendLogEvent(LOBBY.MyEquipment.EventName, LOBBY.MyEquipment.Name.MyEquipment_Transcendence.ToString (), "Click");

		ReferenceManager.ShowCueTranscendMenu ();
	}

	/// <summary>
	/// Spawns the level-up effect at FXLevelUpParent's local position under that object's parent,
	/// and schedules its destruction after 2 s. UpdateDepth is hooked to the bar's next render.
	/// </summary>
	void CreateParticle()
	{
		particleFX = NetData.Instant.Instantiater(VP.FXLevelUp);

		VP.ExpBarSprite.onRender += UpdateDepth;


		particleFX.gameObject.transform.parent = VP.FXLevelUpParent.parent;
		particleFX.gameObject.transform.localScale = Vector3.one;
		particleFX.gameObject.transform.localPosition = VP.FXLevelUpParent.localPosition;
		particleFX.SetActive (true);

		NetData.Instant.DelayedDestroyer(particleFX, 2f);
	}

	/// <summary>
	/// Runs once per particle. It raises every particle renderer to the bar's final render queue
	/// plus 5, so 3000 becomes 3005 and the effect draws over the bar, then unhooks itself. A
	/// destroyed particle compares equal to null in Unity, and in that case it only unhooks.
	/// </summary>
	void UpdateDepth(Material mat)
	{
		if (particleFX == null) {
			VP.ExpBarSprite.onRender -= UpdateDepth;
			return;
		}
		var targetRenderQueue = VP.ExpBarSprite.drawCall.finalRenderQueue + 5;

		List<Renderer> renderers = new List<Renderer>();
		GlobalUtility.FindAllRendererTransform(particleFX.transform, renderers);

		foreach (var renderer in renderers) {
			if (renderer.material != null)
				renderer.material.renderQueue = targetRenderQueue;
		}

		VP.ExpBarSprite.onRender -= UpdateDepth;
	}

	public void NET_RS_CUE_SLOT_OPEN (rs_cue_slot_open Protocol)
	{
		// Ignored while the menu is inactive.
		if (!IsActive) return;

		// Result 0 redraws and each listed code shows its toast. With no default case, any
		// unlisted code also reaches InitData.
		switch (Protocol.result)
		{
		case 0:
			break;

		case 4:
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22000382"));
			return;

		case 20:
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22090031"));
			return;

		case 30:
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22090032"));
			return;

		case 111:
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22090033"));
			return;

		case 110:
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22090036"));
			return;
		}

		InitData();
	}

	public void NET_RS_CUE_SLOT_SET (rs_cue_slot_set Protocol)
	{
		if (!IsActive) return;

		// Unlike slot open, a default case shows a generic toast, so only result 0 redraws.
		switch (Protocol.result)
		{
		case 0:
			break;

		case 20:
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22090031"));
			return;

		case 30:
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22090032"));
			return;

		case 111:
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22090033"));
			return;

		case 110:
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22090034"));
			return;

		case 112:
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22090035"));
			return;

		case 113:
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22090019"));
			return;

		default:
			PopupManager.Instant.AddToastMsg(null, Localization.Get("22050031"));
			return;
		}

		InitData();
	}

	/// <summary>
	/// Level before the enhance request. ExpBarAnimation uses it for the level count, and OnFinish
	/// uses it for the stat gains and the toast check.
	/// </summary>
	int previousCueLevel;
	/// <summary>
	/// Coin total of the selected materials; OnClickCueLvlUp compares it with the account's coins.
	/// </summary>
	int upgradeCost;
}
