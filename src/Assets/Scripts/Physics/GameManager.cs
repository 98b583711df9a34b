// The ball simulation the matches drive: table and balls, the cue input (angle, power, spin, masse,
// cut), the shot, stepping in UpdateFrame and the ball views. AGGameManager creates it (new GameManager())
// and every other script reaches it as GameManager.Instant.
using System;
using UnityEngine;

namespace LordeTec
{
	public partial class GameManager
	{
		const double CUT_MAX_ANGLE = 3.0;	// degrees the cut shot turns the cue ball off the cue line
		const double MISCUE_LIMIT = 0.8;	// furthest tip offset from the ball centre, in radii

		private static GameManager _Instant = null;
		public static GameManager Instant { get { return _Instant; } }

		BallsType balls;
		BordersType borders;
		int randomSeed;
		bool ballRandomRoll;
		int cueBallIndex;
		double cueAngle;
		double cueMasseAngle = -83.0;
		double cuePower;
		double spinX, spinY;
		double spinUIX, spinUIY;
		double cutShotValue = 0.5;
		Vect whiteBallFCV;
		bool updatePause;
		bool forgroundPause;
		bool shotRunning;

		public bool IsReplaying { get; set; }

		internal int RandomSeed { get { return randomSeed; } }
		internal bool BallRandomRoll { get { return ballRandomRoll; } }

		public GameManager()
		{
			_Instant = this;
		}

		public void OnEnter(PhysicGameType type, int seed, bool isBallRandomRoll)
		{
			_Instant = this;
			randomSeed = seed;
			ballRandomRoll = isBallRandomRoll;
			borders = BallPhysic.CreateBorders(type);
			balls = BallPhysic.CreateBalls(type, seed);
			cueBallIndex = 0;
			cueAngle = 0;
			cuePower = 0;
			SetSpinStrength(0, 0);
			SetSpinUIValue(0, 0);
			cutShotValue = 0.5;
			cueMasseAngle = -83.0;
			whiteBallFCV = Vect.zero;
			updatePause = false;
			forgroundPause = false;
			shotRunning = false;
			IsReplaying = false;
			BallPhysic.BeginShot(-1, balls.nr);
			ResetSimulation();
			UpdateBallVisual();
		}

		public void OnExit()
		{
			if (_Instant == this)
				_Instant = null;
		}

		#region balls and table
		public BallsType GetBallsType() { return balls; }
		public BordersType GetBordesType() { return borders; }
		public int GetBallCount() { return balls.nr; }

		public BallType GetBall(int index)
		{
			if (balls == null || index < 0 || index >= balls.nr)
				return null;
			return balls.ball[index];
		}

		public BallType GetBall(Ball3CushionType ball)
		{
			return GetBall((int)ball);
		}

		public int GetCueBallIndex() { return cueBallIndex; }
		public void SetCueBallIndex(int index) { cueBallIndex = index; }
		public BallType GetCueBall() { return GetBall(cueBallIndex); }
		public Vect GetCueBallPos() { return balls.ball[cueBallIndex].r; }

		public void SetCueBallPos(double x, double y)
		{
			balls.ball[cueBallIndex].r = new Vect(x, y, 0);
		}

		public bool isBallInHole(int index)
		{
			return !balls.ball[index].in_game;
		}

		public Vect GetInitCueBallCenter()
		{
			return BallPhysic.HeadSpot();
		}

		// a holed cue ball back on the table
		public void InitCueBallCenter()
		{
			BallPhysic.ResetBall(balls.ball[0], GetInitCueBallCenter());
		}

		public void InitCueBallBreakCenter()
		{
			BallPhysic.ResetBall(balls.ball[0], BallPhysic.HeadSpot());
		}

		// where a ball in hand may go: the whole bed, or behind the head string for the break
		public VRect GetFreeBallArea(double radius)
		{
			return new VRect(-BallPhysic.tableX + radius, BallPhysic.tableX - radius, BallPhysic.tableY - radius, -BallPhysic.tableY + radius);
		}

		public VRect GetBreakBallArea(double radius)
		{
			return new VRect(-BallPhysic.tableX + radius, BallPhysic.tableX - radius, BallPhysic.HeadSpot().y, -BallPhysic.tableY + radius);
		}

