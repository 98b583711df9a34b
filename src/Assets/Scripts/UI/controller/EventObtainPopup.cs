#region 팝업 컨트롤러
////////////////////////////////////////////////////////////////////////////////////////////////////
// 모든 업데이트는 UI model 이 가지고 있어야 한다
public class EventObtainPopupController : PopupController
{
    //변수//////////////////////////////////////////ㅇ////////////
    private EventObtainPopupVP VP;

    //메소드////////////////////////////////////////////////////
    public EventObtainPopupController(EventObtainPopupVP popupVP) : base(popupVP)
    {

        VP = popupVP;

        // The popup opens only through this event; Unsubscribe removes the handler before the base
        // cleanup.
        ReferenceManager.OpenEventObtainPopup += ShowView;
    }

    public override void Unsubscribe()
    {
        ReferenceManager.OpenEventObtainPopup -= ShowView;
        base.Unsubscribe();
    }

    /// <summary>
    /// The show, hide and init overrides only pass through to PopupController and add nothing of
    /// their own.
    /// </summary>
    public override void ShowView()
    {
        base.ShowView();
    }


    public override void HideView()
    {
        base.HideView();
    }
    protected override void InitData()
    {
        base.InitData();
    }
}
#endregion 팝업 컨트롤러 END
