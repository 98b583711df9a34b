/*
 * Tracks the club league's teams by serial ID, each with a score and a goal-pass number taken from
 * one shared counter, so a lower number means the team reached its goal earlier. Teams are added
 * or updated through AddClubTeam, SetScore and ClubGoal, and Sort orders them by score, then by
 * goal-pass number. Every change sets updateRender; a renderer can poll isUpdateRender and clear
 * it with ResetUpdateRender once it has redrawn.
 */
using System;
using System.Collections.Generic;


public class ClubTeamManager {
    private int goalPassCount = 0;
    private List<ClubTeam> clubLeagueTeam = new List<ClubTeam>();
    private bool updateRender = true;
    public ClubTeamManager() { }

    /// <summary>
    /// Linear search over the list; returns null when no team has this serial ID.
    /// </summary>
    ClubTeam FindLeagueTeam(long serialID) {
        foreach (ClubTeam team in clubLeagueTeam) {
            if(team.serialID == serialID) {
                return team;
            }
        }
        return null;
    }

    /// <summary>
    /// Orders ascending: lower score first, and on equal score lower goalPass first. For example,
    /// scores 3 and 5 put the score-3 team ahead; two teams on 4 with goalPass 1 and 2 keep the
    /// goalPass-1 team ahead.
    /// </summary>
    private int CallbackSort(ClubTeam st1, ClubTeam st2) {
        if(st1.score > st2.score) {
            return 1;
        }else if( st1.score < st2.score) {
            return -1;
        }else {
            if(st1.goalPass > st2.goalPass) {
                return 1;
            }else if( st1.goalPass < st2.goalPass) {
                return -1;
            }
        }
        return 0;
    }

    public void Reset() {
    }

    public void ResetUpdateRender() {
        updateRender = false;
    }

    /// <summary>
    /// A goal-pass number is only given when the team is first created with a score at or above the
    /// club match target; updating an existing team changes only its score. This method does not
    /// sort.
    /// </summary>
    public void AddClubTeam(long serialID, int score) {
        ClubTeam newTeam = FindLeagueTeam(serialID);
        if (newTeam == null) {
            newTeam = new ClubTeam();

            newTeam.serialID = serialID;
            clubLeagueTeam.Add(newTeam);

            if(score >= MonoSingleton<LordeTec.NetData>.Instant.ClubMatchData.targetScore) {
                goalPassCount++;
                newTeam.goalPass = goalPassCount;
            }
        }
        newTeam.score = score;
        updateRender = true;
    }

    public void SetScore(long serialID, int score) {
        ClubTeam find = FindLeagueTeam(serialID);
        if (find == null)
            return;
        find.score = score;
        Sort();
    }

    public void ClubGoal(long passCount, long serialID) {
        ClubTeam find = FindLeagueTeam(serialID);
        if (find == null)
            return;
        // Every call takes a new number from the counter, so calling again for the same team
        // overwrites its earlier number with a later one.
        this.goalPassCount++;
        find.goalPass = goalPassCount;
        updateRender = true;
    }

    public void Sort() {
        clubLeagueTeam.Sort(CallbackSort);
        updateRender = true;
    }

    /// <summary>
    /// Returns the internal list itself, so callers see later sorts and additions.
    /// </summary>
    public List<ClubTeam> GetLeagueTeam() {
        return clubLeagueTeam;
    }

    public int GetScore(long serialID) {
        ClubTeam find = FindLeagueTeam(serialID);
        if (find == null)
            return 0;
        return find.score;
    }

    public int GetGoalPassCount() {
        return goalPassCount;
    }


    public bool isUpdateRender() {
        return updateRender;
    }
}
