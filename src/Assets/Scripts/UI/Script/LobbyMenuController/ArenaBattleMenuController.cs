using UnityEngine;
using LordeTec;

/// <summary>
/// 대회전 VP Controller
/// </summary>
public class ArenaBattleMenuController : ComponentMenuController
{
    ArenaBattleMenuVP VP;

    /// <summary>
    /// Defaults to returning to the main lobby; CloseArena can override it and ShowView resets it.
    /// </summary>
    ExitType exitType = ExitType.MainLobby;

    /// <summary>
    /// VP와 Controller 연결 및 Event 등록
    /// </summary>
    /// <param name="vp">VP</param>
    public ArenaBattleMenuController(ArenaBattleMenuVP vp) : base(vp)
    {
        // Every handler added here must be removed in Unsubscribe with the same method.
        ReferenceManager.OpenArenaMenu += ShowView;
        ReferenceManager.CloseArenaMenu += CloseArena;

        ReferenceManager.CloseArenaInfo += HideView;

        VP = vp;
    }

    /// <summary>
    /// Event 해제
    /// </summary>
    public override void Unsubscribe()
    {
        base.Unsubscribe();

        ReferenceManager.OpenArenaMenu -= ShowView;
        ReferenceManager.CloseArenaMenu -= CloseArena;

        ReferenceManager.CloseArenaInfo -= HideView;
    }

    /// <summary>
    /// 대회전 UI 닫기
    /// </summary>
    /// <param name="exitType">Exit type.</param>
    public void CloseArena(ExitType exitType)
    {
        // Stored before hiding because AfterMoveOut reads this value to pick the exit path.
        this.exitType = exitType;
        HideView();
    }

    /// <summary>
    /// 대회전 UI창 화면 Display
    /// </summary>
    public override void ShowView()
    {
        base.ShowView();

        
        VP.Top.transform.FindChild("Ratio/BG").GetComponent<UISprite>().alpha = 0;

        // Reset on every open, so a close type from an earlier session never carries over.
        this.exitType = ExitType.MainLobby;
        VP.TitleLabel.text = UIDefine.ArenaTitle;
    }

    /// <summary>
    /// 대회전 UI창 화면 숨기기
    /// </summary>
    public override void HideView()
    {
        base.HideView();
    }

    /// <summary>
    /// 초기 Data
    /// </summary>
    protected override void InitData()
    {
        base.InitData();
    }

    /// <summary>
    /// 화면 이동 후 처리
    /// </summary>
    protected override void AfterMoveOut()
    {
        if (this.exitType == ExitType.MainLobby)
        {
            this.VP.Hide();
            ReferenceManager.ShowMainLobbyMenu();
        }
        else if (this.exitType == ExitType.InitialDefineValue)
        {
            // Only this exit type runs the base AfterMoveOut handling.
            base.AfterMoveOut();
            this.VP.Hide();
        }
        else
        {
            // Any other exit type deactivates Top before hiding the view.
            this.VP.Top.SetActive(false);
            this.VP.Hide();
        }
    }
}
