/*
 * Holds a club team's serial ID, score and goal-pass count, all starting at zero.
 */
using UnityEngine;

public class ClubTeam
{
    public ClubTeam() {
        goalPass = 0;
        serialID = 0L;
        score = 0;
    }

    public int goalPass { get; set; }
    public long serialID { get; set; }
    public int score {get; set;}
}
