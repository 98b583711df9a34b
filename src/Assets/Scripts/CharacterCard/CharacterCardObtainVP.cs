/*
 * Obtained-character card: SetCharacter fills it at level 1 and sets OverrideFXOn, which
 * ResizeParticleFX then uses to show the particle effect; before that the effect stays hidden.
 */
using UnityEngine;

public class CharacterCardObtainVP : CharacterCardVP
{
	public UISprite BottomBG;
		
	bool OverrideFXOn;

	public override void SetCharacter(int index, int grade)
	{
		base.SetCharacter(index, grade);
		SetCharLevel(1);
		OverrideFXOn = true;
	}

	public override void ResizeParticleFX(float resizeScale)
	{
		// firstRun limits the 0.275 size and speed scaling to the first call.
		if (firstRun)
		{
			ParticleSystem[] particleSystems = ParticleFX.transform.GetComponentsInChildren<ParticleSystem>(true);
			foreach(ParticleSystem ps in particleSystems)
			{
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
