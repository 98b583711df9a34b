/*
 * Opens and closes the club battle lobby in response to ReferenceManager events and owns three
 * child menus, which it shows in InitData and hides in ResetData. The moving flag blocks show and
 * hide while the menu's move animation plays. Each move animation registers a one-shot onFinished
 * callback that clears the flag. Move-in then lets the menu controller populate its list, and
 * move-out hides the view and opens the choice menu. Closing while joined to a game first asks for
 * confirmation and sends a leave request.
 */
using UnityEngine;
using LordeTec;

public class ClubBattleLobbyMenuController : AnimatedController
{
    private ClubBattleLobbyMenuVP VP;
    private ClubBattleMenuModel Data;
    
    private LeftTopCBController leftTopController;
    private MoneyCBController moneyController;
    private ClubBattleMenuController clubBattleController;
    
    private bool moving;
    
    /// <summary>
    /// This initial array is replaced in the constructor. Unsubscribe, InitData and ResetData all
    /// walk the replacement.
    /// </summary>
    private LobbyMenuController[] movingMenus = new LobbyMenuController[3];

    public ClubBattleLobbyMenuController(ClubBattleLobbyMenuVP vp)
    {
        ReferenceManager.OpenClubBattleMenu += ShowView;
        ReferenceManager.CloseClubBattleMenu += HideView;

        Data = UIModelManager.ClubBattle;
        
        VP = vp;
        VP.LeftTopCBVP.BackButton.Clicked += HideView;

        leftTopController = new LeftTopCBController(VP.LeftTopCBVP);
        moneyController = new MoneyCBController(VP.MoneyCBVP);
        clubBattleController = new ClubBattleMenuController(VP.ClubBattleMenuVP);
        
        movingMenus = new LobbyMenuController[]
        {
            leftTopController,
            moneyController,
            clubBattleController
        };
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenClubBattleMenu -= ShowView;
        ReferenceManager.CloseClubBattleMenu -= HideView;

        foreach (var menu in movingMenus)
        {
            menu.Unsubscribe();
        }

        // BackButtonManager is checked with Verify before its flag is cleared.
        if (MonoSingleton<BackButtonManager>.Verify())
            MonoSingleton<BackButtonManager>.Instant.ActiveClubBattleMenu = false;
    }

    public override void ShowView()
    {
        // A show request during a move animation is dropped.
        if (moving) return;
        
        MonoSingleton<BackButtonManager>.Instant.ActiveClubBattleMenu = true;

        VP.Show();
        
        base.ShowView();
    }

    protected override void InitData()
    {
        foreach (var menu in movingMenus)
        {
            menu.ShowView();
        }

        ScriptSingleton<GlobalChattingManager>.Instant.OpenMiniUI2();
    }

    public override void HideView()
    {
        if (IsActive == false) return;

        if (moving) return;
        
        // If the player has joined a battle, a confirmation box is shown instead, and the view
        // closes only through HideViewAndLeaveGame.
        if (Data.IsJoinGameState == false)
        {
            BaseHideView();
        }
        else
        {
            MonoSingleton<PopupManager>.Instant.AddMsgBoxOkCancel(HideViewAndLeaveGame, null,
                Localization.Get("22000627"), GeneralUtils.OK, GeneralUtils.NO, true, true);
        }
    }
    
    private void HideViewAndLeaveGame()
    {
        MonoSingleton<NetworkSession>.Instant.On_rq_pvp_leave();
        BaseHideView();
    }
    
    private void BaseHideView()
    {
        MonoSingleton<BackButtonManager>.Instant.ActiveClubBattleMenu = false;
        ScriptSingleton<GlobalChattingManager>.Instant.Close();

        base.HideView();
    }

    protected override void MoveInAnimation()
    {
        moving = true;
        // EventDelegate.Add with true registers a one-shot callback, so each animation run clears
        // moving exactly once.
        EventDelegate.Add(VP.ClubBattleMenuVP.MoveAnimation.onFinished, AfterMoveIn, true);
    }
    
    protected override void MoveOutAnimation()
    {
        moving = true;
        EventDelegate.Add(VP.ClubBattleMenuVP.MoveAnimation.onFinished, AfterMoveOut, true);
    }

    protected virtual void AfterMoveIn()
    {
        moving = false;
        // ClubBattleMenuController shows its list only after this signal and after its data has
        // arrived.
        clubBattleController.AnimationFinished();
    }
    
    protected virtual void AfterMoveOut()
    {
        moving = false;
        
        VP.Hide();
        
        ReferenceManager.ShowClubBattleChoiceMenu();
    }

    protected override void ResetData()
    {
        foreach (var menu in movingMenus)
        {
            menu.HideView();
        }
    }
}
