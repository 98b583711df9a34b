/*
 * Fills the arena shop info popup with the text, images and two reward slots for whichever of four
 * tabs is selected. Show switches to the first tab. Toggle_TapMenu, given a tab toggle, reads the
 * tab number from the toggle's object name and pulls that tab's reward entries from PAM.Instant.
 * m_RewardUpdate turns one entry into a title, sprite and value in one of the two reward slots. An
 * unknown tab changes nothing, and an unknown reward kind raises a debug alert.
 */
using UnityEngine;
using LordeTec;

public class ArenaShopInfoPopupVP : PopupVP
{
    [Header("Notice Area")]
    public UILabel noticeInfo_Label;
    public UILabel noticeTitleMiddle_Label;
    public UILabel noticeTitleBottom_Label;

    [Header("Transcend")]
    public Transform TranscendTrn;
    public UILabel Transcend_Label;
    
    [Header("Reward Cue Img & Label")]
    public UISprite rewardCue_sprite;
    public UILabel cueTitle_Label;
    public UILabel cueInfo_Label;
    
    [Header("Tap Menu")]
    public UIToggle[] Taps = new UIToggle[4];

    [Header("Reward Box Img & Label")]
    public UILabel[] rewardTitle_label = new UILabel[2];
    public UISprite[] rewardImg_sprite = new UISprite[2];
    public UILabel[] rewardValue_label = new UILabel[2];

    public override void Show()
    {
        base.Show();
        // Runs after base.Show, so each time the popup opens it starts on the first tab, whatever
        // tab was chosen last time.
        Initialize();
    }

    public override void Hide()
    { 
        base.Hide();
    }

    private void Initialize()
    {
        Taps[0].value = true;
    }
    
    public void Toggle_TapMenu(UIToggle val)
    {
        // Only the toggle being switched on is handled; a call for a toggle turning off returns
        // without touching the labels.
        if (val.value)
        {
            // The tab number is the text after the first underscore of the object's name, e.g. a
            // toggle named Tap_3 gives 3. A name without an underscore, or with a non-numeric
            // part, throws. A number outside 1 to 4 matches no case and leaves the popup as it
            // was.
            switch (int.Parse(val.transform.name.Split('_')[1]))
            {
                case 1:
                    noticeInfo_Label.text = Localization.Get("22030521");
                    noticeTitleMiddle_Label.text = Localization.Get("22030524");
                    noticeTitleBottom_Label.text = Localization.Get("22030506");

                    // Tab 1 is the only tab that hides the Transcend row; tabs 2 to 4 show it and
                    // set its label, so this line is what clears it when returning to tab 1.
                    TranscendTrn.gameObject.SetActive(false);

                    // Only the first two gacha entries are shown, one per reward slot, so the data
                    // needs at least two entries.
                    for (int i = 0; i < 2; i++)
                    { 
                        m_RewardUpdate(i, PAM.Instant.GetArena1GachaData()[i].rewardType, PAM.Instant.GetArena1GachaData()[i].itemIndex, PAM.Instant.GetArena1GachaData()[i].value);
                    }
                    rewardCue_sprite.spriteName = "arena_cueshop1";
                    cueTitle_Label.text = Localization.Get("22030515");
                    cueInfo_Label.text = Localization.Get("22030516");

                    break;
                    
                case 2:
                    noticeInfo_Label.text = Localization.Get("22030522");
                    noticeTitleMiddle_Label.text = Localization.Get("22030524");
                    noticeTitleBottom_Label.text = Localization.Get("22030507");

                    TranscendTrn.gameObject.SetActive(true);
                    Transcend_Label.text = Localization.Get("22030519");

                    for (int i = 0; i < 2; i++)
                    {
                        m_RewardUpdate(i, PAM.Instant.GetArena2GachaData()[i].rewardType, PAM.Instant.GetArena2GachaData()[i].itemIndex, PAM.Instant.GetArena2GachaData()[i].value);
                    }
                    rewardCue_sprite.spriteName = "arena_cueshop2";
                    cueTitle_Label.text = Localization.Get("22030515");
                    cueInfo_Label.text = Localization.Get("22030517");
                    break;

                case 3:
                    noticeInfo_Label.text = Localization.Get("22030523");
                    noticeTitleMiddle_Label.text = Localization.Get("22030524");
                    noticeTitleBottom_Label.text = Localization.Get("22030508");

                    TranscendTrn.gameObject.SetActive(true);
                    Transcend_Label.text = Localization.Get("22030520");

                    for (int i = 0; i < 2; i++)
                    {
                        m_RewardUpdate(i, PAM.Instant.GetArena3GachaData()[i].rewardType, PAM.Instant.GetArena3GachaData()[i].itemIndex, PAM.Instant.GetArena3GachaData()[i].value);
                    }
                    rewardCue_sprite.spriteName = "arena_cueshop3";
                    cueTitle_Label.text = Localization.Get("22030515");
                    cueInfo_Label.text = Localization.Get("22030518");
                    break;

                case 4:
                    // Tab 4 reads the myth gacha data instead of the arena data used by tabs 1 to
                    // 3. It also uses its own keys for the middle title and cue title, which tabs
                    // 1 to 3 share.
                    noticeInfo_Label.text = Localization.Get("22090002");
                    noticeTitleMiddle_Label.text = Localization.Get("22090001");
                    noticeTitleBottom_Label.text = Localization.Get("22090003");

                    TranscendTrn.gameObject.SetActive(true);
                    Transcend_Label.text = Localization.Get("22090009");

                    for (int i = 0; i < 2; i++)
                    {
                        m_RewardUpdate(i, PAM.Instant.GetMythGachaData()[i].rewardType, PAM.Instant.GetMythGachaData()[i].itemIndex, PAM.Instant.GetMythGachaData()[i].value);
                    }
                    rewardCue_sprite.spriteName = "arena_cueshop4";
                    cueTitle_Label.text = Localization.Get("22090010");
                    cueInfo_Label.text = Localization.Get("22090008");
                    break;
            }
        }
    }

