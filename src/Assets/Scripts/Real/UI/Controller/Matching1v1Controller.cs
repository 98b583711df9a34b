/*
 * Drives the 1v1 matching screen from joining the queue, through match found and the result
 * display, to exit. It coordinates the matching view, both player cards, the sphere and coin
 * animation and the trophy animation. The constructor wires model events (partner shown, match
 * found, match ready) and button clicks to handlers. Matching1v1Model holds the current
 * MatchState, which decides what the exit, replay and result handlers do. Most transitions run as
 * one-shot callbacks on tween finishes, so each step waits until a card has finished moving. The
 * exitDisabled flag blocks exit and level-up while results animate; AllowActions clears it when
 * coin gathering ends, and ResetMatching1v1 restores every per-match flag.
 */
using UnityEngine;
using LordeTec;

public class Matching1v1Controller : Controller
{
    /// <summary>
    /// These fields are static, so every instance shares the same model and view references, and
    /// each constructor call reassigns them.
    /// </summary>
    private static Matching1v1Model Data;
    private static Matching1v1VP matching1v1VP;
    private static MyMatchCardVP myMatchCardVP;
    private static OpponentMatchCardVP opponentMatchCardVP;
    private static MatchingAnimationVP matchingAnimationVP;
    private static TrophyAnimationVP trophyAnimationVP;
    private static SphereVP sphereVP;

    /// <summary>
    /// True from EnterMatching1v1 or FinishedMatch until ResetMatching1v1; AnimationFinished
    /// ignores callbacks while it is false.
    /// </summary>
    public bool isActive;

    private bool wonTournament;
    /// <summary>
    /// While true, HideView skips the network leave or unregister and the exit sequence, and the
    /// level-up click does nothing.
    /// </summary>
    private bool exitDisabled;
    private bool opponentLeft;
    private bool opponentWantsReplay;
    /// <summary>
    /// Makes PlayMatchFoundAnimation run once per session, since it can be reached both directly
    /// and from the opponent card's tween callback.
    /// </summary>
    private bool matchFoundAnimationPlayed;

    public Matching1v1Controller()
    {
        // Subscribes once to the model's events. ResetFoundMatchState clears any leftover found or
        // animation flags, so the ready event cannot fire from stale state.
        Data = UIModelManager.Matching1v1;
        Data.ShowPartnerDelegate += ShowGeoMatchingPartner;
        Data.FoundMatchReadyDelegate += FoundMatching1v1;
        Data.FoundMatchDelegate += DisableExit;
        Data.ResetFoundMatchState();

        matching1v1VP = UIControllerManager.Instant.Matching1V1VP;
        matching1v1VP.ExitButton.Clicked += HideView;
        matching1v1VP.ReplayButton.Clicked += OnClickReplayMatching1v1;
        matching1v1VP.TournamentFollowButton.Clicked += OnClickTournamentFollow;
        matching1v1VP.ReadyButton.Clicked += OnClickReadyMatching1v1;
        matching1v1VP.LvlUpButton.Clicked += OnClickLvlUpMenu;
        matching1v1VP.ShareButton.Clicked += OnClickShareMatch;
        matching1v1VP.Hide();

        myMatchCardVP = UIControllerManager.Instant.MyMatchCardVP;
        opponentMatchCardVP = UIControllerManager.Instant.OpponentMatchCardVP;
        matchingAnimationVP = UIControllerManager.Instant.MatchingAnimationVP;
        trophyAnimationVP = UIControllerManager.Instant.TrophyAnimationVP;
        sphereVP = UIControllerManager.Instant.SphereVP;
        sphereVP.CountdownFinish += AllInCountDownFinish;
        matchingAnimationVP.FinishedMatchingAnimation += AnimationFinished;
    }

    protected override void InitData()
    {
    }

    protected override void ResetData()
    {
    }

    public override void Unsubscribe()
    {
        // Removes the model, sphere and animation subscriptions added in the constructor; the two
        // views are null-checked before unsubscribing.
        Data.ShowPartnerDelegate -= ShowGeoMatchingPartner;
        Data.FoundMatchReadyDelegate -= FoundMatching1v1;
        Data.FoundMatchDelegate -= DisableExit;
        if (sphereVP != null)
        {
            sphereVP.CountdownFinish -= AllInCountDownFinish;
        }
        if (matchingAnimationVP != null)
        {
            matchingAnimationVP.FinishedMatchingAnimation -= AnimationFinished;
        }
    }

