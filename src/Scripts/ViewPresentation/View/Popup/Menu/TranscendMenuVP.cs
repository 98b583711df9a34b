/*
 * Runs the transcend popup's two tabs: a cue carousel and a paged grid of characters that can be
 * transcended. On the cue side, SetScrollToItem tweens the scroll view onto one CueTranscendenceVP
 * child, keeps the panel clip offset in step while isMoving is set, then shows only that child and
 * raises OnFinished. On the character side, CreateCharGridItem builds groups of three cards, and
 * Click_CharCard records the picked card in saveCharCard. Click_TranscendCharacter checks material
 * 2200 and asks for confirmation before sending the request. The response triggers a character
 * reload, and the reload end shows the new character and rebuilds the grid.
 */
using System;
using UnityEngine;
using LordeTec;

public class TranscendMenuVP : ViewPresentation
{
    public TweenPosition transcedAnimation;

    public Transform CueList;
    public Transform CharacterList;

    public Transform TranscendTop;

    [Header("CueSelection")]
    public GameObject cueTemplate;
    public GameObject noTargetItemList;
    public GameObject targetItemList;

    public UIScrollView scrollView;
    public Transform cueGrid;

    public TweenPosition tweenPos;

    public UIButtonX leftButton;
    public UIButtonX rightButton;

    public UIButtonX transcendButton;
    public UILabel transcendValue;

    /// <summary>
    /// Backing array for buttons; the getter fills it with leftButton and rightButton on first
    /// read.
    /// </summary>
    private UIButtonX[] _buttons;

    [Header("Transcend Info")]
    public UILabel ItemCount;
    public UILabel ItemAmount;
    public UILabel ItemCost;
    public UIButtonX buyItemButton;
    public UIButtonX shopButton;

    public UILabel InfoLable_1;

    [Header("Character Transcend")]
    // Grid
    public UIGrid CharGrid;
    // Character Icon
    public GameObject CharacterCard;
    public GameObject CharacterBlank;
    //Tap Instance
    public UIToggle[] TranscendTaps;

    //ErrorMsg
    public Transform NoTranscendable;

    public Transform NoTransNotice;

    //Button
    public Transform CharLeft;
    public Transform CharRight;
    public Transform CharTranscend;
    public UILabel CharTranscendCost;

    // Net Handle
    private long getSerial = 0;

    // Base Data
    private const string basicTranscendCost = "600";

    // CharPageIndex
    public int CharGridIndex = 0;
    //Saved Toggle Instance
    public Transform saveCharCard = null;


    /// <summary>
    /// Horizontal step between cards in a group, so slots 0, 1 and 2 sit at x = -270, 0 and 270.
    /// </summary>
    private const float CharCardSpace = 270;

    private int startOffsetX;
    private int TargetIndex;
    /// <summary>
    /// While true, UnityUpdate copies the negated scroll position into the panel clip offset on
    /// every frame.
    /// </summary>
    private bool isMoving = false;

    private bool isShowObtainChar = false;

    [HideInInspector]
    public Vector3 defultPos;
    [HideInInspector]
    public Vector2 defultOffset;

    [HideInInspector]
    public bool directShop;

    private CueData _currCueData;
    public UIButtonX[] buttons
    {
        get
        {
            if (this._buttons == null)
            {
                return this._buttons = new UIButtonX[] { leftButton, rightButton };
            }
            else
            {
                return this._buttons;
            }
        }
        set
        {
            this._buttons = value;
        }
    }
    public CueData currCueData
    {
        get { return this._currCueData; }
        private set { this._currCueData = value; }
    }

    public event _OnFinished OnFinished;

    protected override void UnityStart()
    {
        base.UnityStart();
        // Stored before any scrolling happens, so SetDefult can return the view to its starting
        // layout.
        defultPos = scrollView.transform.localPosition;
        defultOffset = scrollView.GetComponent<UIPanel>().clipOffset;
    }

