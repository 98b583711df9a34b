/*
 * Holds the club battle menu's list and info views and the buttons and tabs that switch between
 * the current and last season lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubBattleMenuVP : LobbyMenuVP
{
    [Header("ViewPresentations")]
    public ClubBattleListVP ClubBattleListVP;
    public ClubBattleInfoVP ClubBattleInfoVP;

    [Header("Battle List Sorting Buttons")]
    public UIButtonX CurrentSeasonButton;
    public UIButtonX LastSeasonButton;
    private UIButtonX[] sortingButtons = null;
    [Header("Battle List Sorting Tabs")]
    public GameObject CurrentSeasonTab;
    public GameObject LastSeasonTab;
    private GameObject[] sortingTabs = null;

    /// <summary>
    /// Built once on first call, then cached; index 0 is the current season and 1 the last,
    /// matching SortingTabs.
    /// </summary>
    public UIButtonX[] SortingButtons()
    {
        if (sortingButtons != null)
        {
            return this.sortingButtons;
        }

        return this.sortingButtons = new UIButtonX[]
        {
            CurrentSeasonButton, LastSeasonButton
        };
    }
    /// <summary>
    /// Cached the same way and in the same order, so button i pairs with tab i.
    /// </summary>
    public GameObject[] SortingTabs()
    {
        if (sortingTabs != null)
        {
            return this.sortingTabs;
        }

        return this.sortingTabs = new GameObject[]
        {
            CurrentSeasonTab, LastSeasonTab
        };
    }
}