    public override void ShowView()
    {
        base.ShowView();
    }

    public override void HideView()
    {
        // base.HideView runs even when exit is disabled; only the network call and the exit
        // sequence are skipped. Start sends unregister; Replay, Tournament and TournamentFinal
        // send leave; AllInMatchPoint sends neither before the exit sequence.
        base.HideView();
        if (exitDisabled)
        {
            return;
        }

        switch (UIModelManager.Matching1v1.CurrMatchState)
        {
            case Matching1v1Model.MatchState.Start:
                MonoSingleton<NetworkSession>.Instant.On_rq_pvp_unregister();
                break;
            case Matching1v1Model.MatchState.Replay:
            case Matching1v1Model.MatchState.Tournament:
            case Matching1v1Model.MatchState.TournamentFinal:
                MonoSingleton<NetworkSession>.Instant.On_rq_pvp_leave();
                break;
        }
        ExitMatching1v1();
    }

    public void AnimationFinished()
    {
        // This is the matching animation's finish callback. When the finish flag is set it starts
        // the coin animation. In every active case it reports to the model, which fires
        // FoundMatchReadyDelegate once the match has also been found.
        if (!isActive)
        {
            return;
        }
        if (matchingAnimationVP.MatchFinish)
        {
            PlayFinishedMatching1v1Animation();
        }
        Data.AnimationFinished();
    }

    public void EnterMatching1v1()
    {
        // Resets all per-match state first, then shows the searching view with the sphere rather
        // than the coin. It subscribes to the geomatch registration response, which
        // ExitMatching1v1 removes again.
        ResetMatching1v1();
        Data.StateChange(Matching1v1Model.MatchState.Start);


        matching1v1VP.Show();
        isActive = true;
        matching1v1VP.MatchTimerStart();
        matching1v1VP.ExitButton.FadeIn();
        exitDisabled = false;

        matchingAnimationVP.Show();
        matchingAnimationVP.EnterMatchAnimation();

        sphereVP.UpdateMaterial();
        matchingAnimationVP.Sphere3D.SetActive(true);
        matchingAnimationVP.Coin3D.SetActive(false);

        myMatchCardVP.MoveIn();

        //geoMatch
        MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_register_geomatch_event += Matching_rs_pvp_register_geomatch_event;
    }

    public void FinishedMatching1v1()
    {
        // A normal 1v1 result sets the state to Replay, so exit sends leave and AllowActions can
        // offer the replay button. The coin animation is queued as a one-shot on my card's
        // position tween, so it starts only after the card has moved in.
        Data.StateChange(Matching1v1Model.MatchState.Replay);
        FinishedMatch();
        EventDelegate.Add(myMatchCardVP.PositionAnimation.onFinished, StartFinishedMatching1v1Animation, true);
        CheckMatchScore();
    }

    public void FinishedMatchingAllIn()
    {
        // The all-in result queues the countdown animation to start after my card finishes moving
        // in.
        Data.StateChange(Matching1v1Model.MatchState.AllInMatchPoint);
        FinishedMatch();
        EventDelegate.Add(myMatchCardVP.PositionAnimation.onFinished, StartFinishedAllInAnimation, true);
    }

    public void FinishedMatchingTournament()
    {
        // There are three outcomes. The tournament final gets its own result state. A win skips
        // the result screen and goes straight to readying for the next round. A loss shows the
        // result and re-enables exit here, because this path queues no coin animation that would
        // reach AllowActions.
        Data.StateChange(Matching1v1Model.MatchState.Tournament);

        if (GeneralUtils.IsTournamentFinal())
        {
            FinishedTournamentFinalState();
        }
        else if (MonoSingleton<NetData>.Instant.isMySerialID(GlobalGameData.Instant.winSerialID))
        {
            OnReturnToTournamentAfterWin();
        }
        else
        {
            FinishedMatch();
            matching1v1VP.TournamentFollowButton.Enable();
            matching1v1VP.ExitButton.FadeIn();
            exitDisabled = false;
        }
    }

    public void OpponentLeft()
    {
        // Only records the flag; OnClickReplayMatching1v1 reads it to show the closed-room bubble.
        opponentLeft = true;
    }

    public void OpponentReplay()
    {
        // Read by AllowActions, which shows the opponent's replay bubble once the replay button is
        // enabled.
        opponentWantsReplay = true;
    }

