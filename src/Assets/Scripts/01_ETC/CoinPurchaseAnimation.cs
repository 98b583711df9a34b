/*
 * Plays a coin-purchase pop. Play resets state and shows the object, and Update scales x and y
 * through MathfX.Coserp from 1 toward 0.2 over 0.35 seconds. A coroutine then waits 0.25 seconds,
 * fades alpha from 1 to 0 and slides the object from startPos to endPos. When the position tween
 * finishes, the object hides itself and clears IsActive, which callers can poll.
 */
using System.Collections;
using UnityEngine;

public class CoinPurchaseAnimation : MonoBehaviour
{
	public bool IsActive;

	public TweenAlpha AlphaAnimation;

	public TweenPosition PositionAnimation;

	private bool prizeMoneyAnimation;

	private float prizeMoneyPerc;

	private float prizeMoneyCurrentLerpTime;

	private const float maxPrizeMoneyLerpTime = 0.35f;

	private const float TweenDuration = 0.4f;

	private Vector3 startPos = new Vector3(144f, -24f, 0f);

	private Vector3 endPos = new Vector3(144f, 44f, 0f);

	private Vector3 scaleVector;

	public void Play()
	{
		IsActive = true;
		base.gameObject.SetActive(value: true);
		prizeMoneyCurrentLerpTime = 0f;
		prizeMoneyAnimation = true;
		AlphaAnimation.enabled = false;
		PositionAnimation.enabled = false;
		AlphaAnimation.value = 1f;
		PositionAnimation.value = startPos;
		base.transform.localScale = Vector3.one;
	}

	private void Update()
	{
		if (prizeMoneyAnimation)
		{
			prizeMoneyCurrentLerpTime += Time.deltaTime;
			if (prizeMoneyCurrentLerpTime > 0.35f)
			{
				prizeMoneyCurrentLerpTime = 0f;
				prizeMoneyAnimation = false;
				StartCoroutine(AfterAnimation());
			}
			// The overrun branch leaves the timer at exactly 0, which maps to fraction 1, so the
			// last frame lands on the end scale; at 0.175 s the fraction is 0.5.
			if (prizeMoneyCurrentLerpTime == 0f)
			{
				prizeMoneyPerc = 1f;
			}
			else
			{
				prizeMoneyPerc = prizeMoneyCurrentLerpTime / 0.35f;
			}
			scaleVector.x = MathfX.Coserp(1f, 0.2f, prizeMoneyPerc);
			scaleVector.y = scaleVector.x;
			base.transform.localScale = scaleVector;
		}
	}

	private IEnumerator AfterAnimation()
	{
		yield return new WaitForSeconds(0.25f);
		TweenUtils.Set(AlphaAnimation, 1f, 0f, 0.35f, UITweener.Method.Linear);
		TweenUtils.Set(PositionAnimation, startPos, endPos, 0.4f, UITweener.Method.Linear);
		// The handler goes on the 0.4 s position tween because it outlasts the 0.35 s fade, so
		// both tweens have ended when the object hides.
		PositionAnimation.SetOnFinished(OnFinish);
	}

	private void OnFinish()
	{
		base.gameObject.SetActive(value: false);
		IsActive = false;
	}
}
