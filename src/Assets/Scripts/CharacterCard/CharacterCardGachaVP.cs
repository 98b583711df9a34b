/*
 * Gacha-reward card: SetCharacter fills the card at level 1, then plays the reveal at once, or for
 * grade 4 and up hands PlayAnimation to ReferenceManager.ReceivedGachaCharacter as a callback. The
 * reveal's scale tween ends in OnFinish, which raises AnimationComplete; ResizeParticleFX shows
 * particles only after SetCharacter has set OverrideFXOn.
 */
using UnityEngine;

public class CharacterCardGachaVP : CharacterCardVP
{
	public delegate void _AnimationComplete();
	public event _AnimationComplete AnimationComplete; 

	[Header("Animation")]
	public TweenScale ScaleAnimation;
	public GameObject LineFX;
	public Animation LineFXAnimation;
	public UISprite BottomBG;

	bool OverrideFXOn;

	public override void SetCharacter(int index, int grade)
	{
		base.SetCharacter(index, grade);
		SetCharLevel(1);
		if (grade >= 4)
			ReferenceManager.ReceivedGachaCharacter(CharData, PlayAnimation);
		else
			PlayAnimation();
		OverrideFXOn = true;
	}

	void PlayAnimation()
	{
		MonoSingleton<JukeBox>.Instant.Play(UIDefine.SFX_RewardItem);
		gameObject.SetActive(true);
		LineFX.SetActive(true);
		LineFXAnimation.Stop();
		LineFXAnimation.Play();
		TweenUtils.Set(ScaleAnimation, new Vector3(0.6f, 0.6f, 0.6f), Vector3.one, 0.12f, UITweener.Method.EaseIn);
		ScaleAnimation.SetOnFinished(OnFinish);
	}

	void OnFinish()
	{
		if (AnimationComplete != null)
			AnimationComplete();
	}

	public override void ResizeParticleFX(float resizeScale)
	{
		if(firstRun)
		{
			ParticleSystem[] particleSystems = ParticleFX.transform.GetComponentsInChildren<ParticleSystem>(true);
			foreach(ParticleSystem ps in particleSystems)
			{
				// Scaling runs once per card through firstRun, so repeated calls don't compound;
				// e.g. startSize 2 with resizeScale 1 becomes 0.55 times the screen-ratio
				// multiplier.
				ps.startSize = ps.startSize * resizeScale * 0.275f * UIDefine.FXScreenRatioMultiplier;
				if(ps.startSpeed != 0)
				{
					ps.startSpeed = ps.startSpeed * resizeScale * 0.275f * UIDefine.FXScreenRatioMultiplier;
				}
			}
			
			firstRun = false;
		}

		ParticleFX.gameObject.SetActive(OverrideFXOn);
		SetParticleDepth1(BottomBG, ParticleCardBG);
		SetParticleDepth2(CardFrame, ParticleFrameBG);
	}
}
