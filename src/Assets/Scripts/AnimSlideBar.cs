/*
 * Moves a UISlider from currValue toward targetValue and shows currValue as a fraction of
 * maxValue. AnimForword and AnimBackword each take one step per call. cAnimForword and
 * cAnimBackword repeat a smaller step once per fixed update until the target is met, then end.
 * SetTarget sets the goal, and instantChange writes the current value to the slider without
 * stepping.
 */
using UnityEngine;
using System.Collections;

public class AnimSlideBar : MonoBehaviour
{
	public UISlider SlideBar;

	public int currValue;		//현재 슬라이더 값
	public int targetValue;		//슬라이더 증가 목표 값
	public int maxValue;		//최대값
	/// <summary>
	/// Holds the last fraction computed by ScrollBarValue, which rewrites it on every call.
	/// </summary>
	public float fValue;		//슬라이더 퍼센테지.
	private int loopCount;	//루프 카운드
	
	public bool SetTarget( int _targetvaleu)
	{
		targetValue = _targetvaleu;
		return currValue == targetValue;   // so that you can know whether value reached destination
	}

	public void instantChange()
	{
		SlideBar.value = ScrollBarValue();
	}
	public void testForword()
	{
		StartCoroutine("AnimForword");
	}

	public void testBackword()
	{
		StartCoroutine("AnimBackword");
	}

	public void AnimForword()
	{
		int tempcurrValue = currValue;
		int temptargetValue = targetValue;
		float tempfValue = (float)(((float)tempcurrValue) / (float)temptargetValue);

		if (tempcurrValue < temptargetValue)
		{
			// The step grows with both the remaining gap and the progress so far, and is never
			// below 1. For example, with curr 50 and target 100 the fraction is 0.5, so the step
			// is 1 + (int)(50*0.5*0.1) = 3 and curr becomes 53; at curr 0 the step is just 1.
			tempcurrValue += 1 + (int)((temptargetValue - tempcurrValue) * tempfValue * 0.1f);
		}
		else if (tempcurrValue >= temptargetValue)
		{
			tempcurrValue = temptargetValue;
		}
		
		currValue = tempcurrValue;
		SlideBar.value = ScrollBarValue();

		// Keeps currValue from ending past the target after a step overshoots it.
		if (currValue >= targetValue)
		{
			currValue = targetValue;
		}
	}

	public void AnimBackword()
	{
		int tempcurrValue = currValue;
		int temptargetValue = targetValue;
		// When falling, the fraction is target/curr, so the step scales with (1 - fraction) and is
		// larger while the bar is far above the target.
		float tempfValue = (float)(((float)temptargetValue) / (float)tempcurrValue);
		Debug.Log(tempfValue);
		if (tempcurrValue > temptargetValue)
		{
			// Only the field is raised to 1; this step still uses the local copy 0. For example,
			// curr 5 steps to 4, and later calls compare against 1, so the bar settles at 1 and
			// not 0.
			if (temptargetValue == 0) targetValue = 1;
			tempcurrValue -= 1 + (int)((tempcurrValue - temptargetValue) * (1-tempfValue) * 0.1);
		}
		else if (tempcurrValue <= temptargetValue)
		{
			tempcurrValue = temptargetValue;
		}

		currValue = tempcurrValue;
		SlideBar.value = ScrollBarValue();
		Debug.Log(SlideBar.value);

		if (currValue <= targetValue)
		{
			currValue = targetValue;
		}

	}

	public IEnumerator cAnimForword()
	{
		while (true)
		{
			int tempcurrValue = currValue;
			int temptargetValue = targetValue;
			float tempfValue = (float)(((float)tempcurrValue) / (float)temptargetValue);
			
			Debug.Log(tempfValue);
			if (tempcurrValue < temptargetValue)
			{
				// The factor 0.01 makes steps much smaller than in AnimForword; with curr 50 and
				// target 100 the step is 1 + (int)(0.25) = 1.
				tempcurrValue += 1 + (int)((temptargetValue - tempcurrValue) * tempfValue * 0.01f);
			}
			else if (tempcurrValue >= temptargetValue)
			{
				tempcurrValue = temptargetValue;
			}
			
			currValue = tempcurrValue;
			SlideBar.value = ScrollBarValue();
			Debug.Log(SlideBar.value);

			if (currValue >= targetValue)
			{
				currValue = targetValue;
				// Yields one more frame after the value is clamped, then ends the coroutine.
				yield return 0;
				yield break;
			}
			else
			{
				// One step runs per physics tick, so the speed follows the fixed timestep and not
				// the frame rate.
				yield return new WaitForFixedUpdate();
			}
		}
	}

	public IEnumerator cAnimBackword()
	{
		while (true)
		{
			int tempcurrValue = currValue;
			int temptargetValue = targetValue;
			float tempfValue = (float)(((float)temptargetValue) / (float)tempcurrValue);
			Debug.Log(tempfValue);
			if (tempcurrValue > temptargetValue)
			{
				if (temptargetValue == 0) targetValue = 1;
				tempcurrValue -= 1 + (int)((tempcurrValue - temptargetValue) * (1-tempfValue) * 0.01);
			}
			else if (tempcurrValue <= temptargetValue)
			{
				tempcurrValue = temptargetValue;
			}

			currValue = tempcurrValue;
			SlideBar.value = ScrollBarValue();
			Debug.Log(SlideBar.value);

			if (currValue <= targetValue)
			{
				currValue = targetValue;
				yield return 0;
				yield break;
			}
			else
			{
				yield return new WaitForFixedUpdate();
			}
		}
	}


	public float ScrollBarValue()
	{
		// Returns 0 for a zero value without dividing, whatever maxValue is; otherwise, for
		// example, 30 / 120 gives 0.25.
		if (currValue == 0)
		{
			fValue = 0;
		}
		else
		{
			fValue = (float)currValue / maxValue;
		}

		return fValue;
	}
}
