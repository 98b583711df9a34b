/*
 * Drives the club season champion menu: the constructor subscribes ShowView to
 * ReferenceManager.OpenClubSeasonCampMenu, and Unsubscribe removes it. Showing fades the season
 * background in and hiding plays the fade in reverse. After the menu has moved out, the background
 * is turned off and the tournament menu may be reopened.
 */
using UnityEngine;

public class ClubSeasonCampionController : ComponentMenuController
{
    private ClubSeasonCampionVP VP;

    public ClubSeasonCampionController(ClubSeasonCampionVP vp) : base(vp)
    {
        VP = vp;
        ReferenceManager.OpenClubSeasonCampMenu += ShowView;
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenClubSeasonCampMenu -= ShowView;
    }

    public override void ShowView()
    {
        base.ShowView();
        // Sets the sprite's alpha to zero so that Top's "Ratio/BG" backdrop does not show while
        // this menu is open; the sprite stays active.
        VP.Top.transform.FindChild("Ratio/BG").GetComponent<UISprite>().alpha = 0f;
        VP.BG_ClubTM_SeasonCamp.gameObject.SetActive(true);
        VP.BG_ClubTM_SeasonCamp.GetComponent<TweenAlpha>().PlayForward();
    }

    public override void HideView()
    {
        base.HideView();

        // Guarded because HideView can run after the background or its tween has been destroyed;
        // ShowView does no such check.
        if (VP.BG_ClubTM_SeasonCamp != null && VP.BG_ClubTM_SeasonCamp.GetComponent<TweenAlpha>() != null)
        {
            VP.BG_ClubTM_SeasonCamp.GetComponent<TweenAlpha>().PlayReverse();
        }        
    }

    protected override void InitData() { }

    protected override void ResetData() { }

    protected override void AfterMoveOut()
    {
        base.AfterMoveOut();
        VP.BG_ClubTM_SeasonCamp.gameObject.SetActive(false);

        // ClubRepresentMenuVP.Show sets this switch to ClubTournamentPage, so leaving this menu
        // after that screen brings the tournament menu back; any other value only closes this one.
        switch (BackButtonManager.Instant.ClubBattleMenuSwitch)
        {
            case BackButtonManager.ClubBattleMenu.ClubTournamentPage:
                {
                    ReferenceManager.ShowClubTournamentMenu();
                }
                break;
        }        
    }    
}
