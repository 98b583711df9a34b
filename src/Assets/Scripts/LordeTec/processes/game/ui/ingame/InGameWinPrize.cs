/*
 * Drives the in-game header that shows the match prize, win counts and remaining time. In
 * one-on-one 3-cushion betting matches it also shows an animated combo counter or a counting-up
 * table-money display. Start picks one of three setups by match type and game mode, and for
 * 3-cushion it looks up child objects by name that the later update methods depend on. Each frame,
 * Update refreshes the clock, latches whether betting rules apply, then advances the combo and
 * table-money displays. Those two displays share one timer and take turns through the dpType
 * state. Other code reaches it through the static Instant, for example to request a table-money
 * refresh or a bank-shot animation.
 */
using UnityEngine;
using LordeTec;
using System;

public class InGameWinPrize : MonoBehaviour
{
    /// <summary>
    /// Single live instance: Awake sets it and OnDestroy clears it, so a second instance would
    /// overwrite it.
    /// </summary>
    static InGameWinPrize _Instant = null;
    public static InGameWinPrize Instant { get { return _Instant; } }

    void Awake()
    {
        _Instant = this;
    }

    void Start()
    {
        // Club races get their own layout whatever the game mode; every other match type splits on
        // 8-ball versus 3-cushion.
        if (GlobalGameData.Instant.matchType != MatchType.ClubRace)
        {
            if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
            {
                Start8BallMode();
            }
            else
            {
                Start3CushionMode();
            }
        }
        else
        {
            StartClubRace();
        }

        // The remaining-time widget is hidden only for mission stages.
        objMatchTime.gameObject.SetActive(GlobalGameData.Instant.matchType != MatchType.MissionStage);

        // The rule panel appears only with 3-cushion outside-rail scoring, the same check
        // ShowBankShotNotify makes before animating it.
        bool bUseOutsideRailScore = MatchHelper.is3CushionOutsideRailScore();
        objGameRule.SetActive(bUseOutsideRailScore);
    }

    public GameObject objBack;                          // 배경
    public GameObject objIcon;                          // 아이콘

    public GameObject ClubTournament;
    public GameObject objLabel;                         // 당구장 레이블 객체
    public UILabel uiPlayer1Score;
    public UILabel uiPlayer2Score;

    public GameObject objTimeBack;                      // 남은시간 배경
    public GameObject objCushionCombo;                  // 연속득점 배경
    public GameObject objMatchTime;                     // 남은 시간 : xx초
    public GameObject objCushion3Table;                 // 3쿠션 테이블머니 배경
    public GameObject objClubRace;                      // 클럽전 몇강 객체
    public UILabel uiTimeLabel;                         // 남은시간 레이블
    /// <summary>
    /// Seven digit slots for table money. They are filled by name lookup only in Start3CushionMode,
    /// so the table-money display relies on that setup having run.
    /// </summary>
    GameObject[] objGoldNums = new GameObject[MAX_CUSHION_TABLE_GOLD_NUM];
    UILabel[] uiGoldNumTexts = new UILabel[MAX_CUSHION_TABLE_GOLD_NUM];
    const int MAX_CUSHION_TABLE_GOLD_NUM = 7; // 테이블머니 자릿수

    GameObject objComboStar1;
    GameObject objComboStar2;
    UISprite uiMulMarkSprite;
    UISprite uiComboNum1;
    UISprite uiComboNum2;

    /// <summary>
    /// 연속득점 회전 변수
    /// </summary>
    int currCushionCombo;                               // 현재 3쿠션 연속득점
    /// <summary>
    /// The two stars start half a turn apart and rotate by the same step, keeping that offset;
    /// hiding either effect resets them to 0 and 180.
    /// </summary>
    float comboAngleStar1 = 0;                          // 별의 각도
    float comboAngleStar2 = 180;
    /// <summary>
    /// goalTableMoney is the last value read from the match, currTableMoney is the value drawn, and
    /// incTableMoney is the step added per tick.
    /// </summary>
    long goalTableMoney = 0;
    long currTableMoney = 0;
    long incTableMoney = 0;
    int[] goldNumValues = new int[MAX_CUSHION_TABLE_GOLD_NUM];
    /// <summary>
    /// Set by ShowCushion3TableMoneyUI and cleared after a read in UpdateCushionTableMoney, so the
    /// match value is fetched only on request.
    /// </summary>
    bool checkTableMoney = false;
    /// <summary>
    /// Latched in Update: once a frame finds betting rules on in a one-on-one 3-cushion match, it
    /// stays true.
    /// </summary>
    bool is3CushionBetting = false;
    // 이펙트 표시 타입
    public enum DPType
    {
        Normal = 0,
        Cushion3Table,
        Cushion3Combo,
    }
    /// <summary>
    /// Says which effect owns the header. Normal lets either effect start, and while one effect is
    /// active the other's update is skipped, which also keeps the shared comboTimer from being
    /// driven by both.
    /// </summary>
    DPType dpType = DPType.Normal;