    protected override void UnityUpdate()
    {
        base.UnityUpdate();

        if (isMoving)
        {
            // Sets the clip offset to the opposite of the moved transform, so the clipped window
            // stays put on screen while the content slides under it.
            scrollView.GetComponent<UIPanel>().clipOffset = -scrollView.transform.localPosition;
        }
    }
    public override void Show()
    {
        base.Show();

        // Clears any transcend result still pending from an earlier opening of the popup.
        this.getSerial = 0;
        if (NetworkSession.Verify())
        {
            NetworkSession.Instant.Event.rs_char_transcend += NET_RS_CHAR_TRANSCEND;
        }
    }
    public override void Hide()
    {
        base.Hide();

        if (NetworkSession.Verify())
        {
            // Hide and OnDestroy both detach the handler; removing a handler that is not attached
            // does nothing in C#.
            NetworkSession.Instant.Event.rs_char_transcend -= NET_RS_CHAR_TRANSCEND;
        }
    }
    void OnDestroy()
    {
        if (NetworkSession.Verify())
        {
            NetworkSession.Instant.Event.rs_char_transcend -= NET_RS_CHAR_TRANSCEND;
        }
    }
    public void Set(CueData data)
    {
        currCueData = data;
    }
    public void SetScrollTranscendCue(int i)
    {
        SetScrollToItem(i);
    }

    void SetScrollToItem(int i)
    {
        // An empty grid leaves TargetIndex, currCueData and the tween untouched.
        if (cueGrid.childCount <= 0) return;

        // Every cue is shown so its neighbours are visible during the slide; OnFinishedMove hides
        // all of them but the target again.
        for (int j = 0; j < cueGrid.childCount; ++j)
        {
            cueGrid.GetChild(j).gameObject.SetActive(true);
        }

        TargetIndex = i;

        int childCount = cueGrid.childCount - 1;

        // The arrows use the requested index before it is clamped: with 3 children and i = 5, left
        // is shown, right is hidden, and TargetIndex becomes 2.
        leftButton.gameObject.SetActive(TargetIndex > 0);
        rightButton.gameObject.SetActive(TargetIndex < childCount);

        if (TargetIndex >= cueGrid.childCount)
        {
            TargetIndex = cueGrid.childCount - 1;
        }

        Set(cueGrid.GetChild(TargetIndex).GetComponent<CueTranscendenceVP>().cueData);

        // The tween moves the scroll view to the negation of this point, so a child at x = 500
        // with startOffsetX 0 leaves the view at x = -500.
        Vector3 targetPos = new Vector3(cueGrid.GetChild(TargetIndex).transform.localPosition.x - startOffsetX,
                                        cueGrid.GetChild(TargetIndex).transform.localPosition.y);

        isMoving = true;

        tweenPos.enabled = true;
        tweenPos.from = new Vector3(scrollView.transform.localPosition.x, scrollView.transform.localPosition.y);
        tweenPos.to = -targetPos;
        tweenPos.duration = 0.5f;
        tweenPos.method = UITweener.Method.EaseIn;
        // Restarts the tween from its new from value, even if an earlier slide has not finished.
        tweenPos.ResetToBeginning();

        // Registered as one-shot, so the callback is removed after it fires and repeated scrolls
        // do not stack callbacks.
        EventDelegate.Add(tweenPos.onFinished, new EventDelegate.Callback(OnFinishedMove), true);
    }

    void OnFinishedMove()
    {
        // Ends the per-frame clip sync, then does one last sync at the final position.
        isMoving = false;
        scrollView.GetComponent<UIPanel>().clipOffset = -scrollView.transform.localPosition;

        for (int i = 0; i < cueGrid.childCount; ++i)
            cueGrid.GetChild(i).gameObject.SetActive(i == TargetIndex);

        if (OnFinished != null)
            OnFinished();
    }