    public void ShowOpponentReplayText(bool opponentAccept)
    {
        // true shows the accept text; false is treated as the opponent leaving and closes the
        // room.
        opponentMatchCardVP.ReplayTextBubbleGO.SetActive(true);
        if (opponentAccept)
        {
            opponentMatchCardVP.ReplayTextLabel.text = Localization.Get("10700006");
        }
        else
        {
            OpponentLeftCloseRoom();
        }
    }

    private void OpponentLeftCloseRoom()
    {
        opponentMatchCardVP.ReplayTextBubbleGO.SetActive(true);
        // Fades the opponent bubble in from alpha 0.3 to 1 over 0.5s, sets the closed-room text
        // and also raises a toast.
        TweenUtils.Set(opponentMatchCardVP.ReplayTextBubbleGO.GetComponent<TweenAlpha>(), 0.3f, 1f, 0.5f, UITweener.Method.Linear);
        opponentMatchCardVP.ReplayTextLabel.text = Localization.Get("10700007");
        PopupManager.Instant.AddToastMsg(null, Localization.Get("10700008"));
    }

    public void StartFinishedTournamentFinalAnimation()
    {
        StartFinishedMatching1v1Animation();
    }

    // Used by both matching1v1 and tournament final
    private void StartFinishedMatching1v1Animation()
    {
        matchingAnimationVP.Show();
        matchingAnimationVP.SphereToCoin();
        matchingAnimationVP.MatchFinished();
        matchingAnimationVP.EnterMatchAnimation();
    }

    private void StartFinishedAllInAnimation()
    {
        // Restarts the all-in mid-match clip from its first frame at normal speed and starts a
        // countdown of 5 on the sphere. The sphere's CountdownFinish event then calls
        // AllInCountDownFinish, which starts the game.
        matchingAnimationVP.Show();
        matching1v1VP.WinnerLabelGO.GetComponent<UILabel>().text = Localization.Get("22000220");
        matchingAnimationVP.StopRotation();
        matchingAnimationVP.MatchingAnimation.speed = 1f;
        matchingAnimationVP.MatchingAnimation.Play(UIDefine.Ani_AllInMidMatch, -1, 0f);
        matchingAnimationVP.Sphere3D.SetActive(true);
        sphereVP.StartCountDown(5);
    }

    private void AllInCountDownFinish()
    {
        GeneralUtils.GameStart(false, false);
    }

    private void PlayFinishedMatching1v1Animation()
    {
        // Returns at once in Tournament state. Otherwise the coin particles fly to the winner's
        // profile picture and call AllowActions when they finish.
        if (Data.CurrMatchState == Matching1v1Model.MatchState.Tournament)
        {
            return;
        }

        matchingAnimationVP.StartCoinRotation();

        JukeBox.Instant.Play(UIDefine.SFX_EarnCoin, false);

        if (MonoSingleton<NetData>.Instant.isMySerialID(GlobalGameData.Instant.winSerialID))
        {
            UIModelManager.GatherParticle.SetTarget(myMatchCardVP.ProfilePicture.transform);
        }
        else
        {
            UIModelManager.GatherParticle.SetTarget(opponentMatchCardVP.ProfilePicture.transform);
        }

        UIModelManager.GatherParticle.SetCallback(AllowActions);
        UIModelManager.GatherParticle.SetStart(Vector3.zero);

        // Outside geomatch, prize money animates on both cards, and only the winner's card gets
        // true.
        if (!GlobalGameData.Instant.isGeoMatch)
        {
            myMatchCardVP.PrizeMoneyAnimation(MonoSingleton<NetData>.Instant.isMySerialID(GlobalGameData.Instant.winSerialID));
            opponentMatchCardVP.PrizeMoneyAnimation(!MonoSingleton<NetData>.Instant.isMySerialID(GlobalGameData.Instant.winSerialID));
        }
    }

