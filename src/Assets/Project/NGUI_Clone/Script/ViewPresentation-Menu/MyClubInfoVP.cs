/*
 * Holds the widgets of the my-club info panel. Show starts in a loading state, and Set, called
 * once club data arrives, switches to the loaded content and writes every label, sprite, buff
 * effect and border from one ClubData.
 */
using UnityEngine;

public class MyClubInfoVP : ViewPresentation
{
    [Header("GameObjects")]
    public GameObject LoadingAnimation;
    public GameObject LoadedData;

    [Header("Buttons")]
    public UIButtonX LeaveClubButton;

    [Header("Sprites")]
    public UISprite ClubSprite;
    public UISprite ClubLvlSprite;
    public UISprite ClubBattleRankSprite;
    public UISprite ClubBorder;

    [Header("Labels")]
    public UILabel ClubName;
    public UILabel ClubLvl;
    public UILabel ClubMemberCount;
    public UILabel ClubTotalRank;
    public UILabel ClubWeeklyRank;
    public UILabel ClubTotalPoint;
    public UILabel ClubWeeklyPoint;
    public UILabel ClubBattleRank;
    public UILabel ClubMessage;
    public UILabel ClubIntro;

    [Header("AttendanceLabels")]
    public UILabel NewAttendanceLabel;
    public UILabel OldAttendanceLabel;

    [Header("MessageBox Buttons")]
    public UIButtonX MessageButton;
    public UIButtonX IntroButton;

    private UIButtonX[] messageBoxButtons = null;
    public UIButtonX[] MessageBoxButtons()
    {
        // Built once; the button order matches MessageBoxTabs, so index i pairs a button with its
        // tab.
        if (messageBoxButtons != null) return messageBoxButtons;

        return messageBoxButtons = new UIButtonX[] { MessageButton, IntroButton };
    }

    [Header("MessageBox Tabs")]
    public GameObject MessageTab;
    public GameObject IntroTab;

    [Header("Buff FX")]
    public GameObject BuffFX;
    public Transform BuffFXTransform;

    private GameObject[] messageBoxTabs = null;
    public GameObject[] MessageBoxTabs()
    {
        if (messageBoxTabs != null) return messageBoxTabs;

        return messageBoxTabs = new GameObject[] { MessageTab, IntroTab };
    }

    public override void Show()
    {
        // The loaded content stays hidden until Set runs.
        LoadingAnimation.SetActive(true);
        LoadedData.SetActive(false);
        base.Show();
    }

    public void Set(ClubData data)
    {
        LoadingAnimation.SetActive(false);
        LoadedData.SetActive(true);

        ClubName.text = data.Name;
        ClubLvl.text = data.Level.ToString();
        ClubSprite.spriteName = data.EmblemSprite;

        // Member count and maximum fill one localized format, and both ranks below share a single
        // format key.
        ClubMemberCount.text = string.Format(Localization.Get("22000629"), data.MemberCount, data.MaxMemberCount);

        ClubTotalRank.text = string.Format(Localization.Get("22000572"), data.TotalRank);
        ClubWeeklyRank.text = string.Format(Localization.Get("22000572"), data.WeeklyRank);
        ClubTotalPoint.text = data.TotalScore.ToString();
        ClubWeeklyPoint.text = data.WeeklyScore.ToString();
        ClubBattleRank.text = data.LastWeekRankString;
        ClubIntro.text = data.Description;
        ClubMessage.text = data.Notice;
        // New and old attendance counts use the same format key.
        NewAttendanceLabel.text = string.Format(Localization.Get("22000492"), data.NewAttendanceCount);
        OldAttendanceLabel.text = string.Format(Localization.Get("22000492"), data.OldAttendanceCount);
        // The buff effect follows isBuffActive, and its particle depth is set against the level
        // sprite only when the effect is shown.
        BuffFX.SetActive(data.isBuffActive);
        if (data.isBuffActive) GeneralUtils.SetParticleDepth(ClubLvlSprite, BuffFXTransform);

        // The border is set from the emblem border value, with false passed as the first argument.
        GeneralUtils.BorderSetting(false, ClubBorder, data.EmblemBorder);
    }
}
