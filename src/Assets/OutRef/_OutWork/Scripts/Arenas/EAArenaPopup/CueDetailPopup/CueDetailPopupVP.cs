/*
 * Holds the detail popup's widgets and runs the timed cue effect preview. TempShowCueEffect shows
 * the effect and its info label for five seconds, with EffectActive set during that time, and
 * StopCoroutines cancels it.
 */
using UnityEngine;
using System.Collections;
using LordeTec;

public class CueDetailPopupVP : PopupVP {

	[Header("CueData")]
	public CueDetailPopupCueDataVP CueDataVP;

	[Header("Buttons")]
	public UIButtonX DetailButton;
	public UIButtonX EffectButton;
	public UIButtonX DetailInfoButton;

	[Header("Labels")]
	public GameObject CueEffectInfoLabel;

	[HideInInspector]public GameObject CueEffect;
	[HideInInspector]public bool EffectActive;

	private WaitForSeconds effectShowTime = new WaitForSeconds(5);

	public void StartCoroutiner() {
		StartCoroutine(TempShowCueEffect());
	}

	public void StopCoroutines() {
		StopAllCoroutines();
	}

	IEnumerator TempShowCueEffect() {
		if(CueEffect == null)
			yield break;

		EffectActive = true;
		CueEffect.SetActive(true);
		CueEffectInfoLabel.SetActive(true);

		yield return effectShowTime;

		EffectActive = false;
		CueEffectInfoLabel.SetActive(false);
		
		// Checked again because the field can change while the coroutine waits.
		if(CueEffect == null)
			yield break;

		CueEffect.SetActive(false);
	}
}
