/*
 * Shows and hides the consumables shop view; it holds no data, and its unsubscribe, init and reset
 * steps do nothing.
 */
using UnityEngine;
public class ShopConsumablesController : Controller
{
    private ShopConsumablesVP VP;

    public ShopConsumablesController(ShopConsumablesVP vp)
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

    protected override void InitData()
    {

    }

    protected override void ResetData()
    {
    }

}