    private void AllowActions() // Done playing the Coin gathering animation
    {
        // Event all in popup
        if (UIModelManager.EventAllInPopup.AllInPopupQueued) // bool has been set ture if we are supposed to show a popup from receiving match reward packet
        {
            // The all-in popup takes precedence, and the single-mission popup is then not checked.
            // That popup needs a non-geomatch carom match, its queued flag and a loss.
            ReferenceManager.ShowEventAllInPopup();
        }
        else if (RoomUtils.IsCurrentMatchCarom()) // If it's a carom match
        {
            if (!GlobalGameData.Instant.isGeoMatch) // Check if it's GeoMatch
            {
                if (UIModelManager.SendToSingleMissionPopup.SendToSingleMissionPopupQueued()) // bool has been set ture if we are supposed to show a popup from receiving match reward packet
                {
                    if (!MonoSingleton<NetData>.Instant.isMySerialID(GlobalGameData.Instant.winSerialID)) // Check if user has LOST or Won
                    {
                        ReferenceManager.ShowSendToSingleMissionPopup();
                    }
                }
            }
        }

        // 1p matchings only (replay)
        if (Data.CurrMatchState == Matching1v1Model.MatchState.Replay)
        {
            // Arena or not
            if (!RoomUtils.IsArenaMode(Data.RoomNumber) || (RoomUtils.IsArenaMode(Data.RoomNumber) && PAM.Instant.isEnableArenaRematch()))
            {
                // Replay is offered outside arena rooms, and in arena rooms only when arena
                // rematch is enabled.
                matching1v1VP.ReplayButton.Enable();
                // Process replay popup
                if (opponentWantsReplay && !opponentMatchCardVP.ReplayTextBubbleGO.activeSelf)
                {
                    // An opponent replay request that arrived during the result animation is shown
                    // only now, and only if its bubble is not already visible.
                    UIControllerManager.Instant.Matching1v1Controller.ShowOpponentReplayText(true);
                }
            }
        }

        // 1p Upgrade button
        if (matching1v1VP.Rewards.activeSelf)
        {
            // The level-up button fades in only when reward cards are shown and the equipped cue
            // passes the upgrade check. Its particle is created whenever the button is enabled.
            if (CueUtils.CueUpgradeCheck(CueModel.MyEquippedCueData()))
            {
                matching1v1VP.LvlUpButton.FadeIn();
            }
            if (matching1v1VP.LvlUpButton.IsEnabled)
            {
                CreateReviewButtonParticle();
            }
        }

        // Exit is re-enabled last; until here HideView and the level-up click are blocked.
        matching1v1VP.ExitButton.FadeIn();
        exitDisabled = false;
    }

    private void FinishedMatch()
    {
        // This is the shared result display, and exit stays disabled until a later step re-enables
        // it. Only the winner path enables sharing.
        matching1v1VP.Show();
        isActive = true;
        exitDisabled = true;

        myMatchCardVP.MoveIn();
        opponentMatchCardVP.MoveIn();
        matchingAnimationVP.Hide();
        matching1v1VP.WinnerLabelGO.SetActive(true);

        TweenPosition tween = matching1v1VP.WinnerLabelAnimation;
        Vector3 tweenFrom;
        Vector3 tweenTo;

        // The winner label bounces down over the winner's card. Its x comes from that card's
        // InsidePos and its y from the tween's own from and to values.
        if (MonoSingleton<NetData>.Instant.isMySerialID(GlobalGameData.Instant.winSerialID))
        {
            tweenFrom = new Vector3(myMatchCardVP.InsidePos.x, tween.from.y, 0);
            tweenTo = new Vector3(myMatchCardVP.InsidePos.x, tween.to.y, 0);
            JukeBox.Instant.Play(UIDefine.SFX_WinMatch, false);
            matching1v1VP.ShareButton.Enable();
        }
        else
        {
            tweenFrom = new Vector3(opponentMatchCardVP.InsidePos.x, tween.from.y, 0);
            tweenTo = new Vector3(opponentMatchCardVP.InsidePos.x, tween.to.y, 0);
            JukeBox.Instant.Play(UIDefine.SFX_LoseMatch, false);
        }

        tween.delay = 0.5f;
        TweenUtils.Set(tween, tweenFrom, tweenTo, 0.5f, UITweener.Method.BounceIn);
        // After a 0.5s delay and a 0.5s bounce, WinnerAnimation runs once to start the label's
        // idle bob.
        tween.SetOnFinished(EventDelegate.Add(tween.onFinished, WinnerAnimation, true));

        // Reward cards need the reward packet (RewardReady) and a room that is not a geomatch
        // room; otherwise the reward panel is hidden.
        if (Data.RewardReady && !TableUtil.gameTable(GlobalGameData.Instant.CurrentRoomIndex).game_GeoMatch)
        {
            RewardItems();
        }
        else
        {
            matching1v1VP.Rewards.SetActive(false);
        }
    }

