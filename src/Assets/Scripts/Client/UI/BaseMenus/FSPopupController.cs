/*
 * Shows and hides a full-screen popup without animation. ShowView moves the view to the front of
 * the popup depth list, adds it to BackButtonManager.ActivePopups and shows it. HideView removes
 * it, raises HidingView, and then hides the view through the base call to ResetData.
 */
using System;
using UnityEngine;

public class FSPopupController : Controller
{
    //Generic Properties and Methods for View Controller
    #region ViewControllerSetup
    private FSPopupVP FSPopupVP;

	public FSPopupController(FSPopupVP fsPopupVP)
	{
		this.FSPopupVP = fsPopupVP;
		this.FSPopupVP.ExitButton.Clicked += HideView;
	}

	#endregion
	public override void Unsubscribe()
	{
		if (this.FSPopupVP == null)
		{
            		return;
		}
		if (!MonoSingleton<BackButtonManager>.Verify())
		{
			return;
		}
		if (MonoSingleton<BackButtonManager>.Instant.ActivePopups.Contains(this))
		{
			MonoSingleton<BackButtonManager>.Instant.ActivePopups.Remove(this);
		}
	}

	public override void ShowView()
	{
		if (this.FSPopupVP == null)
		{
			return;
		}
		MonoSingleton<DepthManager>.Instant
			.MoveToFront(this.FSPopupVP.gameObject, DepthManager.ListCategory.Popup);
		MonoSingleton<BackButtonManager>.Instant.ActivePopups.Add(this);
		this.FSPopupVP.Show();
		base.ShowView();
	}

	/// <summary>
	/// Raised on every HideView, before the view is hidden.
	/// </summary>
	public event _HidingView HidingView;
	public delegate void _HidingView();

	public override void HideView()
	{
		MonoSingleton<BackButtonManager>.Instant.ActivePopups.Remove(this);
		if (HidingView != null) HidingView();
		base.HideView();
	}
	protected override void InitData()
	{}

	protected override void ResetData()
	{
		this.FSPopupVP.Hide();
	}
}
