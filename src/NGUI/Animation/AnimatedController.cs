/// <summary>
/// Controller that calls an empty move-in hook after the base show and an empty move-out hook after
/// the base hide. Data setup and unsubscribe are also empty overrides.
/// </summary>
public class AnimatedController : Controller {

  public override void ShowView() {
    base.ShowView();
    MoveInAnimation();
  }

  public override void HideView() {
    base.HideView();
    MoveOutAnimation();
  }

  #region 연출 연결 부분 (Hooking)

  protected virtual void MoveInAnimation() { }

  protected virtual void MoveOutAnimation() { } 

  #endregion

  #region 초기 데이터 셋팅 부분 (Reset)

  protected override void InitData() { }

  protected override void ResetData() { }

  #endregion

  #region 이벤트 핸들러 부분 (Event Handling)

  public override void Unsubscribe() { }

  #endregion
}
