/*
 * Runs the popups and follow-up actions that come after a match, after login and after a single
 * mission, one at a time. Queue* methods raise pending flags; each After* method clears its list,
 * turns the raised flags into callbacks (clearing each flag it consumes) and starts the chain with
 * one Iterate call. The lists are first-in first-out: entry 0 runs first. Each step starts the
 * next only when something calls the matching Iterate again. Some login callbacks do that
 * themselves; the popup entries leave it to code they open. SortAfterMatch sends the player back
 * to the menu that fits the finished match.
 */
using UnityEngine;
using LordeTec;

public static class QueueManager
{
    /// <summary>
    /// Removal is always from index 0, so callbacks run in the order they were added.
    /// </summary>
    private static BetterList<EventDelegate.Callback> AfterMatchQueueStack = new BetterList<EventDelegate.Callback>();

    /// <summary>
    /// Public so other code can advance or read the login chain directly.
    /// </summary>
    public static BetterList<EventDelegate.Callback> AfterLoginQueueStack = new BetterList<EventDelegate.Callback>();

    private static BetterList<EventDelegate.Callback> afterSingleMissionQueueStack = new BetterList<EventDelegate.Callback>();

    /// <summary>
    /// The pending flags stay set until the next After* call that checks them consumes them.
    /// </summary>
    private static bool contentFirstLvlUnlocked = false;

    private static bool contentSecondLvlUnlocked = false;

    private static bool levelUp = false;

    private static bool friendReverse = false;

    private static bool dailyReward = false;

    private static bool seasonEnd = false;

    private static bool singleMissionReward = false;

    /// <summary>
    /// Holds the callback being run after its removal from the list.
    /// </summary>
    private static EventDelegate.Callback tempAfterMatchCallback = null;

    private static EventDelegate.Callback tempAfterLoginCallback = null;

    private static EventDelegate.Callback tempAfterSingleMissionCallback = null;

    /// <summary>
    /// For AllIn matches the four flags are not read, so they stay pending until a later non-AllIn
    /// AfterMatch. Otherwise the order is: first-level unlock, second-level unlock, level up,
    /// friend reverse, then the lobby.
    /// </summary>
    public static void AfterMatch()
    {
        AfterMatchQueueStack.Clear();

        if (GlobalGameData.Instant.matchType != MatchType.AllIn)
        {
            if (contentFirstLvlUnlocked)
            {
                contentFirstLvlUnlocked = false;
                AfterMatchQueueStack.Add(() =>
                {
                    ReferenceManager.ShowContentsUnlockedPopup(ContentsUnlockedPopupModel.ContentUnlockedState.FirstLvlClear);
                });
            }

            if (contentSecondLvlUnlocked)
            {
                contentSecondLvlUnlocked = false;
                AfterMatchQueueStack.Add(() =>
                {
                    ReferenceManager.ShowContentsUnlockedPopup(ContentsUnlockedPopupModel.ContentUnlockedState.SecondLvlClear);
                });
            }

            if (levelUp)
            {
                levelUp = false;
                AfterMatchQueueStack.Add(ReferenceManager.ShowLevelUpPopup);
            }

            if (friendReverse)
            {
                friendReverse = false;
                AfterMatchQueueStack.Add(ReferenceManager.ShowFriendReversePopup);
            }
        }

        // Always added last, so the lobby is only routed to after every earlier popup has moved
        // the chain on.
        AfterMatchQueueStack.Add(ShowLobby);

        IterateAfterMatchQueue();
    }

    public static void IterateAfterMatchQueue()
    {
        if (AfterMatchQueueStack.size <= 0)
            return;

        // The entry is removed before it is invoked, so an Iterate call made inside the callback
        // picks the next entry instead of running this one again.
        tempAfterMatchCallback = AfterMatchQueueStack[0];
        AfterMatchQueueStack.RemoveAt(0);
        tempAfterMatchCallback.Invoke();
    }