    private void ShowGeoMatchingPartner()
    {
        // Geomatch only: the partner's card appears and the player must press Ready.
        opponentMatchCardVP.MoveIn();
        matching1v1VP.ReadyButton.FadeIn();
    }

    private void FoundMatching1v1()
    {
        // Runs once the model has both found the match and finished the animation. Clearing both
        // flags first means the next ready event needs both again. In Start it stops the searching
        // visuals and plays the found animation; in Replay it starts the game; other states do
        // nothing.
        Data.ResetFoundMatchState();
        switch (Data.CurrMatchState)
        {
            case Matching1v1Model.MatchState.Start:
                matchingAnimationVP.StopRotation();
                matchingAnimationVP.FadeOutStar();
                matching1v1VP.ReadyButton.FadeOut();
                matching1v1VP.MatchTimerStop();
                // If the opponent card is already in, for example the geomatch partner, the
                // animation plays now. Otherwise it waits for the card's one-shot move-in finish.
                if (opponentMatchCardVP.IsMoveIn)
                {
                    PlayMatchFoundAnimation();
                }
                else
                {
                    opponentMatchCardVP.MoveIn();
                    EventDelegate.Add(opponentMatchCardVP.PositionAnimation.onFinished, PlayMatchFoundAnimation, true);
                }
                break;
            case Matching1v1Model.MatchState.Replay:
                matchingAnimationVP.StartGame();
                break;
        }
    }

    private void PlayMatchFoundAnimation()
    {
        if (matchFoundAnimationPlayed) { return; }
        matchFoundAnimationPlayed = true;

        matchingAnimationVP.MatchingAnimation.speed = 1.0f;
        matchingAnimationVP.MatchingAnimation.Play(UIDefine.Ani_FoundMatch, -1, 0f);
        JukeBox.Instant.Play(UIDefine.SFX_MatchFound, false);
    }

    private void ExitMatching1v1()
    {
        // The state returns to Start, everything animates out with the exit clip at 3.5x speed,
        // and DisableExit stops the exit from repeating.
        Data.StateChange(Matching1v1Model.MatchState.Start);

        matching1v1VP.MatchTimerStop();
        matchingAnimationVP.Hide();
        opponentMatchCardVP.MoveOut();
        myMatchCardVP.MoveOut();
        matchingAnimationVP.MatchingAnimation.StopPlayback();
        matchingAnimationVP.MatchingAnimation.speed = 3.5f;
        matchingAnimationVP.MatchingAnimation.Play(UIDefine.Ani_ExitMatch, -1, 0f);
        matching1v1VP.ReplayButton.Hide();
        matching1v1VP.ReadyButton.HideOnlyIfActive();
        matching1v1VP.WinnerLabelGO.SetActive(false);
        matching1v1VP.MatchScoreGO.SetActive(false);
        matching1v1VP.FadeOutRoomLogo();
        DisableExit();

        // When my card finishes moving out, these one-shot callbacks run in the order added.
        // ResetMatching1v1 clears and hides everything first, then MoveInNewMenu shows the next
        // menu.
        EventDelegate.Add(myMatchCardVP.PositionAnimation.onFinished, ResetMatching1v1, true);
        EventDelegate.Add(myMatchCardVP.PositionAnimation.onFinished, MoveInNewMenu, true);
        //geoMatch
        MonoSingleton<NetworkSession>.Instant.Event.rs_pvp_register_geomatch_event -= Matching_rs_pvp_register_geomatch_event;
    }

    private void ResetMatching1v1()
    {
        // Returns every per-match flag, button and panel to its start state and hides all views.
        // Setting isActive to false makes later animation callbacks no-ops. The tournament follow
        // path also calls this before sending ready.
        wonTournament = false;
        Data.ResetFoundMatchState();
        Data.StateChange(Matching1v1Model.MatchState.Start);
        Data.RewardReady = false;
        opponentLeft = false;
        opponentWantsReplay = false;
        matching1v1VP.ReplayButton.Hide();
        matching1v1VP.ReadyButton.HideOnlyIfActive();
        matching1v1VP.LvlUpButton.HideOnlyIfActive();
        matching1v1VP.LvlUpButtonFX.SetActive(false);
        matching1v1VP.ShareButton.gameObject.SetActive(false);
        matching1v1VP.WinnerLabelGO.SetActive(false);
        matching1v1VP.MatchScoreGO.SetActive(false);
        matching1v1VP.Rewards.SetActive(false);
        opponentMatchCardVP.PrizeMoney.alpha = 0f;
        myMatchCardVP.PrizeMoney.alpha = 0f;
        matchFoundAnimationPlayed = false;
        matchingAnimationVP.Hide();
        trophyAnimationVP.Hide();
        opponentMatchCardVP.Hide();
        matching1v1VP.Hide();
        isActive = false;
    }

