/*
 * Shows the contents-unlocked popup for a given state. The OpenContentsUnlockedPopup event calls
 * the state overload of ShowView, which opens the view, shows only the matching panel and
 * remembers the state. After the popup moves out, StageClear switches the game back to the lobby
 * scene. Hiding the popup while in the lobby advances the after-match queue.
 */
using LordeTec;

public class ContentsUnlockedPopupController : PopupController
{
  private ContentsUnlockedPopupVP VP;
  /// <summary>
  /// Remembered by ShowView for AfterMoveOut.
  /// </summary>
  private ContentsUnlockedPopupModel.ContentUnlockedState currContentState = ContentsUnlockedPopupModel.ContentUnlockedState.StageClear;

  public ContentsUnlockedPopupController(ContentsUnlockedPopupVP popupVP)
    : base(popupVP)
  {
    ReferenceManager.OpenContentsUnlockedPopup += ShowView;
    VP = popupVP;

    VP.ExitButton.Clicked += OnClickExitButton;
  }

  public override void Unsubscribe()
  {
    ReferenceManager.OpenContentsUnlockedPopup -= ShowView;
    base.Unsubscribe();
  }

  void ShowView(ContentsUnlockedPopupModel.ContentUnlockedState contentState)
  {
    // Opens the view first, then hides all panels and enables one; Idle leaves every panel hidden.
    ShowView();
    VP.Stageclear.SetActive(false);
    VP.FirstLvlClear.SetActive(false);
    VP.SecondLvlClear.SetActive(false);

    currContentState = contentState;

    switch (contentState)
    {
      case ContentsUnlockedPopupModel.ContentUnlockedState.StageClear:
        VP.Stageclear.SetActive(true);
        break;

      case ContentsUnlockedPopupModel.ContentUnlockedState.FirstLvlClear:
        VP.FirstLvlClear.SetActive(true);
        break;

      case ContentsUnlockedPopupModel.ContentUnlockedState.SecondLvlClear:
        VP.SecondLvlClear.SetActive(true);
        break;
    }
  }

  void OnClickExitButton()
  {
   
  }

  protected override void AfterMoveOut()
  {    
    base.AfterMoveOut();

    // Only StageClear changes scene; the two level-clear states stay where they are.
    switch (currContentState)
    {
      case ContentsUnlockedPopupModel.ContentUnlockedState.StageClear:
        // Sets the match type to Lobby before the scene change starts.
        GlobalGameData.Instant.matchType = MatchType.Lobby;
        ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.LobbyScene);
        break;

      case ContentsUnlockedPopupModel.ContentUnlockedState.FirstLvlClear:
        break;

      case ContentsUnlockedPopupModel.ContentUnlockedState.SecondLvlClear:
        break;
    }    
  }

  public override void ShowView()
  {
    base.ShowView();
  }

  public override void HideView()
  {
    base.HideView();
    // Outside the lobby, hiding does not touch the after-match queue.
    if (GeneralUtils.CurrSceneLobby())
    {
      QueueManager.IterateAfterMatchQueue();
    }
  }

  protected override void InitData()
  {
    base.InitData();
  }

}
