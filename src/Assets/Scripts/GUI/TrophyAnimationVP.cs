/*
 * Shows the room trophy and plays a left or right animation clip for a win or a loss. It then runs
 * a one-second timer in Update while PlayParticleAnimation is true. AnimationFinish hands over to
 * the 1v1 matching controller to start the final tournament animation.
 */
using UnityEngine;

public class TrophyAnimationVP : MonoBehaviour 
{
	public Animation Animation;
	
	public UITexture TournamentTrophy;
	
	public Transform TrophyTransform;
	
	#region Public Member
	
	[HideInInspector]
	public bool PlayParticleAnimation;
	
	#endregion
	
	#region Private Member
	
	private float particleCurrentLerpTime;
	/// <summary>
	/// Length of the timer in seconds.
	/// </summary>
	private const float MaxParticleLerpTime = 1f;
	private float particlePerc;
	
	#endregion
	
	#region Public Methods
	
	public void PlayerWon()
	{
		Show();
		
		TournamentTrophy.mainTexture = RoomUtils.RoomTrophyTexture();
		Animation.Play ("Trophy_Left");
		
		PlayParticleAnimation = true;
	}
	
	public void PlayerLost()
	{
		Show();
		
		TournamentTrophy.mainTexture = RoomUtils.RoomTrophyTexture();
		Animation.Play ("Trophy_Right");
		
		PlayParticleAnimation = true;
	}
	
	#endregion
	
	#region Private Methods
	
	private void AnimationFinish()
	{
		UIControllerManager.Instant.Matching1v1Controller.StartFinishedTournamentFinalAnimation();
	}
	
	private void Update()
	{
		if(PlayParticleAnimation)
		{
			// Adds frame time each update; once past one second, the time resets to zero and the
			// flag clears. The zero check then sets particlePerc to 1 rather than 0 on that last
			// frame. For example, 0.25 seconds gives 0.25.
			particleCurrentLerpTime += Time.deltaTime;
			if(particleCurrentLerpTime > MaxParticleLerpTime)
			{
				particleCurrentLerpTime = 0.0f;
				PlayParticleAnimation = false;
			}
			
			if(particleCurrentLerpTime == 0.0f)
				particlePerc = 1;
			else
				particlePerc = particleCurrentLerpTime / MaxParticleLerpTime;
			
			int startingHeight = (int)MathfX.Lerp(230, 40, particlePerc);
		}
	}
	
	public void Show()
	{
		// Show and Hide change only the texture's alpha; the GameObject stays active.
		TournamentTrophy.alpha = 1.0f;
	}
	
	public void Hide()
	{
		TournamentTrophy.alpha = 0.0f;
	}
	
	#endregion
}
