/*
 * Plays a computer opponent's shot as a timed state machine. NextTurn enters the first state, and
 * UpdateFrame, called each frame, advances stateTimer and calls ChangeAIState, which runs the
 * entry work for a state before recording it. A turn waits, picks a target ball, swings the cue
 * toward it, and shifts the aim to a cut point beside the target. It then swings again, sets side
 * spin, ramps up power and fires. The cue angle, target balls, spin side, power and a step counter
 * are fields shared between states, and the shot goes to the GameManager and CueController
 * singletons and, outside exercise matches, to the network session.
 */
using UnityEngine;

namespace LordeTec
{
	public class PlayerAI
	{
		/// <summary>
		/// States run in listed order, except that a far-target pass returns from
		/// AI_CueThicknessRotate to AI_CueAngle. UpdateFrame has no case for AI_NoActive, AI_Shot
		/// or AI_Finish, so the AI sits idle in them.
		/// </summary>
		enum PlayerAIState
		{
			AI_NoActive,
			AI_CueAngleWait,
			AI_CueAngle,
			AI_CueAngleRotate,
			AI_CueThickness,
			AI_CueThicknessRotate,
			AI_CueSpin,
			AI_ShotMoveDelay,
			AI_ShotMove,
			AI_ShotWait,
			AI_Shot,
			AI_Finish
		};
		
		/// <summary>
		/// Reference direction for the angle math: angles are measured at the first ball from the
		/// +y axis.
		/// </summary>
		Vect	refvec = new Vect(0, 1, 0);
		Vector2	tempV1 = new Vector2();
		Vector2 tempV2 = new Vector2();
		
		BallType targetBall;
		BallType otherTargetBall;
		
		/// <summary>
		/// True when aiming at the nearer of the two candidate balls; a far pick is only swung
		/// toward and then abandoned for a near one.
		/// </summary>
		bool	isNearTargetBall = true;
		double  currCueAngle;
		double	targetCueAngle;
		double  otherTargetCueAngle;
		double	cuePower = 1.0;
		double	currCuePower;
		
		bool    rightSpin = true;
		int		stateParam1;
		float	stateTime;

		/// <summary>
		/// Initial value only; NextTurn replaces it with AI_CueAngleWait.
		/// </summary>
		PlayerAIState aiState = PlayerAIState.AI_CueAngle;
		ElapsedTimer stateTimer = new ElapsedTimer();
		
		public PlayerAI()
		{
		}
		
		/// <summary>
		/// Gives the angle at b1 between the +y reference and the line to b2, that is, the cue
		/// angle pointing b1 at b2.
		/// </summary>
		double CalcCueAngle(BallType b1, BallType b2)
		{
			// 큐볼에서 보는 방향
			double angle = Vect.ComputeAngleBAC(b1.r, b1.r + refvec, b2.r); 
			return angle;
		}

		/// <summary>
		/// Returns null in 8-ball mode, which leaves targetCueAngle at its previous value.
		/// </summary>
		BallType FindTargetBall(bool nearTarget)
		{
			if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
				return null;
				
			int	ballCount = GameManager.Instant.GetBallCount();
			BallsType balls = GameManager.Instant.GetBallsType();	// 모든 공
            int cueIndex = GameManager.Instant.GetCueBallIndex();
  			BallType cueBall = GameManager.Instant.GetCueBall();
  			
  			BallType t1=null;
  			BallType t2=null;
  			if (GlobalGameData.Instant.gameMode == GameMode.Mode4Ball)
  			{
	            // In 4-ball, indices 0 and 1 are skipped. t1 takes index 2 and t2 ends as the last
	            // index, so with 4 balls the candidates are 2 and 3.
	            for (int i = 2; i < ballCount; i++)	// 1,2번이 항상 큐볼일것이다
	            {
	            	if (t1 == null) 
	            		t1 = balls.ball[i];
	            	else
	            		t2 = balls.ball[i];
	            }
            }
            else if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
            {
	            // In 3-cushion, every ball except the cue ball is a candidate; with 3 balls these
	            // are the two others.
	            for (int i = 0; i < ballCount; i++)					
	            {
	                if (i == cueIndex)
	                    continue;
	                
	                if (t1 == null) 
	            		t1 = balls.ball[i];
	            	else
	            		t2 = balls.ball[i];
	            }            
            }

            // Returns null when there are fewer than two candidates, or in any mode not handled
            // above.
            if (t1 == null || t2 == null)
            	return null;

            float d1 = (float)Vect.Distance(cueBall.r, t1.r);
            float d2 = (float)Vect.Distance(cueBall.r, t2.r);
            
            // Example: distances 0.5 and 1.2 make t1 the near pick and t2 the far one. On equal
            // distances, both choices return t2.
            if (nearTarget)
	        	return d1 < d2 ? t1 : t2;
	        else
	        	return d1 > d2 ? t1 : t2;
		}
		