    /// <summary>
    /// Blocks lobby input first. Event pages, purchase packs, attendance, daily reward and season
    /// end then run while input is blocked, and a later entry unblocks it.
    /// </summary>
    public static void AfterLogin()
    {
        ReferenceManager.SetMainLobbyBlockInput(true);

        AfterLoginQueueStack.Clear();

        if(UIModelManager.EventPageFullPopup.EventPages.size > 0)
        {
            AfterLoginQueueStack.Add(ReferenceManager.ShowMultiEventPagePopup);
        }

        if(UIModelManager.EventPurchaseFullPopup.EventPurchasePacks.size > 0)
        {
            AfterLoginQueueStack.Add(ReferenceManager.ShowEventPurchasePopup);
        }

        // The attendance check gets 0.15 seconds when event popups already run ahead of it, and
        // 0.5 seconds when it would be first.
        if(AfterLoginQueueStack.size > 0)
        {
            AfterLoginQueueStack.Add(() =>
            {
                ReferenceManager.StartCheckAttendance(0.15f); //임의의 미세 딜레이
            });
        }
        else
        {
            AfterLoginQueueStack.Add(() =>
            {
                ReferenceManager.StartCheckAttendance(0.5f); //임의의 미세 딜레이
            });
        }

        if(dailyReward)
        {
            dailyReward = false;
            AfterLoginQueueStack.Add(ReferenceManager.ShowDailyRewardPopup);
        }

        if (seasonEnd)
        {
            seasonEnd = false;
            AfterLoginQueueStack.Add(ReferenceManager.ShowSeasonEndPopup);
        }

        // Unblocks input and moves straight to the next entry without waiting for any UI.
        AfterLoginQueueStack.Add(() =>
        {
            ReferenceManager.SetMainLobbyBlockInput(false);
            IterateAfterLoginQueue();
        });

        // The tutorial step is queued when either the single mission or the cue level-up is not
        // cleared. That callback does not advance the chain. Otherwise a character tutorial step
        // runs if CheckClearCharacterTutorial returns true. Failing that, an install-link request
        // is sent when NetData verifies and has a non-empty link key, followed by a restore check
        // that also does not advance.
        if (DebuggingOptions.TurnTutorialOff == false)
        {
            if(TutorialManager.IsSingleMissionClear == false || (TutorialManager.IsSingleMissionClear == true && TutorialManager.IsCueLevelUpClear == false))
            {
                AfterLoginQueueStack.Add(() =>
                {
                    if(InventoryModel.TutorialMaterialExists())
                    {
                      MonoSingleton<TutorialManager>.Instant.Initialize();
                        MonoSingleton<TutorialManager>.Instant.BeginAction();
                    }
                    else
                    {
                        NetworkSession.Instant.On_rq_set_event(1);
                    }
                });
            }
            else if (MonoSingleton<TutorialManager>.Instant.CheckClearCharacterTutorial())
            {
                AfterLoginQueueStack.Add(() =>
                {
                    MonoSingleton<TutorialManager>.Instant.StartExtraTutorial_Character();
                    IterateAfterLoginQueue();
                });
            }
            else
            {
                if (NetData.Verify() && !string.IsNullOrEmpty(NetData.Instant.linkKeyValue))
                {
                    AfterLoginQueueStack.Add(() =>
                    {
                        NetworkSession.Instant.On_rq_set_installlink(NetData.Instant.linkKeyValue);
                        IterateAfterLoginQueue();
                    });
                }
                AfterLoginQueueStack.Add(() =>
                {
                    NORDEVEXAndroidManager.Instance.OnRqConfirmInApp("Restore");
                });
            }
        }

        // The Adwords check and the review popup each advance the chain themselves, so the last
        // one ends it on an empty list.
        AfterLoginQueueStack.Add(() =>
        {
            UIModelManager.MainLobbyModel.CheckAdwords7Days();
            IterateAfterLoginQueue();
        });

        AfterLoginQueueStack.Add(() =>
        {
            UIModelManager.MainLobbyModel.OpenReviewPopup();
            IterateAfterLoginQueue();
        });

        IterateAfterLoginQueue();
    }

