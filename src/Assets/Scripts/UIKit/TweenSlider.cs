/*
 * NGUI tweener that moves the value of the slider on the same object from from to to; the slider
 * is found lazily, and with no UISlider present reads give 0 and writes do nothing.
 */
using UnityEngine;

// UISlider 의 value 를 from -> to 로 트윈
public class TweenSlider : UITweener
{
	public float from;
	public float to = 1f;

	UISlider mSlider;

	public float value
	{
		get
		{
			if (mSlider == null)
				mSlider = GetComponent<UISlider>();
			return mSlider != null ? mSlider.value : 0f;
		}
		set
		{
			if (mSlider == null)
				mSlider = GetComponent<UISlider>();
			if (mSlider != null)
				mSlider.value = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}
}