    /// <summary>
    /// Index 0 steps left and 1 steps right; a step past either end returns without scrolling.
    /// </summary>
    public void SetScrollTarget(int index)
    {
        int childCount = cueGrid.childCount - 1;

        switch (index)
        {
            case 0:
                if (TargetIndex <= 0) return;
                TargetIndex--;
                SetScrollToItem(TargetIndex);
                break;

            case 1:
                if (TargetIndex >= childCount) return;
                TargetIndex++;
                SetScrollToItem(TargetIndex);
                break;

            default:
                Debug.Log("Wrong Button");
                break;
        }
    }
    /// <summary>
    /// Shows and repositions every cue, clears the selection, and puts the scroll view back to the
    /// stored position and offset. It then runs OnFinishedMove, which leaves only the cue at
    /// TargetIndex active and raises OnFinished.
    /// </summary>
    public void SetDefult()
    {
        for (int i = 0; i < cueGrid.childCount; ++i)
            cueGrid.GetChild(i).gameObject.SetActive(true);

        cueGrid.GetComponent<UIGrid>().Reposition();

        currCueData = null;

        scrollView.transform.localPosition = defultPos;
        scrollView.GetComponent<UIPanel>().clipOffset = defultOffset;

        this.OnFinishedMove();
    }

    /// <summary>
    /// Rebuilds the character grid from scratch, so the old saveCharCard reference is dropped along
    /// with the destroyed cards.
    /// </summary>
    public void CreateCharGridItem()
    {
        // Initialize List
        NGUITools.DestroyChildren(CharGrid.transform);
        if (this.saveCharCard != null) {
            this.saveCharCard = null;
        }

        // Get My Character List
        CharacterModel CharModel = UIModelManager.CharModel;
        // Refreshes the model from the network data before filtering.
        CharModel.myCharacterData = NetData.Instant.MyCharacterData;

        int indexer = 0;
        int index = 0;
        int worker = 0;

        // A character qualifies when it has grade 6 at max level. Grade 7 at max level also
        // qualifies, but only while PAM.Instant.isEnableCharTrans2() is true.
        foreach (CharacterData chardata in CharModel.myCharacterData.Values)
        {
            if (chardata.charGrade == 7 && !PAM.Instant.isEnableCharTrans2())
                continue;
            
            if ((chardata.charGrade == 6) || (chardata.charGrade == 7))
            {
                // 캐릭터 레벨 Max 일 시 출력
                if (chardata.charLevel == chardata.MaxLvl)
                {
                    // Set Grouping
                    index = indexer / 3;
                    // indexer counts the cards placed so far; index is its group and worker its
                    // slot. For example, the fifth card (indexer 4) goes to group 1, slot 1, x =
                    // 0.
                    worker = indexer % 3;

                    if (worker == 0)
                    {
                        // A new group is created whenever a card lands in slot 0, and its sibling
                        // index matches its group number.
                        GameObject newGroup = new GameObject();

                        newGroup.name = "Group_" + index.ToString("D2");

                        newGroup.transform.parent = this.CharGrid.transform;
                        newGroup.transform.localScale = Vector3.one;
                        newGroup.transform.SetSiblingIndex(index);
                    }

                    GameObject newCard = GameObject.Instantiate(this.CharacterCard) as GameObject;
                    // The card is named after the character serial; NET_RQ_CHAR_TRANSCEND parses
                    // this name back to a long.
                    newCard.name = chardata.charSerial.ToString();
                    newCard.transform.parent = this.CharGrid.GetChild(index);
                    newCard.transform.localScale = Vector3.one * 0.9f;
                    newCard.transform.localPosition = new Vector3(-270 + (worker * CharCardSpace), 0.0f, 0.0f);

                    newCard.GetComponent<CharacterCardVP>().CustomModifyMetaData(true, true, false, false, false, true);
                    newCard.GetComponent<CharacterCardVP>().Set(chardata);
                    newCard.GetComponent<CharacterCardVP>().ResizeParticleFX(newCard.transform.localScale.x);

                    newCard.SetActive(true);

                    ++indexer;
                }
            }
        }

        // With no qualifying character, the grid gets one group of three blank cards, the cost
        // label shows the base cost and the info label is cleared.
        if (indexer == 0)
        {
            NoTranscendable.gameObject.SetActive(true);
            // Set Grouping
            GameObject group = new GameObject();

            group.name = "Group_" + index.ToString("D2");

            group.transform.parent = this.CharGrid.transform;
            group.transform.localScale = Vector3.one;
            group.transform.SetSiblingIndex(index);

            this.InfoLable_1.text = string.Empty;

            for (int i = 0; i < 3; ++i)
            {
                GameObject newCard = GameObject.Instantiate(this.CharacterBlank) as GameObject;
                newCard.transform.parent = group.transform;
                newCard.transform.localScale = new Vector3(1, 1, 1) * 0.9f;
                // Blanks are placed at x = 270, 0 and -270 for i = 0, 1 and 2.
                newCard.transform.localPosition = new Vector3(CharCardSpace - (i * CharCardSpace), 0.0f, 0.0f);
                newCard.SetActive(true);
            }

            this.CharTranscendCost.text = basicTranscendCost;
        }
        else
        {
            NoTranscendable.gameObject.SetActive(false);
            // 3개 이하 일 시 빈 슬롯 채우기
            if (worker != 2)
            {
                for (int i = 0; i < (2 - worker); ++i)
                {
                    GameObject newCard = GameObject.Instantiate(this.CharacterBlank) as GameObject;
                    newCard.transform.parent = this.CharGrid.GetChild(index);
                    newCard.transform.localScale = new Vector3(1, 1, 1) * 0.9f;
                    newCard.transform.localPosition = new Vector3(CharCardSpace - (i * CharCardSpace), 0.0f, 0.0f);
                    newCard.SetActive(true);
                }
            }

            // 그리드에 첫번째 자식 - 첫번째 그룹의 1번째 캐릭터카드 액티베이드
            this.CharGrid.GetChild(0).GetChild(0).GetComponent<UIToggle>().value = true;
        }

        this.CharGrid.Reposition();

        // Each rebuild starts on the first page and centres on it.
        this.CharGridIndex = 0;

        this.CharGrid.GetComponent<UICenterOnChild>().CenterOn(this.CharGrid.transform.GetChild(this.CharGridIndex));
        this.Check_CharPage();
    }