    /// <summary>
    /// On an empty list this returns and does nothing, which ends a chain quietly.
    /// </summary>
    public static void IterateAfterLoginQueue()
    {
        if (AfterLoginQueueStack.size <= 0)
            return;

        tempAfterLoginCallback = AfterLoginQueueStack[0];
        AfterLoginQueueStack.RemoveAt(0);
        tempAfterLoginCallback.Invoke();
    }

    /// <summary>
    /// Drops every remaining login step, so no later Iterate call runs anything.
    /// </summary>
    public static void IterateAfterLoginQueueClear()
    {
        if(AfterLoginQueueStack != null)
        {
            AfterLoginQueueStack.Clear();
        }
    }

    /// <summary>
    /// At most one entry is ever queued here; with the flag unset, nothing runs.
    /// </summary>
    public static void AfterSingleMission()
    {
        afterSingleMissionQueueStack.Clear();

        if(singleMissionReward)
        {
            afterSingleMissionQueueStack.Add(ReferenceManager.ShowSingleMissionRewardPopup);
            singleMissionReward = false;
        }

        IterateAfterSingleMissionQueue();
    }

    static void IterateAfterSingleMissionQueue()
    {
        if (afterSingleMissionQueueStack.size <= 0)
            return;

        tempAfterSingleMissionCallback = afterSingleMissionQueueStack[0];
        afterSingleMissionQueueStack.RemoveAt(0);
        tempAfterSingleMissionCallback.Invoke();
    }

    public static void QueueFirstLvlContentUnlocked()
    {
        contentFirstLvlUnlocked = true;
    }

    public static void QueueSecondLvlContentUnlocked()
    {
        contentSecondLvlUnlocked = true;
    }

    public static void QueueLevelUp()
    {
        levelUp = true;
    }

    public static void QueueFriendReverse()
    {
        friendReverse = true;
    }

    public static void QueueDailyReward()
    {
        dailyReward = true;
    }

    public static void QueueSeasonEnd()
    {
        seasonEnd = true;
    }

    public static void QueueSingleMissionReward()
    {
        singleMissionReward = true;
    }

    static void ShowLobby()
    {
        SortAfterMatch();
    }

    /// <summary>
    /// Hides the loading screen, then the first matching branch wins, with video replay checked
    /// before any match type. For a club tournament, a season-champion replay opens the season menu
    /// and clears that flag; otherwise the tournament menu opens and an unregister request is sent.
    /// If no case matches, an error is logged and the main lobby menu is shown.
    /// </summary>
    public static void SortAfterMatch()
	{
        MonoSingleton<PopupManager>.Instant.HideLoadingScreen();

        if (GlobalGameData.Instant.videoReplay)
        {
            UIModelManager.ShotClipModel.ForceReturnToPopup();
        }
        else if (RoomUtils.IsCurrentMatchOneVSOne())
        {
            UIControllerManager.Instant.Matching1v1Controller.FinishedMatching1v1();
        }
        else if (RoomUtils.IsCurrentMatchAllIn())
        {
            UIControllerManager.Instant.Matching1v1Controller.FinishedMatchingAllIn();
        }
        else if (RoomUtils.IsCurrentMatchTournament())
        {
            UIControllerManager.Instant.Matching1v1Controller.FinishedMatchingTournament();
        }
        else if (RoomUtils.IsCurrentMatchRace())
        {
            MatchingRaceUI.Instant.FinishedTournament();
        }
        else if (RoomUtils.IsCurrentClubTournamentPrematch())
        {
            ReferenceManager.ShowClubTournamentMenu();
        }
        else if(RoomUtils.IsCurrentClubTournament())
        {
            if(NetData.Instant.isSeasonCampionReplay)
            {
                ReferenceManager.ShowClubSeasonCampMenu();

                NetData.Instant.isSeasonCampionReplay = false;
            }
            else
            {
                ReferenceManager.ShowClubTournamentMenu();
                NetworkSession.Instant.On_rq_clubmtr_unregister();
            }
        }
        else if(RoomUtils.IsCurrentMatchTournament())
        {
            ReferenceManager.ShowClubTournamentMenu();
        }
        else
        {
            LogFile.Error("unrecognized access to mainlobby");

            ReferenceManager.ShowMainLobbyMenu();
        }
	}
}
