// The aim guide: the cue ball's path simulated on a copy of the table with the current cue input,
// as circles (InGameCircleLine) whose number comes from the cue's aim stat, and the first-contact lines.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LordeTec
{
	public partial class GameManager
	{
		const int SIMUL_MAX_POINTS = 40;
		const int SIMUL_MAX_STEPS = 10000;
		const int CIRCLE_LIMIT = 20;
		const float CIRCLE_WIDTH = 0.03f;

		List<SimulBallData> simulData = new List<SimulBallData>();
		int simulActiveCount;
		int simulExtraCount;
		XCirP xcirp = new XCirP();

		bool simulSaved;
		double simulPower, simulSpeed;
		int simulStatAim, simulCharAim, simulExtraStep;
		bool simulNoLimit;

		public XCirP XCIRP
		{
			get
			{
				xcirp.plActCount = simulActiveCount;
				xcirp.plActCountExt = simulExtraCount;
				return xcirp;
			}
		}

		public List<SimulBallData> GetSimulDataList() { return simulData; }
		public int GetSimulActiveCount() { return simulActiveCount; }
		public int GetSimulExtraActiveCount() { return simulExtraCount; }

		public void ResetSimulation()
		{
			simulData.Clear();
			simulActiveCount = 0;
			simulExtraCount = 0;
			simulSaved = false;
		}

		// power: part of the full stroke speed the guide shows; the aim stats give the number of circles,
		// extraStep > 0 adds as many again past them (the extra aim item)
		public void SimulationBalls(double power, double speed, int statAim, int charAim, bool noLimit, int extraStep)
		{
			simulSaved = true;
			simulPower = power;
			simulSpeed = speed;
			simulStatAim = statAim;
			simulCharAim = charAim;
			simulNoLimit = noLimit;
			simulExtraStep = extraStep;
			int aimCount = PAM.Instant.GetAbilityCushion3Aim(statAim, charAim);
			RunSimulation(power * speed, aimCount, noLimit, extraStep);
		}

		// again with the last call's values, after the cut or masse input changed
		public void SimulationBallsFromSaveData()
		{
			if (simulSaved)
				SimulationBalls(simulPower, simulSpeed, simulStatAim, simulCharAim, simulNoLimit, simulExtraStep);
		}

		void RunSimulation(double speed, int aimCount, bool noLimit, int extraStep)
		{
			simulData.Clear();
			simulActiveCount = 0;
			simulExtraCount = 0;
			if (balls == null) return;

			BallsType sim = new BallsType();
			sim.nr = balls.nr;
			sim.gametype = balls.gametype;
			sim.ball = new BallType[balls.nr];
			for (int i = 0; i < balls.nr; i++)
			{
				sim.ball[i] = new BallType();
				sim.ball[i].Copy(balls.ball[i]);
			}
			BallType cue = sim.ball[cueBallIndex];
			Strike(cue, speed);

			int limit = noLimit ? SIMUL_MAX_POINTS : aimCount + (extraStep > 0 ? aimCount : 0);
			double spacing = cue.d * 2;
			double run = 0;
			Vect last = cue.r;
			for (int i = 0; i < SIMUL_MAX_STEPS && simulData.Count < limit; i++)
			{
				int walls = cue.wallcnt;
				if (!BallPhysic.Step(sim, borders, BallPhysic.STEP, false) || !cue.in_game)
					break;
				run += Vect.Distance(last, cue.r);
				last = cue.r;
				if (run >= spacing || cue.wallcnt != walls)
				{
					run = 0;
					SimulBallData data = new SimulBallData();
					data.r = cue.r;
					data.wall_colli = cue.wallcnt != walls;
					simulData.Add(data);
				}
			}
			simulActiveCount = simulData.Count;
			if (extraStep > 0 && !noLimit)
				simulExtraCount = Math.Max(0, simulActiveCount - aimCount);
		}

		// directions of the cue ball and the hit ball after the cue ball, arriving at contactPos, hits ball hitBallId
		public void SimulSecondBallVelocity(Vect contactPos, int hitBallId, ref Vect whiteBallVec, ref Vect targetBallVec, double power, double speed)
		{
			BallType hit = GetBall(hitBallId);
			if (hit == null) return;
			Vect dir = Vect.vec_unit(contactPos - balls.ball[cueBallIndex].r);
			if (dir == Vect.zero)
			{
				double th = cueAngle * Math.PI / 180.0;
				dir = new Vect(Math.Sin(th), Math.Cos(th), 0);
			}
			Vect v = dir * (power * speed);
			Vect n = Vect.vec_unit(new Vect(hit.r.x - contactPos.x, hit.r.y - contactPos.y, 0));
			double vn = Vect.vec_mul(v, n) * 0.97;
			targetBallVec = n * vn;
			whiteBallVec = v - n * vn;
		}

		// the guide circles as quads in UI space: the cue ball's own part, or the extra part
		public void FillCircleX(ref Mesh m, bool extraAim)
		{
			int from = extraAim ? simulActiveCount - simulExtraCount : 0;
			int count = Math.Min(CIRCLE_LIMIT, extraAim ? simulExtraCount : simulActiveCount - simulExtraCount);
			Vector3[] vertices = new Vector3[count * 4];
			Vector2[] uv = new Vector2[count * 4];
			int[] triangles = new int[count * 6];
			for (int i = 0; i < count; i++)
			{
				Vector3 p = BPUIHelper.FooToUIPosition(simulData[from + i].r);
				vertices[i * 4 + 0] = new Vector3(p.x - CIRCLE_WIDTH, p.y - CIRCLE_WIDTH, 0.01f);
				vertices[i * 4 + 1] = new Vector3(p.x + CIRCLE_WIDTH, p.y - CIRCLE_WIDTH, 0.01f);
				vertices[i * 4 + 2] = new Vector3(p.x + CIRCLE_WIDTH, p.y + CIRCLE_WIDTH, 0.01f);
				vertices[i * 4 + 3] = new Vector3(p.x - CIRCLE_WIDTH, p.y + CIRCLE_WIDTH, 0.01f);
				uv[i * 4 + 0] = new Vector2(0, 0);
				uv[i * 4 + 1] = new Vector2(1, 0);
				uv[i * 4 + 2] = new Vector2(1, 1);
				uv[i * 4 + 3] = new Vector2(0, 1);
				int[] quad = { 0, 2, 1, 0, 3, 2 };
				for (int k = 0; k < 6; k++)
					triangles[i * 6 + k] = i * 4 + quad[k];
			}
			m.vertices = vertices;
			m.uv = uv;
			m.triangles = triangles;
		}
	}
}
