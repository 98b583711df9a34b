/*
 * Holds the my-club menu's serialized views, buttons and tabs, and exposes the tab buttons and
 * their tab objects as two arrays aligned by index.
 */
using System.Linq;

using UnityEngine;
public class MyClubMenuVP : ViewPresentation
{
    [Header("ViewPresentations")]
    public MyClubMemberListVP MyClubMemberListVP;
    public MyClubBattleListVP MyClubBattleListVP;
    public MyClubHistoryListVP MyClubHistoryListVP;
    public MyClubInfoVP MyClubInfoVP;
    
    [Header("MyClub Buttons")]
    public UIButtonX ShopClubButton;
    public UIButtonX ManageClubButton;
    public UIButtonX BonusClubButton;
    public UIButtonX PowerUpClubButton;

    [Header("MyClubList Buttons")]
    public UIButtonX InfoClubButton;
    public UIButtonX HistoryButton;
    UIButtonX[] sortingButtons;

    [Header("MyClubList Tabs")]
    public GameObject InfoClubTab;
    public GameObject BattleClubTab;
    public GameObject HistoryTab;
    GameObject[] sortingTabs;

    [Header("Button Alarm")]
    public GameObject ShopButtonAlarm;

    [Header("Chat Bar")]
    public UITextList TextList;

    //===========================================================
    public UIButtonX[] SortingButtons()
    {
        // Built once on the first call and cached, so later changes to InfoClubButton or
        // HistoryButton are not reflected. The order Info then History is what
        // MyClubMenuController pairs with its member and history lists.
        if (sortingButtons != null)
            return sortingButtons;

        return this.sortingButtons = new UIButtonX[]
        {
            InfoClubButton, HistoryButton
        }.ToArray();
    }

    //===========================================================
    public GameObject[] SortingTabs()
    {
        if (sortingTabs != null)
            return sortingTabs;

        // Same caching rule, in the same Info then History order as SortingButtons; BattleClubTab
        // is not part of the array.
        return this.sortingTabs = new GameObject[] { InfoClubTab, HistoryTab }.ToArray();
    }
}