		// after a shot: every ball on the bed and none overlapping
		public void ValidAreaCheck()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				bool moved = false;
				for (int i = 0; i < balls.nr; i++)
				{
					BallType a = balls.ball[i];
					if (!a.in_game) continue;
					double R = a.d * 0.5;
					a.r.x = Math.Max(-BallPhysic.tableX + R, Math.Min(BallPhysic.tableX - R, a.r.x));
					a.r.y = Math.Max(-BallPhysic.tableY + R, Math.Min(BallPhysic.tableY - R, a.r.y));
					for (int j = i + 1; j < balls.nr; j++)
					{
						BallType b = balls.ball[j];
						if (!b.in_game) continue;
						Vect d = b.r - a.r;
						double dist = Vect.vec_abs(d);
						if (dist >= a.d) continue;
						Vect n = dist > 0 ? d / dist : Vect.vec_ex;
						a.r = a.r - n * ((a.d - dist) * 0.5);
						b.r = b.r + n * ((a.d - dist) * 0.5);
						moved = true;
					}
				}
				if (!moved) break;
			}
			UpdateBallVisual();
		}

		public void Begin3CushionRandomRoll(int seed) { RandomRoll(seed); }
		public void BeginBall4RandomRoll(int seed) { RandomRoll(seed); }

		// the opening lag: the balls leave their spots rolling in directions drawn from the match seed
		void RandomRoll(int seed)
		{
			System.Random rnd = new System.Random(seed);
			BallPhysic.PlaceCaromBalls(balls);
			BallPhysic.BeginShot(-1, balls.nr);
			for (int i = 0; i < balls.nr; i++)
			{
				BallType b = balls.ball[i];
				double a = rnd.NextDouble() * 2 * Math.PI;
				double speed = 0.4 + rnd.NextDouble() * 0.6;
				b.v = new Vect(Math.Cos(a) * speed, Math.Sin(a) * speed, 0);
				b.w = new Vect(-b.v.y / (b.d * 0.5), b.v.x / (b.d * 0.5), 0);
			}
			shotRunning = true;
		}

		public void ShowAllBalls(bool show)
		{
			for (int i = 0; i < balls.nr; i++)
				balls.ball[i].in_game = show;
			UpdateBallVisual();
		}

		public void UpdateBallVisual()
		{
			AGGameManager view = AGGameManager.Instant;
			if (view == null || balls == null) return;
			for (int i = 0; i < balls.nr && i < view.ballControllers.Count; i++)
			{
				view.SetBallPostion(i, balls.ball[i]);
				view.SetBallRotate(i, balls.ball[i]);
			}
		}
		#endregion

		#region cue
		public void CueAngle(double angle) { cueAngle = angle; }
		public void CueMasseAngle(double angle) { cueMasseAngle = angle; }
		public void SetCuePower(double power) { cuePower = power; }
		public void SetSpinStrength(double x, double y) { spinX = x; spinY = y; }
		public void SetSpinValue(double x, double y) { SetSpinStrength(x, y); }
		public void SetSpinUIValue(double x, double y) { spinUIX = x; spinUIY = y; }
		public void SetCutShotValue(double value) { cutShotValue = value; }
		public void SetWhiteBallFCV(Vect fcv) { whiteBallFCV = fcv; }

		public double GetCurrentCueAngle() { return cueAngle; }
		public double GetCurrentCueMasseAngle() { return cueMasseAngle; }
		public double GetCurrentCuePower() { return cuePower; }
		public double GetCurrentCueSpinX() { return spinX; }
		public double GetCurrentCueSpinY() { return spinY; }
		public double GetCurrentCueSpinUIX() { return spinUIX; }
		public double GetCurrentCueSpinUIY() { return spinUIY; }
		public double GetCurrentCutShotValue() { return cutShotValue; }
		public Vect GetCurrentWhiteBallFCV() { return whiteBallFCV; }

		// speed: the cue ball speed [m/s] of a full stroke; the stroke is cuePower (0..1) of it
		public void QueueShot3Cushion(double speed)
		{
			Shot(speed);
		}

		public void QueueShot8Ball(bool breakCueBall, double speed)
		{
			Shot(speed);
		}

		void Shot(double speed)
		{
			BallPhysic.BeginShot(cueBallIndex, balls.nr);
			for (int i = 0; i < balls.nr; i++)
				balls.ball[i].wallcnt = 0;
			BallType cue = balls.ball[cueBallIndex];
			Strike(cue, speed * cuePower);
			BallPhysic.AddStartEvent(cueBallIndex, cue, spinX, spinY);
			shotRunning = true;
		}

		// The cue hits the ball along its line (angle clockwise from +y, tilted down by the masse elevation)
		// at the tip offset given by the spin (x right, y below centre, in radii); the table takes the downward part.
		void Strike(BallType ball, double speed)
		{
			double R = ball.d * 0.5;
			double th = (cueAngle + (cutShotValue - 0.5) * 2 * CUT_MAX_ANGLE) * Math.PI / 180.0;
			double el = (cueMasseAngle + 90.0) * Math.PI / 180.0;
			Vect side = new Vect(Math.Cos(th), -Math.Sin(th), 0);
			Vect dir = new Vect(Math.Sin(th) * Math.Cos(el), Math.Cos(th) * Math.Cos(el), -Math.Sin(el));
			Vect up = Vect.vec_cross(side, dir);
			double a = spinX, b = -spinY;
			double off = Math.Sqrt(a * a + b * b);
			if (off > MISCUE_LIMIT)
			{
				a *= MISCUE_LIMIT / off;
				b *= MISCUE_LIMIT / off;
			}
			Vect contact = (side * a + up * b - dir * Math.Sqrt(1 - a * a - b * b)) * R;
			Vect impulse = dir * (ball.m * speed);
			ball.v = new Vect(dir.x * speed, dir.y * speed, 0);
			ball.w = Vect.vec_cross(contact, impulse) / ball.I;
		}
		#endregion

		#region frame
		public void SetUpdatePause(bool pause) { updatePause = pause; }
		public void SetForgroundPause(bool pause) { forgroundPause = pause; }

		public bool isShotFinish()
		{
			return !BallPhysic.IsAnyMoving(balls);
		}

		public void UpdateFrame(float fElapsed)
		{
			if (balls == null) return;
			if (!updatePause && !forgroundPause)
			{
				int steps = Math.Max(1, (int)Math.Ceiling(fElapsed / BallPhysic.STEP));
				bool moving = false;
				for (int i = 0; i < steps; i++)
				{
					if (BallPhysic.Step(balls, borders, fElapsed / steps, true))
						moving = true;
				}
				if (moving)
				{
					BallPhysic.tick++;
				}
				else if (shotRunning)
				{
					shotRunning = false;
					IsReplaying = false;
				}
			}
			UpdateBallVisual();
		}
		#endregion
	}
}
