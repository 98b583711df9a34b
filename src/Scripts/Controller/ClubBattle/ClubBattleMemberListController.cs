/*
 * Controls the member list panel. The first ShowView calls CreateEmblems, which clears
 * firstCreation and soft-resets the view, and every later ShowView fully resets the view instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubBattleMemberListController : Controller
{
    private ClubBattleMemberListVP VP;

    /// <summary>
    /// Becomes false in CreateEmblems, so only the first showing takes the SoftReset path.
    /// </summary>
    private bool firstCreation = true;
    
    private Dictionary<int, BattleMemberCardVP> emblemCards = new Dictionary<int, BattleMemberCardVP>();
    
    public ClubBattleMemberListController(ClubBattleMemberListVP vp)
    {
        VP = vp;
    }

    public override void Unsubscribe()
    {

    }

    public override void ShowView()
    {
        VP.Show();
        
        base.ShowView();
        
        if (firstCreation == true)
        {
            CreateEmblems();
        }
        else
        {
            ResetEmblems();
        }
    }

    protected override void InitData()
    {
              
        
    }

    public override void HideView()
    {
        base.HideView();
        
        VP.Hide();
    }

    protected override void ResetData()
    {

    }

    private void CreateEmblems()
    {
        firstCreation = false;
        
        for (int i = 1; i <= 9; i++)
        {

        }
        
        VP.SoftReset();
    }
    
    private void ResetEmblems()
    {
        VP.FullReset();
    }
}
