/*
 * Controls a popup that grows from one tenth scale while a black background fades to 0.6 alpha,
 * and reverses both to hide. Showing moves it to the front of the popup depth list and adds it to
 * BackButtonManager.ActivePopups. HideView is refused until the scale tween's onFinished runs
 * AfterMoveIn. InFocus is cleared only in AfterMoveOut, after the background fade ends, so
 * ShowView is ignored until the popup is hidden.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ScalePopupController : AnimatedController
{
    //Generic Properties and Methods for View Controller
    private ScalePopupVP scalePopupVP;

	#region Animation Properties
	private const float scaleStart = 0.1f;
	/// <summary>
	/// The small end of both scale tweens: 0.1 on every axis, tweened to and from Vector3.one.
	/// </summary>
	private Vector3 scaleStartVector = new Vector3(scaleStart,scaleStart,scaleStart);
	protected bool movingIn;
	protected bool inFocus;
	protected float AlphaFadeTime = 0.25f;
	protected float ScaleMoveTime = 0.25f;
	#endregion

	#region Constructors
	public ScalePopupController( ScalePopupVP popupVP )
	{
		this.scalePopupVP = popupVP;
		this.scalePopupVP.ExitButton.Clicked += HideView;
	}

	#endregion

	public override void Unsubscribe()
	{
		if (MonoSingleton<BackButtonManager>.Verify() && MonoSingleton<BackButtonManager>.Instant.ActivePopups.Contains(this))
		{
			MonoSingleton<BackButtonManager>.Instant.ActivePopups.Remove(this);
		}
		if (this.scalePopupVP == null)
		{
			return;
		}
		base.Unsubscribe();
	}

	public override void ShowView()
	{
		if (this.scalePopupVP == null)
		{
			return;
		}
		if (this.inFocus)
		{
			return;
		}

		MonoSingleton<DepthManager>.Instant
			.MoveToFront(scalePopupVP.gameObject, DepthManager.ListCategory.Popup);

		MonoSingleton<BackButtonManager>.Instant.ActivePopups.Add(this);

		scalePopupVP.Show();

		base.ShowView();
	}

	public override void HideView()
	{
		if (movingIn) return;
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

		TweenUtils.Set(scalePopupVP.ScaleAnimation, scaleStartVector, Vector3.one, ScaleMoveTime, UITweener.Method.BounceIn);
		TweenUtils.Set(scalePopupVP.BlackBGFadeAnimation, 0.0f, 0.6f, AlphaFadeTime, UITweener.Method.EaseIn);

		// One-shot callback, so movingIn clears when the scale tween finishes, not the fade. Both
		// take 0.25 s by default.
		EventDelegate.Add(scalePopupVP.ScaleAnimation.onFinished, AfterMoveIn, true);
	}

	protected virtual void AfterMoveIn()
	{
		movingIn = false;
	}

	protected override void MoveOutAnimation()
	{
		base.MoveOutAnimation();

		TweenUtils.Set(scalePopupVP.ScaleAnimation, Vector3.one, scaleStartVector, ScaleMoveTime, UITweener.Method.EaseIn);
		TweenUtils.Set(scalePopupVP.BlackBGFadeAnimation, 0.6f, 0.0f, AlphaFadeTime, UITweener.Method.EaseOut);
		
		if (scalePopupVP.BlackBGFadeAnimation != null)
            		EventDelegate.Add(scalePopupVP.BlackBGFadeAnimation.onFinished, AfterMoveOut, true);
	}

	protected virtual void AfterMoveOut()
	{
		inFocus = false;
		scalePopupVP.Hide();
	}
}