		/// <summary>
		/// Returns the first ball whose index differs from ballTarget.nr and, in 3-cushion, from
		/// the cue index. In 4-ball with balls 2 and 3, a target of 2 returns 3. Other modes return
		/// null.
		/// </summary>
		BallType FindOtherTargetBall(BallType ballTarget)
		{
			if (ballTarget == null)
			{
				return null;
			}
		    
		    int	ballCount = GameManager.Instant.GetBallCount();
			BallsType balls = GameManager.Instant.GetBallsType();	// 모든 공
            int cueIndex = GameManager.Instant.GetCueBallIndex();
  			BallType cueBall = GameManager.Instant.GetCueBall();
  			
            if (GlobalGameData.Instant.gameMode == GameMode.Mode4Ball)
            {
				// 1,2번이 항상 큐볼일것이다
	            for (int i = 2; i < ballCount; i++)					
	            {
	                if (i == ballTarget.nr)
	                    continue;
	                return balls.ball[i];
	            }		    	
            }
            else if (GlobalGameData.Instant.gameMode == GameMode.Mode3Cushion)
            {
	            for (int i = 0; i < ballCount; i++)					
	            {
	                if (i == cueIndex)
	                    continue;
	                if (i == ballTarget.nr)
	                    continue;
	                return balls.ball[i];	
	            }            
            }
            
            return null;
		}
		
