/*
 * Shows and hides the rune page view and keeps no data of its own. Unlike the other pages,
 * base.ShowView runs before VP.Show.
 */
using UnityEngine;

public class LibraryRuneController : Controller {

    private LibraryRuneVP VP;

    public LibraryRuneController(LibraryRuneVP vp)
    {
        VP = vp;
    }

    public override void Unsubscribe()
    {
    }

    public override void ShowView()
    {
        base.ShowView();
        VP.Show();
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
