/*
 * Controls a menu shown from a PopupVP. ShowView brings it to the front of the UI depth list and
 * adds it to BackButtonManager.ActiveMenus. The move-in fades in the optional black background
 * while the panel bounces from FromPos to zero. HideView is ignored until the slide's onFinished
 * has run AfterMoveIn. The move-out reverses the slide, and AfterMoveOut hides the view when the
 * slide ends.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MenuController : AnimatedController
{
	//Generic Properties and Methods for View Controller
	protected PopupVP popupVP;

	#region Animation Properties

	/// <summary>
	/// The fade takes 0.6 s, twice the 0.3 s slide, so it is still running when the panel arrives.
	/// </summary>
	private const float AlphaFadeTime = 0.6f;
	private const float PositionMoveTime = 0.3f;

	protected bool movingIn;
	protected bool inFocus;
	#endregion

	#region Constructors
	public MenuController( PopupVP popupVP )
	{
		this.popupVP = popupVP;
		this.popupVP.ExitButton.Clicked += HideView;
	}

	#endregion


	public override void Unsubscribe()
	{
		if (popupVP == null) return;
		// Detaches the exit button handler added in the constructor.
		popupVP.ExitButton.Clicked -= HideView;
		if (MonoSingleton<BackButtonManager>.Verify() && MonoSingleton<BackButtonManager>.Instant.ActiveMenus.Contains(this))
		{
			MonoSingleton<BackButtonManager>.Instant.ActiveMenus.Remove(this);
		}
	}

	public override void ShowView()
	{
		if (this.inFocus)
		{
			return;
		}
		MonoSingleton<DepthManager>.Instant
			.MoveToFront(popupVP.gameObject, DepthManager.ListCategory.UI);

		MonoSingleton<BackButtonManager>.Instant.ActiveMenus.Add(this);

		popupVP.Show();

		base.ShowView();
	}

	public override void HideView()
	{
		if (movingIn) return;

		MonoSingleton<BackButtonManager>.Instant.ActiveMenus.Remove(this);
		base.HideView();
	}

	protected override void MoveInAnimation()
	{
		base.MoveInAnimation();

		if (inFocus) return;
		movingIn = true;
		inFocus = true;

		if (popupVP.BlackBGFadeAnimation != null)
		{
			TweenUtils.TweenAlphaFadeIn(popupVP.BlackBGFadeAnimation, AlphaFadeTime);
		}

		TweenUtils.Set(popupVP.PositionAnimation, popupVP.FromPos, Vector3.zero, PositionMoveTime, UITweener.Method.BounceIn);

		// Added as one-shot, so the callback runs once and is then removed from onFinished.
		EventDelegate.Add(popupVP.PositionAnimation.onFinished, AfterMoveIn, true);
	}

	protected virtual void AfterMoveIn()
	{
		movingIn = false;
	}

	protected override void MoveOutAnimation()
	{
		base.MoveOutAnimation();

		inFocus = false;

		if (popupVP.BlackBGFadeAnimation != null)
		{
			TweenUtils.TweenAlphaFadeOut(popupVP.BlackBGFadeAnimation, AlphaFadeTime);
		}

		TweenUtils.Set(popupVP.PositionAnimation, Vector3.zero, popupVP.FromPos, PositionMoveTime, UITweener.Method.EaseOut);

		EventDelegate.Add(popupVP.PositionAnimation.onFinished, AfterMoveOut, true);
	}

	protected virtual void AfterMoveOut()
	{
		popupVP.Hide();
	}
}
