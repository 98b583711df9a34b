/// <summary>
/// Shows the tutorial popup on OpenTutorialPopup only until it has been closed once. HideView
/// stores the TutorialShown flag through PlayerPrefsX, and ShowView returns early while that flag
/// is set.
/// </summary>
public class TutorialPopupController : PopupController
{
  new private TutorialPopupVP VP;

  public TutorialPopupController(TutorialPopupVP vp) : base(vp)
  {
    ReferenceManager.OpenTutorialPopup += ShowView;
    VP = vp;
  }

  public override void Unsubscribe()
  {
    ReferenceManager.OpenTutorialPopup -= ShowView;
    base.Unsubscribe();
  }

  public override void ShowView()
  {
    if (PlayerPrefsX.GetBool("TutorialShown"))
    {
      return;
    }
    base.ShowView();
  }

  public override void HideView()
  {
    PlayerPrefsX.SetBool("TutorialShown", true);
    base.HideView();
  }

  protected override void InitData()
  {
    base.InitData();
  }

  protected override void ResetData()
  {
    base.ResetData();
  }
}
