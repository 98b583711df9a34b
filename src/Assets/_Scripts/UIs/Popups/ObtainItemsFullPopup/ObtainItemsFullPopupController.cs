/*
 * Drives the obtained-items popup view from the data the model has prepared. ReferenceManager
 * events open a layout: gacha (one card or a sequence), character card gacha, quest reward,
 * single-mission reward or disassembly. Sequences pop one item from the model's queue per card;
 * each card's AnimationComplete starts the next card, and the last card calls FinishedAnimation.
 * The animtionPlaying flag stays set until that point, and HideView refuses to close while it is
 * set. Repurchase buttons call the static X1Purchase or X10Purchase callbacks and then close the
 * popup.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public class ObtainItemsFullPopupController : Controller {
    /// <summary>
    /// Static callbacks that the repurchase buttons invoke; each is checked for null first, so
    /// leaving one unset only skips the purchase.
    /// </summary>
    public static EventDelegate.Callback X1Purchase;
    public static EventDelegate.Callback X10Purchase;

    // View Properties
    private ObtainItemsFullPopupVP VP;

    // Data objects
    private ObtainItemsFullPopupModel Data;

    // Private objects
    private bool animtionPlaying = false;
    /// <summary>
    /// Next card slot to fill in a sequence; each Show method resets it to 0, and every successful
    /// pop advances it by one.
    /// </summary>
    private int animationIndex = 0;

    public ObtainItemsFullPopupController(ObtainItemsFullPopupVP vp) {
        //tell model which function to call when it has data
        ReferenceManager.OpenObtainItemFXPopup += ShowView;
        ReferenceManager.OpenCueDeconstructPopup += ShowDisassembleData;
        ReferenceManager.GachaData += ShowGachaData;
        ReferenceManager.PostGachaData += ShowPostGachaData;
        ReferenceManager.CharacterGachaData += ShowDiamondCharacterGachaData;
        ReferenceManager.QuestMissionRewardItemData += ShowQuestMissonRewardData;
        ReferenceManager.OpenSingleMissionRewardPopup += ShowSingleMissionRewardData;
        VP = vp;
        VP.DisassembleAcceptButton.Clicked += HideView;
        VP.FreeAcceptButton.Clicked += HideView;
        VP.PayedAcceptButton.Clicked += HideView;
        VP.SingleMissionRewardAcceptButton.Clicked += HideView;
        VP.CharacterFreeAcceptButton.Clicked += HideView;
        VP.CharacterPayedAcceptButton.Clicked += HideView;
        // Wires the cards into a chain: card i finishing fills card i+1, and only the last card
        // clears the playing flag. A sequence that pops fewer items than there are cards leaves
        // the flag set until the last card completes.
        for (int i = 0; i < VP.PartAnimations().Length; i++) {
            if (i == (VP.PartAnimations().Length - 1)) {
                VP.PartAnimations()[i].AnimationComplete += FinishedAnimation;
            }
            else {
                VP.PartAnimations()[i].AnimationComplete += PlayNextGachaAnimation;
            }
        }
        for (int i = 0; i < VP.CharacterAnimations().Length; i++) {
            if (i == (VP.CharacterAnimations().Length - 1)) {
                VP.CharacterAnimations()[i].AnimationComplete += FinishedAnimation;
            }
            else {
                VP.CharacterAnimations()[i].AnimationComplete += PlayNextCardGachaAnimation;
            }
        }
        VP.X1Animation.AnimationComplete += FinishedAnimation;
        VP.CharacterX1Animation.AnimationComplete += FinishedAnimation;
        Data = UIModelManager.ObtainItemsFullPopup;
    }

    /// <summary>
    /// Removes the ReferenceManager handlers and the back-button registration; the button and
    /// animation handlers added in the constructor stay attached to the view.
    /// </summary>
    public override void Unsubscribe() {
        if (BackButtonManager.Verify() && BackButtonManager.Instant.ActivePopups.Contains(this)) {
            BackButtonManager.Instant.ActivePopups.Remove(this);
        }

        //tell model which function to call when it has data
        ReferenceManager.OpenObtainItemFXPopup -= ShowView;
        ReferenceManager.OpenCueDeconstructPopup -= ShowDisassembleData;
        ReferenceManager.GachaData -= ShowGachaData;
        ReferenceManager.PostGachaData -= ShowPostGachaData;
        ReferenceManager.CharacterGachaData -= ShowDiamondCharacterGachaData;
        ReferenceManager.QuestMissionRewardItemData -= ShowQuestMissonRewardData;
        ReferenceManager.OpenSingleMissionRewardPopup -= ShowSingleMissionRewardData;
    }

    override public void ShowView() {
        DepthManager.Instant.MoveToFront(VP.gameObject, DepthManager.ListCategory.Popup);
        BackButtonManager.Instant.ActivePopups.Add(this);
        VP.Show();
        base.ShowView();
        // The item background is set last, so a character layout has to call SetCharacterPopupBG
        // after ShowView, as the character paths do.
        SetItemPopupBG();
    }

    override public void HideView() {
        // Closing is ignored mid-animation, so every accept button does nothing until
        // FinishedAnimation runs.
        if (animtionPlaying) return;

        BackButtonManager.Instant.ActivePopups.Remove(this);
        foreach (var f in VP.PartAnimations()) {
            f.gameObject.SetActive(false);
        }
        VP.X1Animation.gameObject.SetActive(false);
        foreach (var f in VP.CharacterAnimations()) {
            f.gameObject.SetActive(false);
        }
        VP.CharacterX1Animation.gameObject.SetActive(false);
        if(PopupManager.Instant.CueCouponPopup) { 
            PopupManager.Instant.AddCueCouponToast(Localization.Get("22042001"));
            PopupManager.Instant.CueCouponPopup = false;
        }
        base.HideView();
    }

    override protected void InitData() {
        SetAllInActive();
    }

    override protected void ResetData() {
        VP.Hide();
    }

    private void ShowGachaData() {
        //Setup view
        ShowView();
        animtionPlaying = true;
        // A DataCount of 0 or 1 uses the single-card layout, and 2 or more plays the sequence.
        if (Data.DataCount < 2) {
            ShowSingleGacha();
        }
        else {
            VP.UpgradeCardx10.SetActive(true);
            VP.Free.SetActive(true);
            VP.Payed.SetActive(false);
            // The click handlers are reset before one is added, so repeated gacha results do not
            // stack purchase callbacks.
            VP.PayedRepurchaseButton.ResetClickEvents();
            VP.PayedRepurchaseButton.Clicked += () => {
                if (animtionPlaying) return;
                if (X10Purchase != null) {
                    X10Purchase();
                }
                HideView();
            };
            // Only the first card is filled here; the rest are filled from AnimationComplete
            // events in the chain.
            animationIndex = 0;
            PlayNextGachaAnimation();
        }
    }

    private void ShowPostGachaData() {
        //Setup view
        ShowView();
        animtionPlaying = true;
        int[] item;
        // Drains the whole queue into the single X1 views. With several items, the last one popped
        // decides which layout is visible and what it shows.
        while ((item = Data.GachaItems.Pop()) != null && item.Length > 0) {
            if (item[2] != 4) {
                VP.UpgradeCardx1.SetActive(true);
                VP.Free.SetActive(true);
                VP.Payed.SetActive(false);
            }
            else {
                SetCharacterPopupBG();
                VP.CharacterCardx1.SetActive(true);
                VP.CharacterFree.SetActive(true);
                VP.CharacterPayed.SetActive(false);
            }
            switch (item[2]) {
                case 0:
                    VP.X1Animation.SetMaterial(item[0], item[1]);
                    break;
                case 1:
                    VP.X1Animation.SetCuePiece(item[0], item[1]);
                    break;
                case 2:
                    VP.X1Animation.SetCue(item[0], item[1]);
                    break;
                case 3:
                    VP.X1Animation.SetMoneyForGacha(item[0], item[1]);
                    break;
                case 4:
                    VP.CharacterX1Animation.SetCharacter(item[0], item[1]);
                    SetCharGrade(item[1]);
                    break;
            }
        }
    }

    private void ShowDiamondCharacterGachaData() {
        //Setup view
        ShowView();
        // This runs after ShowView, so it overrides the item background that ShowView sets.
        SetCharacterPopupBG();
        animtionPlaying = true;
        if (Data.DataCount < 2) {
            ShowSingleCardGacha();
        }
        else {
            VP.CharacterCardx10.SetActive(true);
            VP.CharacterFree.SetActive(false);
            VP.CharacterPayed.SetActive(true);
            VP.CharacterPayedRepurchaseButton.ResetClickEvents();
            VP.CharacterPayedRepurchaseButton.Clicked += () => {
                if (animtionPlaying) return;
                if (X10Purchase != null) {
                    X10Purchase();
                }
                HideView();
            };
            animationIndex = 0;
            PlayNextCardGachaAnimation();
        }
    }

    private void ShowSingleCardGacha() {
        VP.CharacterCardx1.SetActive(true);
        if (Data.IsSinglePayedGacha) {
            VP.CharacterFree.SetActive(false);
            VP.CharacterPayed.SetActive(true);
            VP.CharacterPayedRepurchaseButton.ResetClickEvents();
            VP.CharacterPayedRepurchaseButton.Clicked += () => {
                if (X1Purchase != null) {
                    X1Purchase();
                }
                HideView();
            };
        }
        else {
            VP.CharacterFree.SetActive(true);
            VP.CharacterPayed.SetActive(false);
        }
        int[] item;
        // Only category 4 is shown; items of other categories are popped and dropped.
        while ((item = Data.GachaItems.Pop()) != null && item.Length > 0) {
            switch (item[2]) {
                case 4:
                    VP.CharacterX1Animation.SetCharacter(item[0], item[1]);
                    VP.CharacterX1Animation.ResizeParticleFX(0.8f);
                    SetCharGrade(item[1]);                    
                    break;
            }
        }
    }

    private void SetCharGrade(int charGrade) {
        CharacterUtils.SetCharGrade(VP.CharacterGradeTransform, charGrade);
        VP.CharacterGradeGrid.Reposition();
    }

    private void PlayNextCardGachaAnimation() {
        PlayNextCardAnimation(Data.GachaItems, VP.CharacterAnimations());
    }

    private void PlayNextGachaAnimation() {
        PlayNextAnimation(Data.GachaItems, VP.PartAnimations());
    }

    private void ShowSingleGacha() {
        VP.UpgradeCardx1.SetActive(true);
        if (Data.IsSinglePayedGacha) {
            VP.Free.SetActive(false);
            VP.Payed.SetActive(true);
            VP.PayedRepurchaseButton.ResetClickEvents();
            VP.PayedRepurchaseButton.Clicked += () => {
                if (X1Purchase != null) {
                    X1Purchase();
                }
                HideView();
            };
        }
        else {
            VP.Free.SetActive(true);
            VP.Payed.SetActive(false);
        }
        int[] item;
        // Here a character (category 4) goes to the item card's SetCharacter, unlike the card
        // gacha path, which uses CharacterX1Animation.
        while ((item = Data.GachaItems.Pop()) != null && item.Length > 0) {
            switch (item[2]) {
                case 0:
                    VP.X1Animation.SetMaterial(item[0], item[1]);
                    break;
                case 1:
                    VP.X1Animation.SetCuePiece(item[0], item[1]);
                    break;
                case 2:
                    VP.X1Animation.SetCue(item[0], item[1]);
                    break;
                case 3:
                    VP.X1Animation.SetMoneyForGacha(item[0], item[1]);
                    break;
                case 4:
                    VP.X1Animation.SetCharacter(item[0], item[1]);
                    break;
            }
        }
    }

    private void ShowQuestMissonRewardData(rs_reward_item_list data) {
        // A quest reward with any money entry returns here, leaving the display to the cash popup
        // opened by the model.
        if (Data.QuestMoneyCount > 0) return;
        int rewardItemCount = Data.QuestMissionRewardItems.Count();
        if (rewardItemCount <= 0) return;
        ShowView();
        animtionPlaying = true;
        VP.OtherReward.SetActive(true);
        animationIndex = 0;
        // Each handler is removed before it is added, so calling this again does not attach
        // duplicates. Card i chains to the next card, and the last counted card finishes. The card
        // array must hold at least rewardItemCount entries.
        for (int i = 0; i < rewardItemCount; i++) {
            if (i == (rewardItemCount - 1)) {
                VP.OtherRewardPartAnimations()[i].AnimationComplete -= PlayNextQuestMissionRewardAnimation;
                VP.OtherRewardPartAnimations()[i].AnimationComplete -= FinishedAnimation;
                VP.OtherRewardPartAnimations()[i].AnimationComplete += FinishedAnimation;
            }
            else {
                VP.OtherRewardPartAnimations()[i].AnimationComplete -= PlayNextQuestMissionRewardAnimation;
                VP.OtherRewardPartAnimations()[i].AnimationComplete -= FinishedAnimation;
                VP.OtherRewardPartAnimations()[i].AnimationComplete += PlayNextQuestMissionRewardAnimation;
            }
        }
        PlayNextQuestMissionRewardAnimation();
    }

    private void PlayNextQuestMissionRewardAnimation() {
        PlayNextAnimation(Data.QuestMissionRewardItems, VP.OtherRewardPartAnimations());
    }

    private void ShowSingleMissionRewardData() {
        int rewardItemCount = Data.SingleMissionRewardItems.Count();
        if (rewardItemCount <= 0) return;
        ShowView();
        animtionPlaying = true;
        VP.SingleMissionReward.SetActive(true);
        // There are exactly five slots, and only the first rewardItemCount are shown; a count
        // above five makes the wiring loop below index past the array.
        for (int i = 0; i < 5; i++) {
            VP.SingleMissionRewardPartAnimations()[i].gameObject.SetActive(i < rewardItemCount);
        }
        // Odd counts stay centred at x=0, and even counts shift the row by 67.5 on x; for example,
        // 2 cards give x=67.5 and 3 cards give x=0.
        if (GeneralUtils.IsOdd(rewardItemCount)) {
            VP.SingleMissionRewardItemCardsTransform.localPosition = Vector3.zero;
        }
        else {
            VP.SingleMissionRewardItemCardsTransform.localPosition = new Vector3(67.5f, 0, 0);
        }
        animationIndex = 0;
        for (int i = 0; i < rewardItemCount; i++) {
            if (i == (rewardItemCount - 1)) {
                VP.SingleMissionRewardPartAnimations()[i].AnimationComplete -= PlayNextSingleMissionRewardAnimation;
                VP.SingleMissionRewardPartAnimations()[i].AnimationComplete -= FinishedAnimation;
                VP.SingleMissionRewardPartAnimations()[i].AnimationComplete += FinishedAnimation;
            }
            else {
                VP.SingleMissionRewardPartAnimations()[i].AnimationComplete -= PlayNextSingleMissionRewardAnimation;
                VP.SingleMissionRewardPartAnimations()[i].AnimationComplete -= FinishedAnimation;
                VP.SingleMissionRewardPartAnimations()[i].AnimationComplete += PlayNextSingleMissionRewardAnimation;
            }
        }
        PlayNextSingleMissionRewardAnimation();
    }

    private void PlayNextSingleMissionRewardAnimation() {
        // Unlike PlayNextAnimation, this uses SetMoney for category 3 and has no character case.
        int[] item = Data.SingleMissionRewardItems.Pop();
        if (item != null && item.Length > 0) {
            switch (item[2]) {
                case 0:
                    VP.SingleMissionRewardPartAnimations()[animationIndex].SetMaterial(item[0], item[1]);
                    break;
                case 1:
                    VP.SingleMissionRewardPartAnimations()[animationIndex].SetCuePiece(item[0], item[1]);
                    break;
                case 2:
                    VP.SingleMissionRewardPartAnimations()[animationIndex].SetCue(item[0], item[1]);
                    break;
                case 3:
                    VP.SingleMissionRewardPartAnimations()[animationIndex].SetMoney(item[0], item[1]);
                    break;
            }
            animationIndex += 1;
        }
    }

    /// <summary>
    /// The struct parameter is a copy, but it refers to the same list as the model's field, so Pop
    /// removes the item from the model's queue. If the queue is empty, nothing is filled and the
    /// index stays the same.
    /// </summary>
    private void PlayNextAnimation(ObtainItemsStruct rewardItems, ItemCardAnimation[] partAnimations) {
        int[] item = rewardItems.Pop();
        if (item != null && item.Length > 0) {
            switch (item[2]) {
                case 0:
                    partAnimations[animationIndex].SetMaterial(item[0], item[1]);
                    break;
                case 1:
                    partAnimations[animationIndex].SetCuePiece(item[0], item[1]);
                    break;
                case 2:
                    partAnimations[animationIndex].SetCue(item[0], item[1]);
                    break;
                case 3:
                    partAnimations[animationIndex].SetMoneyForGacha(item[0], item[1]);
                    break;
                case 4:
                    partAnimations[animationIndex].SetCharacter(item[0], item[1]);
                    break;
            }
            animationIndex += 1;
        }
    }

    /// <summary>
    /// Only category 4 fills a card, but any popped item advances the index, so a card of another
    /// category leaves its slot unset.
    /// </summary>
    private void PlayNextCardAnimation(ObtainItemsStruct rewardItems, CharacterCardGachaVP[] cardAnimations) {
        int[] item = rewardItems.Pop();
        if (item != null && item.Length > 0) {
            switch (item[2]) {
                case 4:
                    cardAnimations[animationIndex].SetCharacter(item[0], item[1]);
                    break;
            }
            animationIndex += 1;
        }
    }

    /// <summary>
    /// Ends the sequence, which re-enables HideView and the guarded multi-card repurchase buttons.
    /// </summary>
    void FinishedAnimation() {
        animtionPlaying = false;
    }

    private void ShowDisassembleData() {
        ShowView();
        VP.Disassemble.SetActive(true);
        VP.TitleLabel.text = Localization.Get("22000206");
        VP.TitleLabel2.text = Localization.Get("22000206");
        int count = 0;
        foreach (var item in Data.DisassembledMaterials.Keys) {
            int amount = Data.DisassembledMaterials[item];
            // Materials with zero or negative amounts are skipped and take no slot, so count is
            // the number of shown slots.
            if (amount <= 0) continue;
            BS_MATERIAL materialTable = TableUtil.materialTable(item);
            VP.DisassembledPartsBGSprites()[count].gameObject.SetActive(true);
            VP.DisassembledPartsSprites()[count].spriteName = materialTable.Icon_Name;
            VP.DisassembledPartsCountLabels()[count].text = string.Format("x{0}", amount);
            VP.DisassembledPartsBGSprites()[count].spriteName = GeneralUtils.ItemGradeSprite(materialTable.Grade);
            VP.DisassembledPartsNameLabels()[count].text = Localization.Get(materialTable.Material_Name.ToString());
            count += 1;
        }
        // The grid is repositioned before the unused slots are hidden by the loop below.
        VP.PartItems.GetComponent<UIGrid>().Reposition();
        for (int i = count; i < VP.DisassembledPartsBGSprites().Length; i++) {
            VP.DisassembledPartsBGSprites()[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Resets every layout before a Show method turns on its own, and copies the model's current
    /// Title into both labels, so the model must set Title beforehand.
    /// </summary>
    private void SetAllInActive() {
        VP.UpgradeCardx1.SetActive(false);
        VP.UpgradeCardx10.SetActive(false);
        VP.CharacterCardx1.SetActive(false);
        VP.CharacterX1Animation.DisableParticleFX();
        VP.CharacterCardx10.SetActive(false);
        VP.Disassemble.SetActive(false);
        VP.OtherReward.SetActive(false);
        VP.SingleMissionReward.SetActive(false);
        VP.Free.SetActive(false);
        VP.Payed.SetActive(false);
        VP.CharacterFree.SetActive(false);
        VP.CharacterPayed.SetActive(false);
        VP.TitleLabel.text = Data.Title;
        VP.TitleLabel2.text = Data.Title;
    }

    private void SetCharacterPopupBG() {
        VP.CharacterBG.SetActive(true);
        VP.ItemBG.SetActive(false);
    }

    private void SetItemPopupBG() {
        VP.ItemBG.SetActive(true);
        VP.CharacterBG.SetActive(false);
    }
}