    /// <summary>
    /// Selecting CueTap rebuilds the cue grid, resets the carousel and scrolls to the first cue.
    /// Selecting CharTap is refused with a toast unless character transcend is allowed; in that
    /// case the sibling CueTap toggle is switched back on.
    /// </summary>
    public void Toggle_TranscendTap(UIToggle val)
    {
        if (val.value)
        {
            switch (val.name)
            {
                case "CueTap":
                    this.CueList.gameObject.SetActive(true);
                    UIControllerManager.Instant.TranscendController.CreateCueGridItem();
                    this.SetDefult();
                    this.SetScrollTranscendCue(0);
                    break;

                case "CharTap":
                    if (!PAM.Instant.isTranscendCharacter()) {
                        PopupManager.Instant.AddToastMsg(null, Localization.Get("22045001"));
                        val.transform.parent.FindChild("CueTap").GetComponent<UIToggle>().value = true;
                        return;
                    }
                    this.CharacterList.gameObject.SetActive(true);
                    this.CreateCharGridItem();
                    break;
            }
        }
        else
        {
            switch (val.name)
            {
                case "CueTap":
                    // The cue list is hidden only when character transcend is allowed, so a
                    // refused switch to CharTap leaves it visible.
                    if (PAM.Instant.isTranscendCharacter())
                        this.CueList.gameObject.SetActive(false);
                    break;

                case "CharTap":
                    this.CharacterList.gameObject.SetActive(false);
                    break;
            }
        }
    }
    public void Set_TapMenu(int num) {
        for (int i = 0; i < this.TranscendTaps.Length; i++) {
            // optionCanBeNone is switched on briefly so each grouped toggle can be set to false,
            // then switched off again.
            this.TranscendTaps[i].optionCanBeNone = true;
            this.TranscendTaps[i].value = false;
            this.TranscendTaps[i].optionCanBeNone = false;
        }

        // num 1 selects the first tab and 2 the second; any other value leaves every tab off.
        switch (num) {
            case 1:
                this.TranscendTaps[0].value = true;
                break;
            case 2:
                this.TranscendTaps[1].value = true;
                break;
        }
    }
    /// <summary>
    /// The arrow is picked by its transform name, and the index stays within the group range.
    /// Check_CharPage runs afterwards in every case, which also drops the current selection.
    /// </summary>
    public void Click_CharPageController(Transform target) {
        switch(target.name) {
            case "Left":
                if (this.CharGridIndex == 0)
                    break;

                this.CharGridIndex--;
                this.CharGrid.GetComponent<UICenterOnChild>().CenterOn(this.CharGrid.transform.GetChild(this.CharGridIndex));
                break;
            case "Right":
                if (this.CharGridIndex >= this.CharGrid.transform.childCount - 1)
                    break;

                this.CharGridIndex++;
                this.CharGrid.GetComponent<UICenterOnChild>().CenterOn(this.CharGrid.transform.GetChild(this.CharGridIndex));
                break;


        }

        this.Check_CharPage();
    }