		void ChangeAIState(PlayerAIState state)
		{
			switch(state)
			{
			// Resets to a near target and waits 1 to 3 seconds before aiming.
			case PlayerAIState.AI_CueAngleWait:
				isNearTargetBall = true;
				stateTimer.StartTimer( Random.Range(1.0f, 3.0f) );
				break;
			case PlayerAIState.AI_CueAngle:		
			{
				// Starts the swing from the current cue angle with its sign flipped.
				currCueAngle = -GameManager.Instant.GetCurrentCueAngle();
	  			BallType cueBall = GameManager.Instant.GetCueBall();
	  			
	  			// After a far-target pass, the next pick is forced near. Otherwise an int from 1
	  			// to 999 is drawn (the max is excluded) and 499 of those are even, so a near pick
	  			// comes slightly under half the time.
	  			if (!isNearTargetBall){
	  				isNearTargetBall = true;
	  			}
	  			else {
	  				// 절반 확률로 타겟공의 변경을 시도한다
					if (Random.Range(1,1000) % 2 == 0){
						isNearTargetBall = true;
					}
					else{
						isNearTargetBall = false;
					}
				}
				
				targetBall = FindTargetBall(isNearTargetBall);
				if (cueBall != null && targetBall!=null)
					targetCueAngle = CalcCueAngle(cueBall, targetBall);
				
				break;
			}
			case PlayerAIState.AI_CueAngleRotate:
				// The swing takes 5 to 14 steps (the int max is excluded), with the first after
				// 0.3 to 1.0 seconds.
				stateParam1 = Random.Range(5, 15);
				stateTimer.StartTimer( Random.Range(0.3f, 1.0f) );
				break;
			case PlayerAIState.AI_CueThickness:
			{
	  			BallType cueBall = GameManager.Instant.GetCueBall();
	  			// A non-null otherTargetBall implies targetBall was non-null, because
	  			// FindOtherTargetBall returns null for a null target.
	  			otherTargetBall = FindOtherTargetBall(targetBall);			// 1순위 타겟볼
				if (cueBall!=null && otherTargetBall != null)
				{
					
					double otherAngle = CalcCueAngle(targetBall, otherTargetBall);	// 1순위 볼에서 다른공 사이의 각도
					// 각도차
					double diffAngle = otherAngle - targetCueAngle;  
		            if (diffAngle > 180.0)			diffAngle = 360.0f - diffAngle;
		            if (diffAngle < -180.0f)	diffAngle = -360.0f - diffAngle;
		            
		            // 큐볼에서 다음 볼을 보는 각도
		            otherTargetCueAngle = CalcCueAngle(cueBall, otherTargetBall);
		            
		            // 타겟볼의 힛팅포인트 구하기
		            Vect cutDir1 = targetBall.r - cueBall.r;
		            cutDir1.Normalize();
		            
		            // Crossing the unit aim direction with the z axis gives a sideways axis in the
		            // table plane, perpendicular to the aim line.
		            Vect cutDir2 = Vect.Cross(cutDir1, new Vect(0, 0, 1));
		            
		            Vect cutDirVec = Vect.vec_null;
		            // The aim point moves sideways from the target's centre by 0.5 to 1.0 times
		            // BallPoolDef.BALL_CUSHION3_D(). The side depends on whether the second ball
		            // lies at a smaller or larger cue angle than the target.
		            float offset = Random.Range((float)(BallPoolDef.BALL_CUSHION3_D() * 0.5), (float)(BallPoolDef.BALL_CUSHION3_D() * 1.0));
		            if (otherTargetCueAngle - targetCueAngle < 0.0)
		            	cutDirVec = targetBall.r + (cutDir2 * offset);
		            else
		            	cutDirVec = targetBall.r - (cutDir2 * offset);
		            
		            // Re-aims at the shifted point, so the cue ball strikes the target off-centre
		            // instead of full.
		            targetCueAngle = Vect.ComputeAngleBAC(cueBall.r, cueBall.r + refvec, cutDirVec);

					// 전진 회전
		            Vect otherDir = otherTargetBall.r - targetBall.r;
		            otherDir.Normalize();
		           	
		           	// The sign of the sideways axis projected on the target-to-second-ball
		           	// direction sets the spin side that AI_CueSpin applies.
		           	float cutv = (float) Vect.Dot(cutDir2, otherDir);
		           	if (cutv < 0)
		           		rightSpin = false;
		           	else
		           		rightSpin = true;
				}
				break;
			}
			case PlayerAIState.AI_CueThicknessRotate:
				// The second swing takes 5 to 9 steps, with the first after 0.5 to 1.0 seconds.
				stateParam1 = Random.Range(5, 10);
				stateTimer.StartTimer( Random.Range(0.5f, 1.0f) );
				break;
			case PlayerAIState.AI_CueSpin:
				stateTimer.StartTimer( Random.Range(2.0f, 4.0f) );
				break;
			case PlayerAIState.AI_ShotMoveDelay:
				stateTimer.StartTimer( Random.Range(1.0f, 2.0f) );
				break;
			case PlayerAIState.AI_ShotMove:
				// Shot power is drawn from 0.4 to 0.8, and the visible ramp starts at zero.
				cuePower = Random.Range(0.4f, 0.8f);
				currCuePower = 0.0;
				stateTimer.StartTimer( Random.Range(0.1f, 0.2f) );
				break;
			case PlayerAIState.AI_ShotWait:
				stateTimer.StartTimer( Random.Range(0.5f, 1.0f) );
				break;
			case PlayerAIState.AI_Shot:
				MatchHelper.ChangeMatchState(MatchState.Shot);
				CueController.Instant.CuePower(cuePower);
				GameManager.Instant.SetCuePower(cuePower);

    			float minSpeed  = PAM.Instant.GetC3_QBMinSpeed();
    			float maxSpeed  = PAM.Instant.GetC3_QBMaxSpeed();
			    // Speed sits 30% of the way from the min to the max, so 2 and 12 give 5. The same
			    // value is used for the local shot and the network message.
			    float finalSpeed = minSpeed + (maxSpeed - minSpeed) * 0.3f;
			    
			    Vect cvelocity = GameManager.Instant.GetCurrentWhiteBallFCV();
			    // Copies the white-ball vector into a new Vect for the network message.
			    Vect cvel = new Vect(cvelocity.x, cvelocity.y, cvelocity.z);
			    
			    CueController.Instant.CueShot();
    			GameManager.Instant.SetCuePower(cuePower);
				
				// NETWORK SEND-----------------------------------
				Vect cueBallPos = GameManager.Instant.GetCueBallPos();
				double cueAngle = GameManager.Instant.GetCurrentCueAngle();
				double cueSpinX = GameManager.Instant.GetCurrentCueSpinX();
				double cueSpinY = GameManager.Instant.GetCurrentCueSpinY();
				double currentCuePower = GameManager.Instant.GetCurrentCuePower();
				double cutShotValue = GameManager.Instant.GetCurrentCutShotValue();		// 컷샷
				double masseAngle   = GameManager.Instant.GetCurrentCueMasseAngle();
				
				// 큐공 Shot
				if (GlobalGameData.Instant.gameMode == GameMode.Mode8Ball)
				{
					GameManager.Instant.QueueShot8Ball(MatchHelper.isBreakCueBall(), finalSpeed);
				}
				else
				{
					GameManager.Instant.QueueShot3Cushion(finalSpeed);
					
				}
				
				// Exercise matches skip the network send and only switch the power UI to its Out
				// state.
				if (!MatchHelper.isExerciseMatch())
				{
					MonoSingleton<NetworkSession>.Instant.On_rq_pvp_shot_b(
											cueBallPos.x, cueBallPos.y, cueSpinX, cueSpinY,
                                            cueAngle,
                                            cuePower,
                                            finalSpeed,
                                            cvel,
                                            cutShotValue,
                                            masseAngle);				
				}
				else
				{
					CuePowerUI.Instant.ChangeCuePowerState(CuePowerUI.CuePowerState.Out);
				}
				
				// This nested call finishes before this outer call assigns aiState. UpdateFrame
				// has no case for either state, so the AI idles until NextTurn.
				ChangeAIState(PlayerAIState.AI_Finish);
				break;
			}
			
			stateTime = 0;
			aiState = state;
		}
		