    /// <summary>
    /// Writes one reward slot. array_idx picks slot 0 or 1 in the three reward arrays, rewardType
    /// picks the title key and sprite, and value is formatted into the value label; itemIdx matters
    /// only when rewardType is 5.
    /// </summary>
    private void m_RewardUpdate(int array_idx, int rewardType, int itemIdx, int value)
    {
        switch (rewardType)
        {
            case 1:
                rewardTitle_label[array_idx].text = Localization.Get("22030525");
                rewardImg_sprite[array_idx].spriteName = "gold";
                rewardValue_label[array_idx].text = string.Format(Localization.Get("22030526"), value);
                break;

            case 3:
                rewardTitle_label[array_idx].text = Localization.Get("22000383");
                rewardImg_sprite[array_idx].spriteName = "crystal";
                rewardValue_label[array_idx].text = string.Format(Localization.Get("22030526"), value);
                break;

            case 4:
                rewardTitle_label[array_idx].text = Localization.Get("22090004");
                rewardImg_sprite[array_idx].spriteName = "silverTrophy";
                rewardValue_label[array_idx].text = string.Format(Localization.Get("22090005"), value);
                break;

            case 6:
                rewardTitle_label[array_idx].text = Localization.Get("22090006");
                rewardImg_sprite[array_idx].spriteName = "cue_option_set_b";
                // This format gets two arguments, the fixed letter B as {0} and the amount as {1},
                // while the other cases pass only the amount.
                rewardValue_label[array_idx].text = string.Format(Localization.Get("22090007"), "B", value);
                break;

            case 5:
                // For rewardType 5 the item index decides the display: 2200 and 2300 each have
                // their own title and sprite. Any other index only raises a debug alert and leaves
                // the slot showing its previous contents.
                switch (itemIdx)
                { 
                    case 2200:
                        rewardTitle_label[array_idx].text = Localization.Get("20016");
                        rewardImg_sprite[array_idx].spriteName = "stone_each";
                        rewardValue_label[array_idx].text = string.Format(Localization.Get("22030526"), value);
                        break;

                    case 2300:
                        rewardTitle_label[array_idx].text = Localization.Get("20017");
                        rewardImg_sprite[array_idx].spriteName = "arena_ticket";
                        rewardValue_label[array_idx].text = string.Format(Localization.Get("22030526"), value);
                        break;

                    default:
                        DebugAlert.Instant.ShowAlertMessage("itemIdx 예외 처리");
                        break;

                }
                break;
            // Any rewardType other than 1, 3, 4, 5 or 6, including 2, leaves the slot unchanged
            // and only raises a debug alert.
            default:
                DebugAlert.Instant.ShowAlertMessage("RewardType이 예외로 들어와 Switch Default 처리 합니다");
                break;
        }
    }
}
