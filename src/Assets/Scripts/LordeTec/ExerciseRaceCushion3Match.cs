/*
 * Runs a local practice race on a Cushion3Match with four generated players. The turn always goes
 * to the first player, because TurnEnd and TurnEndTimeOut only set needNextTurn. UpdateFrame then
 * calls NextTurn for playerSerialID[0] again and restarts a 31-second timer.
 */
namespace LordeTec
{
	public class ExerciseRaceCushion3Match
	{
		public enum ExciseMatchState
		{
			Match,
			WinLose,
			GameOut
		}

		// 유니크 아이디
		private long uniqueSerialId = 100000000L;

		private long currPlaySeraiID;

		/// <summary>
		/// Sized for 8 entries, but OnEnter fills only the first 4.
		/// </summary>
		private long[] playerSerialID = new long[8];

		private int[] playerScore = new int[8];

		private int turnSeqCount;

		private int totShotCount;

		private float turnTime = 31f;

		private ElapsedTimer turnTimer = new ElapsedTimer();

		private bool needNextTurn;

		private ExerciseRaceCushion3Match.ExciseMatchState state;

		private Cushion3Match match;

		public ExerciseRaceCushion3Match ()
		{
		}

		public void OnEnter (Cushion3Match match)
		{
			this.match = match;
			ProfileAccount account = MonoSingleton<NetData>.Instant.AccountProfile.account;
			// On a fresh instance, players get serials 100000000 to 100000003, grade 101, the
			// white ball and their loop index as arrayIndex.
			for (int i = 0, num = 4; i < num; i++) {
				Player player = new Player ();
				player.serialID = this.uniqueSerialId ++;
				player.nickName = "Player" + (i + 1);
				player.grade = 101;
				player.cushionBall = Ball3CushionType.BallWhite;
				player.arrayIndex = i;
				this.match.AddRacePlayer (player);
				
				this.playerScore [i] = 0;
				this.playerSerialID [i] = player.serialID;
			}
			this.currPlaySeraiID = this.playerSerialID [0];
		}

		public void UpdateFrame (float fElapsed)
		{

			MatchState match_state = this.match.GetMatchState ();
			if(match_state == MatchState.BallRandomRollWait || match_state == MatchState.BallRandomRoll)
				return;
			
			// This check runs outside the state test, unlike in the two-player match.
			if (this.turnSeqCount == 0) {
				this.match.ChangeMatchState (MatchState.Start);
				this.needNextTurn = true;
			}

			if (this.state == ExerciseRaceCushion3Match.ExciseMatchState.Match) {
				if (this.needNextTurn) {
					float remainTime = this.match.RemainMatchTime ();
					this.match.NextTurn (this.currPlaySeraiID, this.turnTime - 1f, remainTime, 0, 0);
					this.needNextTurn = false;
					this.turnSeqCount ++;
					this.turnTimer.StartTimer (this.turnTime);
				}
				
				if (this.turnTimer.isActive ()) {
					this.turnTimer.UpdateFrame (fElapsed);
					if (this.turnTimer.isFinish ()) {
						this.TurnEndTimeOut ();
						this.turnTimer.Active (false);
					}
				}
				
			} else if (this.state == ExerciseRaceCushion3Match.ExciseMatchState.WinLose) {
				NotifyDisplayUI.Instant.WinLose (true);
				this.state = ExerciseRaceCushion3Match.ExciseMatchState.GameOut;
			}
		}

		public void TurnEnd (Rule3CushionType resultType)
		{
			this.needNextTurn = true;
		}

		public void CueShot ()
		{
			this.totShotCount ++;
			this.turnTimer.Active (false);
		}

		/// <summary>
		/// Every point goes to player 0's running total, which is then written to the match.
		/// </summary>
		public void AddScore (int ruleScore)
		{
			this.playerScore [0] += ruleScore;
			this.match.SetScore (this.playerSerialID [0], this.playerScore [0]);
		}

		public void TurnEndTimeOut ()
		{
			this.needNextTurn = true;
		}
	}
}
