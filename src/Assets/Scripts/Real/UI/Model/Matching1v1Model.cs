/*
 * Holds the 1v1 matching state: the current MatchState, the room number, the reward items and two
 * flags that must both be set before the ready event fires. MatchFound and AnimationFinished may
 * arrive in either order, and whichever comes second raises FoundMatchReadyDelegate. Every event
 * is null-checked before it is invoked.
 */
using System.Collections.Generic;
using LordeTec;

public class Matching1v1Model
{
    /// <summary>
    /// Number of reward entries read from the last packet, capped at 5.
    /// </summary>
    public int DataCount;
    public bool RewardReady; // Indicates that reward packet has been received and can display item reward cards when model is ready
    /// <summary>
    /// Indexed as category, then entry, then field: category 0 is cash, 1 is cue piece and 2 is
    /// cue. Each entry holds the item index, then the amount, or the grade for cues.
    /// </summary>
    public List<List<List<int>>> RewardItems = new List<List<List<int>>>();

    public Matching1v1Model()
    {
        CurrMatchState = MatchState.Start;
        IsMatchFound = false;
        IsAnimationFinished = false;
        RoomNumber = 0;
    }

    public delegate void _FoundMatch();
    public event _FoundMatch FoundMatchDelegate;
    public delegate void _FoundMatchReady();
    public event _FoundMatchReady FoundMatchReadyDelegate;
    public delegate void _ShowPartner();
    public event _ShowPartner ShowPartnerDelegate;

    public bool IsMatchFound { get; private set; }
    public bool IsAnimationFinished { get; private set; }
    public int RoomNumber { get; private set; }

    public enum MatchState
    {
        Start,
        AllInMatchPoint,
        Replay,
        Tournament,
        TournamentFinal
    }
    public MatchState CurrMatchState { get; private set; }


    public void StateChange(Matching1v1Model.MatchState matchState)
    {
        CurrMatchState = matchState;
    }

    public void MatchFound()
    {
        // Raises FoundMatchDelegate first, then checks whether the match is ready.
        IsMatchFound = true;
        if (FoundMatchDelegate != null)
        {
            FoundMatchDelegate.Invoke();
        }
        IsMatchReady();
    }

    public void MatchShowPartner() // Show only during GeoMatch
    {
        if (ShowPartnerDelegate != null)
        {
            ShowPartnerDelegate.Invoke();
        }
    }

    public void AnimationFinished()
    {
        IsAnimationFinished = true;
        IsMatchReady();
    }

    public void SetRoomNumber(int roomNumber)
    {
        RoomNumber = roomNumber;
    }

    public void ResetFoundMatchState()
    {
        IsMatchFound = false;
        IsAnimationFinished = false;
    }

    private void IsMatchReady()
    {
        // Fires only when both flags are set; the controller's handler clears them again.
        if (IsMatchFound && IsAnimationFinished && FoundMatchReadyDelegate != null)
        {
            FoundMatchReadyDelegate.Invoke();
        }
    }

    public void SetRewardResult(rs_reward_item_list Data)
    {
        // Rebuilds the three category lists on every call. Only the first five items are read, and
        // types other than 1, 6 and 7 are skipped but still use one of the five slots. Example: 6
        // items read only the first 5.
        RewardItems.Clear();
        RewardItems.Add(new List<List<int>>()); // 0 : Cash
        RewardItems.Add(new List<List<int>>()); // 1 : Cue Piece
        RewardItems.Add(new List<List<int>>()); // 2 : Cue

        DataCount = Data.itemIndex.Count;
        if (DataCount >= 5) { DataCount = 5; }

        for (int i = 0; i < DataCount; i++)
        {
            var tempList = new List<int>();

            switch (Data.itemType[i])
            {
                case 1: // Cues
                    tempList.Add(Data.itemIndex[i]);
                    tempList.Add(Data.param1[i]); // grade
                    RewardItems[2].Add(tempList);
                    break;

                case 6: // Cue Piece
                    tempList.Add(Data.itemIndex[i]);
                    tempList.Add(Data.itemAmount[i]);
                    RewardItems[1].Add(tempList);
                    break;

                case 7: // Cash
                    tempList.Add(Data.itemIndex[i]);
                    tempList.Add(Data.itemAmount[i]); // Amount
                    RewardItems[0].Add(tempList);
                    break;
            }
        }

        // FinishedMatch reads this to decide whether to show reward cards, and ResetMatching1v1
        // clears it.
        RewardReady = true;
    }
}
