/*
 * Controls a popup shown from a PopupVP, tracked in BackButtonManager.ActivePopups and placed on
 * the popup depth list. The fade and the slide are both optional. Without a PositionAnimation, the
 * move-in ends at once through AfterMoveIn. Without a BlackBGFadeAnimation, the move-out hides the
 * view immediately. InFocus stays set until the popup is hidden, so ShowView is refused during the
 * move-out.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class PopupController : AnimatedController
{
    //Generic Properties and Methods for View Controller
    private PopupVP popupVP;

	#region Animation Properties

	protected bool movingIn;
	protected bool inFocus;
	/// <summary>
	/// These are not const, so subclasses can change the 0.4 s fade and the 0.25 s slide.
	/// </summary>
	protected float AlphaFadeTime = 0.4f;
	protected float PositionMoveTime = 0.25f;
	#endregion

	#region Constructors
	public PopupController( PopupVP popupVP )
	{
		this.popupVP = popupVP;
		this.popupVP.ExitButton.Clicked += HideView;
	}

	#endregion


	public override void Unsubscribe()
	{
		// Removal from ActivePopups comes before the null-view check, so it happens even when the
		// view is null.
		if (MonoSingleton<BackButtonManager>.Verify() && MonoSingleton<BackButtonManager>.Instant.ActivePopups.Contains(this))
		{
			MonoSingleton<BackButtonManager>.Instant.ActivePopups.Remove(this);
		}
		if (this.popupVP == null)
		{
			return;
		}
		base.Unsubscribe();
	}

	public override void ShowView()
	{
		if (this.popupVP == null)
		{
			return;
		}
		if (this.inFocus)
		{
			return;
		}

		MonoSingleton<DepthManager>.Instant
			.MoveToFront(popupVP.gameObject, DepthManager.ListCategory.Popup);

		MonoSingleton<BackButtonManager>.Instant.ActivePopups.Add(this);
		popupVP.Show();

		base.ShowView();
	}

	public override void HideView()
	{
		if (movingIn) return;
		// Close requests are dropped while PopupManager reports input blocked, as well as during
		// the move-in.
		if (MonoSingleton<PopupManager>.Instant.InputBlocked) return;
		MonoSingleton<BackButtonManager>.Instant.ActivePopups.Remove(this);
		base.HideView();
	}

	protected override void MoveInAnimation()
	{
		base.MoveInAnimation();

		if (this.inFocus)
		{
			return;
		}
		movingIn = true;
		inFocus = true;

		if (popupVP.BlackBGFadeAnimation != null)
		{
			TweenUtils.TweenAlphaFadeIn(popupVP.BlackBGFadeAnimation, AlphaFadeTime);
		}

		if (popupVP.PositionAnimation != null)
		{
			TweenUtils.Set(popupVP.PositionAnimation, popupVP.FromPos, Vector3.zero, PositionMoveTime, UITweener.Method.BounceIn);
			EventDelegate.Add(popupVP.PositionAnimation.onFinished, AfterMoveIn, true);
		}
		else AfterMoveIn();
	}

	protected virtual void AfterMoveIn()
	{
		movingIn = false;
	}

	protected override void MoveOutAnimation()
	{
		base.MoveOutAnimation();

		if (popupVP.BlackBGFadeAnimation != null)
		{
			TweenUtils.TweenAlphaFadeOut(popupVP.BlackBGFadeAnimation, AlphaFadeTime);
		}
		else
		{
			inFocus = false;
			popupVP.Hide();
			return;
		}

		if (popupVP.PositionAnimation != null)
		{
			TweenUtils.Set(popupVP.PositionAnimation, Vector3.zero, popupVP.FromPos, PositionMoveTime, UITweener.Method.BounceIn);
		}

		// AfterMoveOut is tied to the fade's finish, not the slide's.
		if (popupVP.BlackBGFadeAnimation != null)
			EventDelegate.Add(popupVP.BlackBGFadeAnimation.onFinished, AfterMoveOut, true);
	}

	protected virtual void AfterMoveOut()
	{
		inFocus = false;
		popupVP.Hide();
	}
}