    /// <summary>
    /// Counts plays of the bank-shot animation so ShowBankShotNotify can stop after four.
    /// </summary>
    private int backShotNotifyCount = 0;  // 뱅크샷 애니메이션 출력 횟수

    void Start8BallMode()
    {
        objTimeBack.SetActive(false);
        uiTimeLabel.gameObject.SetActive(false);
        objCushionCombo.SetActive(false);
        objCushion3Table.SetActive(false);
        objClubRace.SetActive(false);

        ClubTournament.SetActive(false);

        // Exercise matches show no prize label and no scores.
        if (MatchHelper.CurrMatchType() == MatchType.Exercise) //exercise
        {
            objLabel.SetActive(false);
            uiPlayer1Score.gameObject.SetActive(false);
            uiPlayer2Score.gameObject.SetActive(false);
        }
        else
        {
            UILabel objUILabel = objLabel.GetComponent<UILabel>();
            // The prize text is written only when Document.Verify() returns true; otherwise the
            // label keeps its existing text.
            if (Document.Verify()) objUILabel.text = NetData.Instant.MatchPrizeMoney;

            SetPlayerScore();
        }
    }

    void Start3CushionMode()
    {
        objBack.SetActive(false);
        objClubRace.SetActive(false);

        // Club tournament matches swap the icon and prize label for the ClubTournament object.
        if (GlobalGameData.Instant.matchType == MatchType.ClubTournament
            || GlobalGameData.Instant.matchType == MatchType.ClubTournamentPrematch)
        {
            objIcon.SetActive(false);
            ClubTournament.SetActive(true);

            objLabel.SetActive(false);
        }
        else
        {
            ClubTournament.SetActive(false);
            objLabel.SetActive(true);
        }

        // Moves the label to y = -2 in every 3-cushion layout.
        Vector3 vLocalpos = objLabel.gameObject.transform.localPosition;
        vLocalpos.y = -2;
        objLabel.gameObject.transform.localPosition = vLocalpos;

        if (!MatchHelper.isExerciseMatch())
        {
            UILabel objUILabel = objLabel.GetComponent<UILabel>();
            if (Document.Verify()) objUILabel.text = NetData.Instant.MatchPrizeMoney;
        }
        // Starts the 2-second timer that UpdateWinPrize uses to alternate the label text; race and
        // club race matches never start it.
        if (!MatchHelper.isRaceMatch() && !MatchHelper.isClubRaceMatch() && GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
        {
            prizeTimer.StartTimer(2f);
        }
        // These children must exist under exactly these names, because the results are used
        // without null checks.
        Transform tbCombo = objCushionCombo.transform.FindChild("LightStar1");
        Transform tbCombo2 = objCushionCombo.transform.FindChild("LightStar2");
        Transform mulMark = objCushionCombo.transform.FindChild("MulMark");
        Transform comboNum1 = objCushionCombo.transform.FindChild("ComboNum1");
        Transform comboNum2 = objCushionCombo.transform.FindChild("ComboNum2");
        objComboStar1 = tbCombo.gameObject;
        objComboStar2 = tbCombo2.gameObject;
        uiMulMarkSprite = mulMark.GetComponent<UISprite>();
        uiComboNum1 = comboNum1.GetComponent<UISprite>();
        uiComboNum2 = comboNum2.GetComponent<UISprite>();

        // Slots named GoldNum1 to GoldNum7 are stored at index 0 to 6, and each must have a
        // NumText child with a UILabel.
        Transform goldNumParent = this.transform.FindChild("Cushion3Table"); // 활성화 비활성화때문에
        if (goldNumParent != null)
        {
            for (int i = 1; i <= MAX_CUSHION_TABLE_GOLD_NUM; i++)
            {
                Transform goldNumTf = goldNumParent.FindChild("GoldNum" + i);
                objGoldNums[i - 1] = goldNumTf.gameObject;

                Transform numTextTf = goldNumTf.FindChild("NumText");
                uiGoldNumTexts[i - 1] = numTextTf.GetComponent<UILabel>();
            }
        }

        // Both 3-cushion effects start hidden until state changes in Update show them.
        objCushionCombo.SetActive(false);
        if (objCushion3Table != null)
        {
            objCushion3Table.SetActive(false);
        }
        SetPlayerScore();
    }

    void StartClubRace()
    {
        objClubRace.SetActive(true);
        Transform matchLabelTf = objClubRace.transform.FindChild("MatchLabel");
        if (matchLabelTf != null)
        {
            string text = string.Empty;
            // Maps the current league round to a localized label; any value other than 32, 16, 8,
            // 4 or 2 leaves the label empty.
            switch (UIModelManager.ClubBattle.LeagueState)
            {
                case 32: text = Localization.Get("22000592"); break;
                case 16: text = Localization.Get("22000593"); break;
                case 8:  text = Localization.Get("22000594"); break;
                case 4:  text = Localization.Get("22000595"); break;
                case 2: text = Localization.Get("22000596"); break;
                default: break;
            }
            matchLabelTf.GetComponent<UILabel>().text = text;
        }
        objCushionCombo.SetActive(false);
        objCushion3Table.SetActive(false);
        objBack.SetActive(false);
        objIcon.SetActive(false);
        objLabel.SetActive(false);
    }

    void Update()
    {
        // Pressing the U key plays the bank-shot animation, subject to the same checks as any
        // other caller.
        if (Input.GetKeyDown(KeyCode.U))
        {
            ShowBankShotNotify();
        }
        float fElapsed = Time.deltaTime;

        UpdateMatchTime(fElapsed);

        if (!is3CushionBetting)
        {
            // Re-checked every frame until it becomes true.
            is3CushionBetting = isCushion3OneVsOne() && MatchHelper.Is3CushionBettingRule();
        }

        // Combo and table money update only in betting matches; the prize label toggle below runs
        // regardless and makes its own checks.
        if (is3CushionBetting)
        {
            UpdateCushionCombo(fElapsed);
            UpdateCushionTableMoney(fElapsed);
        }
        UpdateWinPrize(fElapsed);
    }

    void OnDestroy()
    {
        _Instant = null;
    }

    /// <summary>
    /// Alternates the prize label every 2 seconds between per-point gold and match prize money,
    /// each in its own color. It runs only in non-exercise, non-race 3-cushion matches under
    /// betting rules. showWinPrize starts true, so the first swap shows the per-point amount and
    /// the next shows the prize money.
    /// </summary>
    void UpdateWinPrize(float fElapsed)
    {
        if (GlobalGameData.Instant.gameMode != GameMode.Mode3Cushion) return;
        if (!MatchHelper.Is3CushionBettingRule()) return;
        if (!MatchHelper.isInstantValid()) return;
        if (MatchHelper.isExerciseMatch()) return;
        if (MatchHelper.isRaceMatch()) return;
        if (MatchHelper.isClubRaceMatch()) return;

        prizeTimer.UpdateFrame(fElapsed);

        if (prizeTimer.isFinish())
        {
            if (showWinPrize)
            {
                UILabel objUILabel = objLabel.GetComponent<UILabel>();
                if (Document.Verify())
                {
                    objUILabel.color = new Color(0x47 / 255f, 0xc8 / 255f, 0x1c / 255f);
                    objUILabel.text = "점당:" + RoomUtils.RoomScoreGold();
                }
            }
            else
            {
                UILabel objUILabel = objLabel.GetComponent<UILabel>();
                if (Document.Verify())
                {
                    objUILabel.color = new Color(0xe6 / 255f, 0xff / 255f, 00 / 255f);
                    objUILabel.text = "상금:" + NetData.Instant.MatchPrizeMoney;
                }
            }
            // Flips the flag for the next swap and restarts the same 2-second interval.
            showWinPrize = !showWinPrize;
            prizeTimer.Reset();
        }
    }

    bool showWinPrize = true;
    /// <summary>
    /// comboTimer is shared: ShowCushionComboUI sets it to 0.075 s for star rotation, and
    /// ShowCushionTableMoneyUI sets it to 0.05 s for counting.
    /// </summary>
    ElapsedTimer prizeTimer = new ElapsedTimer();
    ElapsedTimer comboTimer = new ElapsedTimer();

    void UpdateMatchTime(float fElapsed)
    {
        // 8-ball matches have no clock display.
        if (GlobalGameData.Instant.gameMode != GameMode.Mode8Ball)
        {
            // Truncates the remaining time and splits it into minutes and seconds, so 125.7 is
            // drawn as 2 : 05. The label is rewritten only when either part changes.
            int nTotalSecond = (int)MatchHelper.RemainMatchTime();
            int nMin = nTotalSecond / 60;
            int nSec = nTotalSecond % 60;

            if (currMatchTimeMin != nMin || currMatchTimeSec != nSec)
            {
                string strSec = string.Format("{0:D2}", nSec);
                uiTimeLabel.text = nMin + " : " + strSec;

                currMatchTimeMin = nMin;
                currMatchTimeSec = nSec;
            }
        }
    }

    /// <summary>
    /// Both start at -1 so the first update always writes the label.
    /// </summary>
    int currMatchTimeMin = -1;
    int currMatchTimeSec = -1;

    void UpdateCushionCombo(float fElasped)
    {
        Player currPlayer = MatchHelper.GetCurrTurnPlayer();
        if (currPlayer == null) return;
        if (dpType == DPType.Normal || dpType == DPType.Cushion3Combo)
        {
            // The count is shifted by one. A CushionCombo of 0 or 1 gives 0 and hides the effect,
            // 2 or more shows it, and comboNum below adds the one back to draw the real count.
            int newCushionCombo = currPlayer.CushionCombo - 1;
            if (newCushionCombo < 0) newCushionCombo = 0;

            if (newCushionCombo != currCushionCombo)
            {
                if (newCushionCombo > 0)
                {
                    // The effect is switched on only on the change from zero; changes between two
                    // nonzero counts just redraw the digits.
                    if (currCushionCombo == 0)
                    {
                        dpType = DPType.Cushion3Combo;
                        ShowCushionComboUI(true);
                    }
                }
                else
                {
                    dpType = DPType.Normal;
                    ShowCushionComboUI(false);
                }
                string imageName = "InGame_Combo_";
                int comboNum = newCushionCombo + 1;

                // A two-digit count uses both sprites side by side at normal scale, so 12 picks
                // InGame_Combo_1 and InGame_Combo_2. A single digit uses only the first sprite,
                // moved to x 20 and scaled 1.2.
                if (comboNum >= 10)
                {
                    uiComboNum1.gameObject.SetActive(true);
                    uiComboNum2.gameObject.SetActive(true);
                    uiComboNum1.gameObject.transform.localPosition = new Vector3(0, 0, 0);
                    uiComboNum2.gameObject.transform.localPosition = new Vector3(40.0f, 0, 0);
                    uiComboNum1.gameObject.transform.localScale = Vector3.one;
                    uiComboNum2.gameObject.transform.localScale = Vector3.one;

                    uiComboNum1.spriteName = imageName + (comboNum / 10);
                    uiComboNum2.spriteName = imageName + (comboNum % 10);
                }
                else
                {
                    uiComboNum1.gameObject.SetActive(true);
                    uiComboNum2.gameObject.SetActive(false);
                    uiComboNum1.gameObject.transform.localPosition = new Vector3(20.0f, 0, 0);
                    uiComboNum1.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);

                    uiComboNum1.spriteName = imageName + (comboNum % 10);
                }

                currCushionCombo = newCushionCombo;
            }

            // While the effect is on, each 0.075 s tick turns both stars by -18 degrees, giving a
            // full turn in 20 ticks, or 1.5 s.
            if (currCushionCombo > 0)
            {
                comboTimer.UpdateFrame(fElasped);
                if (comboTimer.isFinish())
                {
                    comboAngleStar1 -= 18f;
                    comboAngleStar2 -= 18f;

                    objComboStar1.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, comboAngleStar1));
                    objComboStar2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, comboAngleStar2));