    private void DisableExit()
    {
        // Also bound to FoundMatchDelegate, so exit locks as soon as a match is found.
        matching1v1VP.ExitButton.FadeOut();
        matching1v1VP.LvlUpButton.FadeOut();
        matching1v1VP.LvlUpButtonFX.SetActive(false);
        exitDisabled = true;
    }

    private void CheckMatchScore()
    {
        // Counts the series only once a score exists. At 0-0 nothing is incremented and the panel
        // stays hidden. At 1-0, a win by me makes it 2-0 and both labels update.
        if (MonoSingleton<NetData>.Instant.myMatchScore != 0 || MonoSingleton<NetData>.Instant.opponentMatchScore != 0)
        {
            if (MonoSingleton<NetData>.Instant.isMySerialID(GlobalGameData.Instant.winSerialID))
            {
                MonoSingleton<NetData>.Instant.myMatchScore++;
            }
            else
            {
                MonoSingleton<NetData>.Instant.opponentMatchScore++;
            }
            matching1v1VP.MatchScoreGO.SetActive(true);
            matching1v1VP.MyMatchScore.text = MonoSingleton<NetData>.Instant.myMatchScore.ToString();
            matching1v1VP.OpponentMatchScore.text = MonoSingleton<NetData>.Instant.opponentMatchScore.ToString();
        }
        else
        {
            matching1v1VP.MatchScoreGO.SetActive(false);
        }
    }

    private void FinishedTournamentFinalState()
    {
        // The final shows no exit or follow button, and the winner label is hidden. The trophy win
        // or loss animation plays after my card has moved in, and wonTournament records the
        // outcome.
        Data.StateChange(Matching1v1Model.MatchState.TournamentFinal);

        FinishedMatch();
        matching1v1VP.ExitButton.Hide();
        exitDisabled = true;

        matching1v1VP.TournamentFollowButton.Hide();
        matching1v1VP.WinnerLabelGO.SetActive(false);

        if (MonoSingleton<NetData>.Instant.isMySerialID(MonoSingleton<NetData>.Instant.TournamentInfo[6].winnerSerial))
        {
            EventDelegate.Add(myMatchCardVP.PositionAnimation.onFinished, trophyAnimationVP.PlayerWon, true);
            JukeBox.Instant.Play(UIDefine.SFX_WinTournament, false);
            wonTournament = true;
        }
        else
        {
            EventDelegate.Add(myMatchCardVP.PositionAnimation.onFinished, trophyAnimationVP.PlayerLost, true);
            JukeBox.Instant.Play(UIDefine.SFX_LoseTournament, false);
            wonTournament = false;
        }
    }

    private void WinnerAnimation()
    {
        // Snaps the label to the end of its group-4 tween. It then makes the group-5 tween bob
        // between 10 units above and 10 below the label's current position. Example: a label at
        // y=100 gives from y=110 and to y=90.
        var wonLbl = matching1v1VP.WinnerLabelGO.transform;

        var positionsComponents = matching1v1VP.WinnerLabelGO.GetComponents<TweenPosition>();
        foreach (var positionsTween in positionsComponents)
        {
            if (positionsTween.tweenGroup == 4)
            {
                wonLbl.localPosition = positionsTween.to;
            }

            if (positionsTween.tweenGroup == 5)
            {
                positionsTween.enabled = true;
                var fromPosition = wonLbl.localPosition;
                fromPosition.y += 10f;
                positionsTween.from = fromPosition;
                var toPosition = wonLbl.localPosition;
                toPosition.y -= 10f;
                positionsTween.to = toPosition;
            }
        }
    }

