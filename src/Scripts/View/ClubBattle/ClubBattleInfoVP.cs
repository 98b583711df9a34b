/*
 * Shows either a loading indicator or the data area, and polls league info on a timer while
 * active. The timer grows each frame, and a request is sent after 5 seconds while NetData reports
 * club battle processing or after 60 seconds otherwise. RequestLeagueInfoUpdate resets the timer,
 * so any explicit request also pushes back the next poll.
 */
using System;
using UnityEngine;
using LordeTec;

public class ClubBattleInfoVP : ViewPresentation
{
    [Header("ViewPresentation")] 
    public ClubBattleMemberListVP ClubBattleMemberListVP;
    public ClubBattlePrepareVP ClubBattlePrepareVP;
    public ClubBattleInProgressVP ClubBattleInProgressVP;
    public ClubBattlePrepareAnimationVP PrepareAnimationVP;
    
    [Header("Object")] 
    public GameObject LoadingAnimation;
    
    public GameObject Data;
    
    [Header("Buttons")]
    public UIButtonX RewardButton;
    public UIButtonX RewardButton2;

    private float timer = 0;
    
    protected override void UnityUpdate()
    {
        base.UnityUpdate();

        // The interval is chosen on every frame, so a change in processing state takes effect from
        // the time already accumulated.
        if (MonoSingleton<NetData>.Instant.isClubBattleProcessing)
        {
            timer += Time.deltaTime;

            if (timer > 5f)
            {
                RequestLeagueInfoUpdate();
            }
        }
        else
        {
            timer += Time.deltaTime;

            if (timer > 60f)
            {
                RequestLeagueInfoUpdate();
            }
        }
    }

    public void RequestLeagueInfoUpdate()
    {
        timer = 0;
        MonoSingleton<NetworkSession>.Instant.On_rq_guild_league_info();
    }

    public override void Show()
    {
        // Each showing starts with the data hidden and loading visible until Set is called.
        Data.SetActive(false);
        LoadingAnimation.SetActive(true);
        
        base.Show();
    }

    public void NoData(bool noData)
    {
        // Passing false leaves the current display unchanged.
        if (noData == false) return;
        
        Data.SetActive(false);
        LoadingAnimation.SetActive(false);
    }
    
    public  void Set()
    {
        Data.SetActive(true);
        LoadingAnimation.SetActive(false);
    }
}