                    comboTimer.Reset();
                }
            }
        }
    }

    //===========================================================
    void UpdateCushionTableMoney(float fElapsed)
    {
        // Reads the match value only on request and not while the combo is showing. A request made
        // during the combo stays pending until dpType returns to Normal.
        if (dpType == DPType.Normal || dpType == DPType.Cushion3Table)
        {
            if (checkTableMoney)
            {
                long newCounshionTableMoney = Cushion3Match.Instant.GetCushion3TableMoney();
                if (newCounshionTableMoney != goalTableMoney)
                {
                    if (newCounshionTableMoney > 0)
                    {
                        dpType = DPType.Cushion3Table;
                        ShowCushionTableMoneyUI(true);
                        // This draw runs before goalTableMoney and incTableMoney are updated
                        // below, so it steps with the previous increment. On the first show that
                        // increment is 0, so the current count is drawn unchanged.
                        CalcCushionTableMoney();
                    }
                    else
                    {
                        dpType = DPType.Normal;
                        ShowCushionTableMoneyUI(false);
                    }
                    goalTableMoney = newCounshionTableMoney;
                    if (dpType == DPType.Cushion3Table)
                    {
                        // Each tick adds a tenth of the gap. From 0 to 12345 the step is 1234,
                        // reaching 12340 after ten ticks and clamping to 12345 on the eleventh.
                        incTableMoney = (goalTableMoney - currTableMoney) / 10;
                    }
                }
                // Cleared even when the value read has not changed.
                checkTableMoney = false;
            }
        }

        // Called on every betting frame; it returns at once unless table money is showing and
        // still below the goal.
        UpdateDisplayCushionTableMoney(fElapsed);
    }

    /// <summary>
    /// Advances the drawn count one step, clamped to the goal, and lays out its digits. Digits are
    /// taken least significant first, then slot i gets the digit at length - i - 1, so the leftmost
    /// slot holds the most significant digit. Slots sit 19 units apart starting at -(n-1) × 9.5, so
    /// 345 is placed at x = -19, 0 and 19, and unused slots are hidden. A value of 0 still yields
    /// one digit.
    /// </summary>
    void CalcCushionTableMoney()
    {
        currTableMoney += incTableMoney;
        if (currTableMoney >= goalTableMoney) currTableMoney = goalTableMoney;
        String tableMoneyString = currTableMoney.ToString();
        int numOfTotalDigit = tableMoneyString.Length;

        float gapOfNums = 9.5f;
        float startPostion = -((numOfTotalDigit - 1) * gapOfNums);

        int overCheck = 0;
        long temp = currTableMoney;
        while (true)
        {
            goldNumValues[overCheck] = (int)(temp % 10);
            temp /= 10;

            if (temp == 0) break;

            overCheck++;
        }

        for (int i = 0; i < MAX_CUSHION_TABLE_GOLD_NUM; ++i)
        {
            if (i >= numOfTotalDigit)
            {
                objGoldNums[i].SetActive(false);
            }
            else
            {
                objGoldNums[i].SetActive(true);
                uiGoldNumTexts[i].text = goldNumValues[numOfTotalDigit - i - 1].ToString();

                Vector3 goldLocalPos = objGoldNums[i].transform.localPosition;
                goldLocalPos.x = (startPostion) + i * gapOfNums * 2;
                objGoldNums[i].transform.localPosition = goldLocalPos;
            }
        }
    }

    void UpdateDisplayCushionTableMoney(float fElapsed)
    {
        if (dpType != DPType.Cushion3Table) return;

        if (currTableMoney >= goalTableMoney) return; // 혹시몰라서 호출전에 최대값 이상으로 넘어가지 않는지 체크한다.

        // Uses the 0.05 s interval set by ShowCushionTableMoneyUI, so the count steps 20 times a
        // second.
        comboTimer.UpdateFrame(fElapsed);
        if (comboTimer.isFinish())
        {
            CalcCushionTableMoney();
            comboTimer.Reset();
        }
    }

    /// <summary>
    /// True for 3-cushion matches that are not race, club race or exercise matches; Update combines
    /// this with the betting-rule check.
    /// </summary>
    bool isCushion3OneVsOne()
    {
        if (GlobalGameData.Instant.gameMode != GameMode.Mode3Cushion) return false;
        if (MatchHelper.isRaceMatch()) return false;
        if (MatchHelper.isClubRaceMatch()) return false;
        if (MatchHelper.isExerciseMatch()) return false;
        return true;
    }
    //===========================================================

    void SetPlayerScore()
    {
        // Scores appear only outside mission stages and once either side has a nonzero score; each
        // label shows the count followed by 승. In every other case both labels are hidden.
        if (!MatchHelper.isMissionStage())
        {
            if (NetData.Instant.myMatchScore != 0 || NetData.Instant.opponentMatchScore != 0)
            {
                if (uiPlayer1Score.gameObject.activeSelf == false)
                {
                    uiPlayer1Score.gameObject.SetActive(true);
                    uiPlayer2Score.gameObject.SetActive(true);
                }

                string win = "승";

                uiPlayer1Score.text = NetData.Instant.myMatchScore.ToString() + win;
                uiPlayer2Score.text = NetData.Instant.opponentMatchScore.ToString() + win;
                return;
            }
        }


        uiPlayer1Score.gameObject.SetActive(false);
        uiPlayer2Score.gameObject.SetActive(false);
    }

    #region BankShot
    [Header("Game Rule")]
    public GameObject objGameRule;  // 게임룰 객체
    public GameObject objRule1;     // 번호 회색
    public GameObject objRule2;     // 번호 초록

    /// <summary>
    /// 뱅크샷 애니메이션 종료후 이벤트
    /// </summary>
    public void OnBankShotNotifyFinish()
    {
        // Undoes the swap made by ShowBankShotNotify, returning the rule display to its resting
        // state for the next play.
        objRule1.SetActive(true);
        objRule2.SetActive(false);
    }
    #endregion

    #region Show UI
    /// <summary>
    /// Showing the combo hides the prize icon and label, re-applies the current star angles and
    /// starts the 0.075 s rotation interval. Hiding it restores the icon and label and resets the
    /// angles to 0 and 180.
    /// </summary>
    void ShowCushionComboUI(bool show)
    {
        if (show)
        {
            objCushionCombo.SetActive(true);
            objComboStar1.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, comboAngleStar1));
            objComboStar2.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, comboAngleStar2));
            comboTimer.StartTimer(0.075f);
            uiMulMarkSprite.gameObject.SetActive(true);
            uiComboNum1.gameObject.SetActive(true);
            uiComboNum2.gameObject.SetActive(true);

            objIcon.SetActive(false);
            objLabel.SetActive(false);
        }
        else
        {
            objCushionCombo.SetActive(false);
            comboAngleStar1 = 0f;
            comboAngleStar2 = 180f;

            objIcon.SetActive(true);
            objLabel.SetActive(true);
        }
    }

    /// <summary>
    /// Showing table money hides the combo sprites and the prize icon and label, and sets the
    /// shared timer to 0.05 s. Hiding it restores the icon and label and resets the star angles.
    /// </summary>
    void ShowCushionTableMoneyUI(bool show)
    {
        if (show)
        {
            if (objCushion3Table != null)
            {
                objCushion3Table.SetActive(true);
            }
            comboTimer.StartTimer(1 / 20.0f);
            uiMulMarkSprite.gameObject.SetActive(false);
            uiComboNum1.gameObject.SetActive(false);
            uiComboNum2.gameObject.SetActive(false);

            objIcon.SetActive(false);
            objLabel.SetActive(false);
        }
        else
        {
            if (objCushion3Table != null)
            {
                objCushion3Table.SetActive(false);
            }
            comboAngleStar1 = 0f;
            comboAngleStar2 = 180f;

            objIcon.SetActive(true);
            objLabel.SetActive(true);
        }
    }

    /// <summary>
    /// Only raises a request; a later Update reads the value and changes the display, and only in
    /// betting matches.
    /// </summary>
    public void ShowCushion3TableMoneyUI()
    {
        checkTableMoney = true;
    }

    public void ShowMatchTime(bool show)
    {
        objMatchTime.gameObject.SetActive(show);
    }

    /// <summary>
    /// Hiding also hides the icon, but showing leaves the icon as it was.
    /// </summary>
    public void ShowWinPrize(bool show)
    {
        objBack.gameObject.SetActive(show);
        objLabel.gameObject.SetActive(show);
        if (!show)
        {
            objIcon.gameObject.SetActive(show);
        }
    }

    /// <summary>
    /// 뱅크샷 애니메이션을 실행한다.
    /// </summary>
    public void ShowBankShotNotify()
    {
        // Plays only with outside-rail scoring. Because the count is checked before it is raised,
        // it plays at counts 0 to 3, four times in all.
        if (!MatchHelper.is3CushionOutsideRailScore()) return;

        if (backShotNotifyCount > 3) return; // 2016.10.05 안드로이드 렉현상으로 몇번 이상은 실행 안되도록 함.

        objRule1.SetActive(false);
        objRule2.SetActive(true);

        // Every TweenPosition and TweenScale on the green object is re-enabled and rewound, so the
        // animation replays from the start each time.
        TweenPosition[] positions = objRule2.GetComponents<TweenPosition>();
        foreach (TweenPosition tween in positions)
        {
            tween.enabled = true;
            tween.ResetToBeginning();
        }

        TweenScale[] scales = objRule2.GetComponents<TweenScale>();
        foreach (TweenScale tween in scales)
        {
            tween.enabled = true;
            tween.ResetToBeginning();
        }

        backShotNotifyCount++;
    }
    #endregion
}