    /// <summary>
    /// On select, the card is recorded and the info text is chosen by grade. The cost label takes
    /// Material_Count from the evolution table.
    /// </summary>
    public void Click_CharCard(UIToggle val) {
        if (val.value) {
            this.saveCharCard = val.transform;

            CharacterCardVP charCard = val.GetComponent<CharacterCardVP>();

            BS_CHAR_EVOLUTION transcend = TableUtil.CharEvolutionTable(charCard.CharData);

            if (charCard.CharData.charGrade == 6) {
                this.InfoLable_1.text = Localization.Get("22021002");
            }

            if (charCard.CharData.charGrade == 7) {
                this.InfoLable_1.text = Localization.Get("22021013");
            }

            this.CharTranscendCost.text = transcend.Material_Count.ToString();
        }
        else {
            // On deselect, saveCharCard is cleared only when it is the card that was deselected,
            // so a deselect from another card keeps the current choice.
            if (this.saveCharCard != null && this.saveCharCard == val.transform) {
                this.saveCharCard = null;
                return;
            }
            return;
        }
    }

    public void Check_CharPage() {
        // The left arrow hides on page 0 and the right arrow on the last group; with a single
        // group both are hidden.
        if (this.CharGridIndex == 0) {
            this.CharLeft.gameObject.SetActive(false);
        }
        else {
            this.CharLeft.gameObject.SetActive(true);
        }

        if (this.CharGridIndex >= this.CharGrid.transform.childCount - 1) {
            this.CharRight.gameObject.SetActive(false);
        }
        else {
            this.CharRight.gameObject.SetActive(true);
        }

        if (this.saveCharCard != null) {
            this.saveCharCard.GetComponent<UIToggle>().value = false;
            this.saveCharCard = null;
        }
    }

    public void Click_TranscendCharacter() {
        // The shared block flag is set before any check, and the method returns at once while the
        // flag is set.
        if (GlobalGameData.Instant.b_ClubTournamentButtonBlock) return;
        GlobalGameData.Instant.b_ClubTournamentButtonBlock = true;

        if (!PAM.Instant.isTranscendCharacter()) {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22045001"));
            return;
        }

        if (this.saveCharCard == null) {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22045002"));
            return;
        }

        BS_CHAR_EVOLUTION transcend = TableUtil.CharEvolutionTable(this.saveCharCard.GetComponent<CharacterCardVP>().CharData);

        // The count of material 2200 must reach Material_Count; a missing entry counts as not
        // enough.
        if (InventoryModel.MyMaterialsIndex.ContainsKey(2200)) {
            if (InventoryModel.MyMaterialsIndex[2200].Count < transcend.Material_Count) {
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22021011"));
                return;
            }
        }
        else {
            PopupManager.Instant.AddToastMsg(null, Localization.Get("22021011"));
            return;
        }

        // Confirming the dialog calls NET_RQ_CHAR_TRANSCEND; the message is filled with the
        // material count and the localized character name.
        PopupManager.Instant.AddMsgBoxOkCancel(this.NET_RQ_CHAR_TRANSCEND, null, string.Format(Localization.Get("22045003"), transcend.Material_Count, Localization.Get(transcend.Char_Name.ToString())), GeneralUtils.OK, GeneralUtils.CANCEL, false, true);
    }