		public void UpdateFrame(float fElapsed)
		{
			stateTime += fElapsed;
			
			switch(aiState)
			{
			case PlayerAIState.AI_CueAngleWait:
				stateTimer.UpdateFrame(fElapsed);
				if (stateTimer.isFinish())
					ChangeAIState(PlayerAIState.AI_CueAngle);
				break;
			// Entry work has already run in ChangeAIState, so the next frame starts the swing.
			case PlayerAIState.AI_CueAngle:
				// 회전 이벤트 보낼 필요가 없다
				ChangeAIState(PlayerAIState.AI_CueAngleRotate);
				break;
			case PlayerAIState.AI_CueAngleRotate:
				// 회전 신호 보낸다
				stateTimer.UpdateFrame(fElapsed);
				if (stateTimer.isFinish())
				{
					stateParam1--;
					if (stateParam1 > 0)
					{
						// Within 5 degrees, the cue jumps to within 2 of the target and the
						// counter drops 3 more to end sooner. Farther away, it moves half the gap:
						// from 0 toward 40 it goes 20, 30, 35, then snaps.
						if (Mathf.Abs((float)(targetCueAngle - currCueAngle)) < 5.0f )
						{
							currCueAngle = targetCueAngle + Random.Range(-2.0f, 2.0f);
							stateParam1 -= 3;
							if (stateParam1 < 0) stateParam1 = 0;
							stateTimer.StartTimer( Random.Range(0.2f, 0.6f) );
						}
						else
						{
							currCueAngle = currCueAngle + (targetCueAngle - currCueAngle) * 0.5;
							stateTimer.StartTimer( Random.Range(0.1f, 0.5f) );
						}
						CueController.Instant.AICueAngle(currCueAngle);
					}
					else
					{
						// When the counter runs out, the cue is set exactly to targetCueAngle.
						CueController.Instant.AICueAngle(targetCueAngle);	// 마지막 값으로 고정시킨다
						ChangeAIState(PlayerAIState.AI_CueThickness);
					}
				}
				break;
			case PlayerAIState.AI_CueThickness:
				// 회전이벤트 보낼 필요가없다
				ChangeAIState(PlayerAIState.AI_CueThicknessRotate);
				break;
			case PlayerAIState.AI_CueThicknessRotate:
				// 회전 신호 보낸다
				stateTimer.UpdateFrame(fElapsed);
				if (stateTimer.isFinish())
				{
					stateParam1--;
					if (stateParam1 > 0)
					{
						// The final two steps (counter 2 and 1) jitter within 0.5 of the target,
						// while earlier steps close 30% of the gap.
						if (stateParam1 < 3)	// 이시점에선 대충 방향을 잡자
						{
							currCueAngle = targetCueAngle + Random.Range(-0.5f, 0.5f);
							stateTimer.StartTimer( Random.Range(0.2f, 0.8f) );
						}
						else
						{
							currCueAngle = currCueAngle + (targetCueAngle - currCueAngle) * 0.3f;
							stateTimer.StartTimer( Random.Range(0.3f, 0.8f) );
						}
						CueController.Instant.AICueAngle(currCueAngle);
					}
					else
					{
						// A far-target pass ends here and goes back to AI_CueAngle, which then
						// forces a near target, so only near-target passes reach the shot.
						if (isNearTargetBall == false)
						{	// 타겟으로 정한 공까지 가는 힛팅포인트가 없을 경우
							ChangeAIState(PlayerAIState.AI_CueAngle);
						}
						else
						{
							CueController.Instant.AICueAngle(targetCueAngle);	// 마지막 값으로 고정시킨다		
							ChangeAIState(PlayerAIState.AI_CueSpin);
						}
					}
				}
				break;
				
			case PlayerAIState.AI_CueSpin:
				// 3초 정도 정지 상태
				stateTimer.UpdateFrame(fElapsed);
				if (stateTimer.isFinish())
				{
					// spin값
					float minSpinX = PAM.Instant.GetC3_MinSpinX();
					float maxSpinX = PAM.Instant.GetC3_MaxSpinX();
					// Spin strength sits 30% of the way from the min to the max on x only, and y
					// spin is 0. Left spin negates both the strength and the UI touch point.
					float valSpinX = minSpinX + (maxSpinX - minSpinX)*0.3f;
					float valSpinY = 0.0f;
					float touchX = 1.0f;
					float touchY = 0.0f;
					
					if (!rightSpin)
					{
						valSpinX = -valSpinX;
						touchX = -touchX;
					}
					
					GameManager.Instant.SetSpinStrength(valSpinX, valSpinY);
					GameManager.Instant.SetSpinUIValue(touchX, touchY);
					BallSpinButtonUI.Instant.SetSpin(valSpinX, valSpinY);
					
					ChangeAIState(PlayerAIState.AI_ShotMoveDelay);
				}
				
				break;
				
			case PlayerAIState.AI_ShotMoveDelay:
				// 1~2초 정도 정지 상태
				stateTimer.UpdateFrame(fElapsed);
				if (stateTimer.isFinish())
				{
					ChangeAIState(PlayerAIState.AI_ShotMove);
				}
				break;
			case PlayerAIState.AI_ShotMove:
				stateTimer.UpdateFrame(fElapsed);
				if (stateTimer.isFinish())
				{
					// Each tick adds 0.1 to 0.3 and restarts the timer. For a target of 0.6 the
					// ramp might go 0.2, 0.45, then 0.65 clamped to 0.6, which moves on to
					// AI_ShotWait.
					currCuePower += Random.Range(0.1f, 0.3f);
					if (currCuePower >= cuePower)
					{
						currCuePower = cuePower;
						ChangeAIState(PlayerAIState.AI_ShotWait);
					} 
					else
					{
						stateTimer.Reset();
					}
					CueController.Instant.NetSyncCuePower(currCuePower);
				}
				break;
			case PlayerAIState.AI_ShotWait:
				stateTimer.UpdateFrame(fElapsed);
				if (stateTimer.isFinish())
				{
					ChangeAIState(PlayerAIState.AI_Shot);
				}
				break;
			}
		}
		
		/// <summary>
		/// Starts an AI turn from the wait state; call it once per turn, before UpdateFrame drives
		/// the steps.
		/// </summary>
		public void NextTurn()
		{
			ChangeAIState(PlayerAIState.AI_CueAngleWait);
		}
	}
}
