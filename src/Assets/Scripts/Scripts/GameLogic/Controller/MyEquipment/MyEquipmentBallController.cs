/// <summary>
/// Controls the ball tab: ShowView makes the view visible before base.ShowView, and HideView runs
/// base.HideView before hiding it; it keeps no data and subscribes to nothing.
/// </summary>
public class MyEquipmentBallController : Controller
{
    private MyEquipmentBallVP VP = null;

    public MyEquipmentBallController(MyEquipmentBallVP vp) 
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
    }

    public override void HideView()
    {
        base.HideView();
        VP.Hide();
    }

    #region Override Functions

    protected override void InitData()
    {
        
    }

    protected override void ResetData()
    {
       
    }

    #endregion
}