    private void NET_RQ_CHAR_TRANSCEND() {
        // Sends the serial held in the selected card's name.
        NetworkSession.Instant.On_rq_char_transcend(long.Parse(this.saveCharCard.name));
    }

    private void NET_RS_CHAR_TRANSCEND(rs_char_transcend Protocol) {
        switch (Protocol.result) {
            case (int)eResultCode.RESULT_OK:
                // Find Take Serial
                CharacterModel CharModel = UIModelManager.CharModel;
                CharModel.myCharacterData = NetData.Instant.MyCharacterData;

                this.getSerial = 0;

                // getSerial is set only when the serial returned in the response is present in the
                // current character data; otherwise it stays 0.
                foreach (CharacterData chardata in CharModel.myCharacterData.Values) {
                    if (chardata.charSerial == Protocol.charSerial) {
                        this.getSerial = Protocol.charSerial;
                    }
                }

                // Reload Char Information
                NetworkSession.Instant.Event.rs_char_load_end_event += this.NET_RS_CHAR_LOAD_END;
                NetworkSession.Instant.On_rq_char_load();

                // Shows the remaining material 2200 count, or 0 when there is no entry.
                ItemCount.text = (InventoryModel.MyMaterialsIndex.ContainsKey(2200) ? InventoryModel.MyMaterialsIndex[2200].Count : 0).ToString();
                break;
            case (int)eResultCode.RESULT_UNKNOWN:
            default:
                // RESULT_UNKNOWN and any other non-OK result show the same failure toast.
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22045005"));
                break;
        }

    }

    private void NET_RS_CHAR_LOAD_END(rs_char_load_end Protocol) {
        // Detaches first, so each reload is handled only once even when the view is inactive.
        NetworkSession.Instant.Event.rs_char_load_end_event -= this.NET_RS_CHAR_LOAD_END;

        if (this.IsActive) {
            // Get My Character List
            CharacterModel CharModel = UIModelManager.CharModel;
            CharModel.myCharacterData = NetData.Instant.MyCharacterData;

            CharacterData generated = null;

            foreach (CharacterData chardata in CharModel.myCharacterData.Values) {
                if (chardata.charSerial == this.getSerial) {
                    generated = chardata;
                    break;
                }
            }

            // Nothing is shown when no pending serial is set or the character is missing from the
            // reloaded data.
            if (generated == null || this.getSerial == 0)
                return;

            ReferenceManager.ReceivedNormalCharacter(generated, Localization.Get("22045009"), null);
            // The grid is rebuilt with the reloaded data before getSerial is cleared, so a later
            // reload shows no second popup.
            this.CreateCharGridItem();

            this.getSerial = 0;

            // The log text is the character name and grade joined by an underscore, sent to both
            // Flurry and Firebase.
            string logmsg = string.Format("{0}_{1}", generated.Name, generated.charGrade);
            FlurryEvent.SendFlurryEvent(LOBBY.Transcend.EventName, LOBBY.Transcend.Name.Transcend_Character_Run.ToString(), logmsg);
            FirebaseManager.Instant.Get().SendLogEvent(LOBBY.Transcend.EventName, LOBBY.Transcend.Name.Transcend_Character_Run.ToString(), logmsg);
        }
    }

    /// <summary>
    /// Signature of the OnFinished event, raised by OnFinishedMove.
    /// </summary>
    public delegate void _OnFinished();
}