    private void MoveInNewMenu()
    {
        // Nothing happens when the screen was entered from a friend match. A queued chat-pack shop
        // comes first and its flag is cleared; otherwise the stored previous menu is shown. With
        // none stored, 1v1 and all-in go to the arena or to the mode's room list, where 3-cushion
        // and 4-ball share the 3-cushion list.
        if (BackButtonManager.Instant.EnterFriendMatch1v1)
        {
            return;
        }

        if (MonoSingleton<NetData>.Instant.QueueChatPackShop)
        {
            BackButtonManager.Instant.PreviousMenuSwitch = BackButtonManager.MenuSwitch.CharacterShop;
            ReferenceManager.ShowShopMenu();
            MonoSingleton<NetData>.Instant.QueueChatPackShop = false;
        }
        else if (BackButtonManager.Instant.PreviousMenu == null)
        {
            if (GlobalGameData.Instant.matchType == MatchType.OneVSOne || GlobalGameData.Instant.matchType == MatchType.AllIn)
            {
                if (GlobalGameData.Instant.isArenaMatch)
                {
                    ReferenceManager.ShowArenaMenu();
                }
                else if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
                {
                    ReferenceManager.ShowRoomSelectionMenu(RoomSelectionType.Room8Ball, EnterType.MatchingMenu);
                }
                else if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion || GlobalGameData.Instant.gameMode == GameMode.Mode4Ball)
                {
                    ReferenceManager.ShowRoomSelectionMenu(RoomSelectionType.Room3Cushion, EnterType.MatchingMenu);
                }
            }
        }
        else
        {
            BackButtonManager.Instant.PreviousMenu.ShowView();
        }
    }

    private void OnClickReplayMatching1v1()
    {
        // Sends the reentry request; its outcome arrives through the public Success, Fail and
        // NoMoney methods below. If the opponent has already left, by the local flag or per
        // NetData, the closed-room bubble shows immediately.
        MonoSingleton<NetworkSession>.Instant.On_rq_pvp_reentry();
        UIModelManager.CardModeDataModel.Clear_All_Data();

        if (opponentLeft || MonoSingleton<NetData>.Instant.OpponentLeft)
        {
            OpponentLeftCloseRoom();
        }
    }

    public void OnClickReplayMatching1v1Success()
    {
        OnClickMyReplayMatch(ReplayResultCase.Sucess);
    }

    public void OnClickReplayMatching1v1Fail()
    {
        OnClickMyReplayMatch(ReplayResultCase.NetworkFail);
    }

    public void OnClickReplayMatching1v1NoMoney()
    {
        OnClickMyReplayMatch(ReplayResultCase.NoMoneyFail);
    }

    private void OnClickMyReplayMatch(ReplayResultCase resultCase)
    {
        // Shows my own replay bubble with the same fade as the opponent's. The no-money case also
        // unregisters from PvP.
        myMatchCardVP.ReplayTextBubbleGO.SetActive(true);
        TweenUtils.Set(myMatchCardVP.ReplayTextBubbleGO.GetComponent<TweenAlpha>(), 0.3f, 1f, 0.5f, UITweener.Method.Linear);
        switch (resultCase)
        {
            case ReplayResultCase.Sucess:
                myMatchCardVP.ReplayTextLabel.text = Localization.Get("10700006");
                break;
            case ReplayResultCase.NetworkFail:
                myMatchCardVP.ReplayTextLabel.text = Localization.Get("22000308");
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22000309"));
                break;
            case ReplayResultCase.NoMoneyFail:
                myMatchCardVP.ReplayTextLabel.text = Localization.Get("22000322");
                PopupManager.Instant.AddToastMsg(null, Localization.Get("22000322"));
                MonoSingleton<NetworkSession>.Instant.On_rq_pvp_unregister();
                break;
        }
    }

    private void OnClickTournamentFollow()
    {
        // Clears the result screen and sends PvP ready for the next tournament round; a tournament
        // win calls this directly.
        ResetMatching1v1();
        MonoSingleton<NetworkSession>.Instant.On_rq_pvp_ready();
    }

    private void OnReturnToTournamentAfterWin()
    {
        OnClickTournamentFollow();
    }

    private void OnClickReadyMatching1v1()
    {
        // Used in geomatch after the partner appears; the button fades so it can't be pressed
        // twice.
        LobbyScene.Instant.SendPvpReadyPacket();
        matching1v1VP.ReadyButton.FadeOut();
    }

    private void OnClickLvlUpMenu()
    {
        // Ignored while exit is disabled. It sets the back target to the equipment menu, loads the
        // equipped cue into the upgrade model, then calls CloseLatestUI twice.
        if (exitDisabled)
        {
            return;
        }
        BackButtonManager.Instant.PreviousMenu = UIControllerManager.Instant.MyEquipmentMenuComponent;
        UIModelManager.UpgradeMenu.SetCurrentCueData(CueModel.MyEquippedCueData());
        BackButtonManager.Instant.CloseLatestUI();
        BackButtonManager.Instant.CloseLatestUI();
    }

    private void OnClickShareMatch()
    {
        // The prize string is converted back with ReverseMoneyLimitParse and parsed as an int,
        // then stored with the game mode and room name.
        UIModelManager.ShareInfo.SetWinnerInfo(GlobalGameData.Instant.gameMode, TableUtil.gameTable(GlobalGameData.Instant.CurrentRoomIndex).game_RoomName, int.Parse(GeneralUtils.ReverseMoneyLimitParse(MonoSingleton<NetData>.Instant.MatchPrizeMoney)));
        UIControllerManager.Instant.BoastAniController.ShowView(true);
        EveryplayManager.OpenShare();
    }

    private void RewardItems()
    {
        // Fills at most five item cards in a fixed order with one running index: cash, then cue
        // pieces, then cues. The remaining cards up to five are hidden. Example: 2 cash and 1 cue
        // fill cards 0-2 and hide cards 3 and 4.
        matching1v1VP.Rewards.SetActive(true);
        var tween = matching1v1VP.Rewards.GetComponent<TweenScale>();
        TweenUtils.Set(tween, new Vector3(0.6f, 0.6f, 0.6f), Vector3.one, 0.3f, UITweener.Method.EaseIn);

        // The model caps reward entries at five, which keeps this index within 0-4.
        int case_num = 0;

        // Item card - Cash
        for (int i = 0; i < Data.RewardItems[0].Count; i++)
        {
            matching1v1VP.ItemCards()[case_num].SetMaterial(Data.RewardItems[0][i][0], Data.RewardItems[0][i][1]);
            case_num++;
        }

        // Item card - Cue Piece
        for (int i = 0; i < Data.RewardItems[1].Count; i++)
        {
            matching1v1VP.ItemCards()[case_num].SetCuePiece(Data.RewardItems[1][i][0], Data.RewardItems[1][i][1]);
            case_num++;
        }

        // Item card - Cue
        for (int i = 0; i < Data.RewardItems[2].Count; i++)
        {
            matching1v1VP.ItemCards()[case_num].SetCue(Data.RewardItems[2][i][0], Data.RewardItems[2][i][1]);
            case_num++;
        }

        // Turn off unused cards
        for (int i = case_num; i < 5; i++)
        {
            matching1v1VP.ItemCards()[case_num].gameObject.SetActive(false);
            case_num++;
        }
    }

    private void CreateReviewButtonParticle()
    {
        matching1v1VP.LvlUpButtonFX.SetActive(true);
        // The depth fix waits for the sprite's next render, when its draw call's final render
        // queue is known.
        matching1v1VP.LvlUpButtonSprite.onRender += UpdateDepth;
    }

    private void UpdateDepth(Material mat)
    {
        // If the FX object is gone, this only unsubscribes.
        if (matching1v1VP.LvlUpButtonFX == null)
        {
            matching1v1VP.LvlUpButtonSprite.onRender -= UpdateDepth;
            return;
        }

        // Runs once: every FX renderer gets the sprite's final queue plus 5, so the particles
        // render after the button (3000 gives 3005). Then the handler unsubscribes itself.
        int depth = matching1v1VP.LvlUpButtonSprite.drawCall.finalRenderQueue;
        var list = new System.Collections.Generic.List<Renderer>();

        GlobalUtility.FindAllRendererTransform(matching1v1VP.LvlUpButtonFX.transform, list);

        foreach (var r in list)
        {
            if (r.material != null)
            {
                r.material.renderQueue = depth + 5;
            }
        }

        matching1v1VP.LvlUpButtonSprite.onRender -= UpdateDepth;
    }

    private void Matching_rs_pvp_register_geomatch_event(rs_pvp_register_geomatch Protocol)
    {
        // Result 1 shows an OK box whose OK closes the matching screen through HideView; other
        // results are ignored.
        if (Protocol.result == 1)
        {
            PopupManager.Instant.AddMsgBoxOk(HideView, Localization.Get("12600012"), GeneralUtils.OK, false, false);
        }
    }

    /// <summary>
    /// The outcome of a replay request, which the three public callbacks map to the bubble text and
    /// toast shown.
    /// </summary>
    public enum ReplayResultCase
    {
        Sucess,
        NetworkFail,
        NoMoneyFail,
    }
}
