// Ball physics of the carom and pool tables: the table, the balls' sliding and rolling on the cloth,
// ball-ball and ball-cushion collisions, pockets, and the shot events the match rules read.
// Units: metres, seconds, kilograms; the table lies in the x-y plane around (0,0), long side along y.
using System;
using System.Collections.Generic;
using LordeTec;

public static class BallPhysic
{
	public const double STEP = 0.001;			// integration step [s]
	const double GRAVITY = 9.81;
	const double MU_SLIDE = 0.2;				// ball-cloth sliding friction
	const double MU_ROLL = 0.015;				// rolling resistance
	const double MU_SPIN = 0.1;				// cloth friction against spin about the vertical axis
	const double BALL_RESTITUTION = 0.94;
	const double REST_SPEED = 0.005;			// below this a rolling ball stops [m/s]
	const double CORNER_GAP = 0.08;				// cushion-free length at each corner pocket [m]
	const double SIDE_GAP = 0.065;				// half mouth of a side pocket [m]

	public static double tableX;				// half width (x) of the playing area
	public static double tableY;				// half length (y) of the playing area

	public static int tick = 0;				// frames since the shot, Event3Cushion.proceed_tick_num
	static List<Event3Cushion> events = new List<Event3Cushion>();
	static Event3Cushion[] lastEvent = new Event3Cushion[0];
	static int cueBall = -1;
	static int firstCollisionBall = -1;
	static bool queBallFirstWall = false;

	#region table
	public static BordersType CreateBorders(PhysicGameType type)
	{
		BordersType borders = new BordersType();
		if (type == PhysicGameType.GAME_8BALL)
		{
			tableX = 0.635;
			tableY = 1.27;
			double x = tableX, y = tableY, c = CORNER_GAP, s = SIDE_GAP;
			borders.border = new BorderType[] {
				Wall(1, x, y - c, x, s, -1, 0), Wall(2, x, -s, x, -y + c, -1, 0),
				Wall(3, -x, -y + c, -x, -s, 1, 0), Wall(4, -x, s, -x, y - c, 1, 0),
				Wall(5, -x + c, y, x - c, y, 0, -1), Wall(6, x - c, -y, -x + c, -y, 0, 1) };
			// numbered as BallPoolMatch.ConvertFooHoleIdToGame expects: sides, far corners, near corners
			borders.hole = new HoleType[] {
				Hole(x + 0.03, 0, -1, 0, 0.055), Hole(-x - 0.03, 0, 1, 0, 0.055),
				Hole(x + 0.02, y + 0.02, -1, -1, 0.06), Hole(-x - 0.02, y + 0.02, 1, -1, 0.06),
				Hole(-x - 0.02, -y - 0.02, 1, 1, 0.06), Hole(x + 0.02, -y - 0.02, -1, 1, 0.06) };
		}
		else
		{
			tableX = 0.71;
			tableY = 1.42;
			double x = tableX, y = tableY;
			// wall ids: 1 right, 2 left, 3 far, 4 near (PatternDef.getCushionIdFromWallId)
			borders.border = new BorderType[] {
				Wall(1, x, y, x, -y, -1, 0), Wall(2, -x, -y, -x, y, 1, 0),
				Wall(3, -x, y, x, y, 0, -1), Wall(4, x, -y, -x, -y, 0, 1) };
			borders.hole = new HoleType[0];
		}
		borders.nr = borders.border.Length;
		borders.holenr = borders.hole.Length;
		return borders;
	}

	static BorderType Wall(int nr, double x1, double y1, double x2, double y2, double nx, double ny)
	{
		BorderType w = new BorderType();
		w.nr = nr;
		w.pnr = nr;
		w.r1 = new Vect(x1, y1, 0);
		w.r2 = new Vect(x2, y2, 0);
		w.r3 = w.r2;
		w.n = new Vect(nx, ny, 0);
		w.mu = 0.2;
		w.loss0 = 0.15;
		w.loss_max = 0.4;
		w.loss_wspeed = 0.04;
		return w;
	}

	static HoleType Hole(double x, double y, double dx, double dy, double r)
	{
		HoleType h = new HoleType();
		h.pos = new Vect(x, y, 0);
		h.open_dir = Vect.vec_unit(new Vect(dx, dy, 0));
		h.aim = h.pos + h.open_dir * r;
		h.r = r;
		return h;
	}

	public static BallsType CreateBalls(PhysicGameType type, int randomSeed)
	{
		BallsType balls = new BallsType();
		balls.gametype = type;
		balls.nr = type == PhysicGameType.GAME_8BALL ? 16 : (type == PhysicGameType.GAME_4BALL ? 4 : 3);
		double d = type == PhysicGameType.GAME_8BALL ? BallPoolDef.BALL_D : BallPoolDef.BALL_CUSHION3_D();
		double m = type == PhysicGameType.GAME_8BALL ? 0.17 : 0.21;
		balls.ball = new BallType[balls.nr];
		for (int i = 0; i < balls.nr; i++)
		{
			BallType b = new BallType();
			b.nr = i;
			b.d = d;
			b.m = m;
			b.I = 0.4 * m * d * d * 0.25;
			b.b[0] = Vect.vec_ex;
			b.b[1] = Vect.vec_ey;
			b.b[2] = Vect.vec_ez;
			b.in_game = true;
			balls.ball[i] = b;
		}
		if (type == PhysicGameType.GAME_8BALL)
			Rack8Balls(balls, randomSeed);
		else
			PlaceCaromBalls(balls);
		return balls;
	}

	// 0 white, 1 yellow, 2 (and 3) red; spots on the long axis
	public static void PlaceCaromBalls(BallsType balls)
	{
		double h = tableY * 0.5;
		Vect[] spots = balls.nr == 4
			? new Vect[] { new Vect(0, -h - 0.3, 0), new Vect(0, h + 0.3, 0), new Vect(0, h, 0), new Vect(0, -h, 0) }
			: new Vect[] { new Vect(0.1524, -h, 0), new Vect(0, -h, 0), new Vect(0, h, 0) };
		for (int i = 0; i < balls.nr; i++)
			ResetBall(balls.ball[i], spots[i]);
	}

	// triangle on the foot spot, apex toward the cue ball; the 8 in the middle, a solid and a stripe in the back corners
	static void Rack8Balls(BallsType balls, int randomSeed)
	{
		Random rnd = new Random(randomSeed);
		List<int> solids = new List<int> { 2, 3, 4, 5, 6, 7 };
		List<int> stripes = new List<int> { 9, 10, 11, 12, 13, 14, 15 };
		int[] slot = new int[15];
		slot[0] = 1;
		slot[4] = 8;
		int corner1 = solids[rnd.Next(solids.Count)];
		int corner2 = stripes[rnd.Next(stripes.Count)];
		solids.Remove(corner1);
		stripes.Remove(corner2);
		bool flip = rnd.Next(2) == 0;
		slot[10] = flip ? corner1 : corner2;
		slot[14] = flip ? corner2 : corner1;
		List<int> rest = new List<int>(solids);
		rest.AddRange(stripes);
		for (int i = 0; i < 15; i++)
		{
			if (slot[i] != 0) continue;
			int k = rnd.Next(rest.Count);
			slot[i] = rest[k];
			rest.RemoveAt(k);
		}
		double d = balls.ball[0].d * 1.0005;
		int n = 0;
		for (int row = 0; row < 5; row++)
		{
			for (int j = 0; j <= row; j++)
			{
				Vect pos = new Vect((j - row * 0.5) * d, tableY * 0.5 + row * d * 0.8660254, 0);
				ResetBall(balls.ball[slot[n++]], pos);
			}
		}
		ResetBall(balls.ball[0], HeadSpot());
	}

	public static Vect HeadSpot()
	{
		return new Vect(0, -tableY * 0.5, 0);
	}

	public static void ResetBall(BallType b, Vect pos)
	{
		b.r = pos;
		b.v = Vect.zero;
		b.w = Vect.zero;
		b.in_game = true;
		b.in_hole = 0;
		b.in_hole_store = 0;
		b.in_outlet = 0;
	}

	// puts a holed ball into the ball return beside the table, count-th place
	public static void force_position_holein_outlet(BallType ball, int count)
	{
		ball.in_game = false;
		ball.in_hole = 1;
		ball.in_outlet = 1;
		ball.v = Vect.zero;
		ball.w = Vect.zero;
		ball.r = new Vect(tableX + 0.12, tableY - (count + 0.5) * ball.d * 1.05, 0);
	}
	#endregion

	#region events
	public static List<Event3Cushion> get_3Cushion_events()
	{
		return events;
	}

	// the first ball the cue ball touched in this shot, -1 if none
	public static int first_collision_ball_id()
	{
		return firstCollisionBall;
	}

	// the cue ball reached a cushion before touching any ball
	public static bool is_queball_first_wall_collision()
	{
		return queBallFirstWall;
	}

	public static void BeginShot(int cueBallIndex, int ballCount)
	{
		events.Clear();
		lastEvent = new Event3Cushion[ballCount];
		cueBall = cueBallIndex;
		firstCollisionBall = -1;
		queBallFirstWall = false;
		tick = 0;
	}

	public static void AddStartEvent(int ballId, BallType ball, double spinX, double spinY)
	{
		Event3Cushion e = new Event3Cushion(events.Count);
		e.SetInitBall(ballId, ball.r, ball.w, spinX, spinY, ball.v, tick);
		Add(e, ballId, -1);
	}

	static void Add(Event3Cushion e, int source, int other)
	{
		if (source < lastEvent.Length)
		{
			e.SetLinkedEvent(lastEvent[source]);
			e.UpdateRotationAngle();
			lastEvent[source] = e;
		}
		if (other >= 0 && other < lastEvent.Length)
			lastEvent[other] = e;
		events.Add(e);
	}
	#endregion

	#region motion
	public static bool IsMoving(BallType b)
	{
		return b.in_game && (b.v.x != 0 || b.v.y != 0 || b.w.x != 0 || b.w.y != 0 || b.w.z != 0);
	}

	public static bool IsAnyMoving(BallsType balls)
	{
		for (int i = 0; i < balls.nr; i++)
			if (IsMoving(balls.ball[i])) return true;
		return false;
	}

	// advances the table by dt; record = write the shot events (false for the aim simulation)
	public static bool Step(BallsType balls, BordersType borders, double dt, bool record)
	{
		bool moving = false;
		for (int i = 0; i < balls.nr; i++)
		{
			BallType b = balls.ball[i];
			if (!IsMoving(b)) continue;
			Friction(b, dt);
			b.r.x += b.v.x * dt;
			b.r.y += b.v.y * dt;
			RotateFrame(b, dt);
			moving = true;
		}
		if (!moving) return false;

		for (int i = 0; i < balls.nr; i++)
		{
			BallType a = balls.ball[i];
			if (!a.in_game) continue;
			for (int j = i + 1; j < balls.nr; j++)
			{
				if (balls.ball[j].in_game)
					BallCollision(i, a, j, balls.ball[j], record);
			}
			for (int k = 0; k < borders.nr; k++)
				WallCollision(i, a, borders.border[k], record);
			if (borders.holenr > 0)
				PocketCheck(i, a, balls, borders, record);
		}
		return true;
	}

	// cloth friction: the contact point slides until the ball rolls, then rolling resistance
	static void Friction(BallType b, double dt)
	{
		double R = b.d * 0.5;
		double ux = b.v.x - R * b.w.y, uy = b.v.y + R * b.w.x;
		double u = Math.Sqrt(ux * ux + uy * uy);
		double a = MU_SLIDE * GRAVITY * dt;
		if (u > 3.5 * a)
		{
			double dvx = -ux / u * a, dvy = -uy / u * a;
			b.v.x += dvx;
			b.v.y += dvy;
			b.w.x += dvy / (0.4 * R);
			b.w.y -= dvx / (0.4 * R);
		}
		else
		{
			b.v.x -= ux / 3.5;
			b.v.y -= uy / 3.5;
			double sp = Math.Sqrt(b.v.x * b.v.x + b.v.y * b.v.y);
			double dr = MU_ROLL * GRAVITY * dt;
			if (sp <= dr || sp < REST_SPEED)
			{
				b.v.x = 0;
				b.v.y = 0;
			}
			else
			{
				b.v.x *= (sp - dr) / sp;
				b.v.y *= (sp - dr) / sp;
			}
			b.w.x = -b.v.y / R;
			b.w.y = b.v.x / R;
		}
		double dz = MU_SPIN * GRAVITY / R * dt;
		if (Math.Abs(b.w.z) <= dz || (b.v.x == 0 && b.v.y == 0))
			b.w.z = 0;
		else
			b.w.z -= Math.Sign(b.w.z) * dz;
	}

	// turns the ball's natural frame by w*dt
	static void RotateFrame(BallType b, double dt)
	{
		double ang = Math.Sqrt(b.w.x * b.w.x + b.w.y * b.w.y + b.w.z * b.w.z) * dt;
		if (ang == 0) return;
		Vect k = Vect.vec_unit(b.w);
		double c = Math.Cos(ang), s = Math.Sin(ang);
		for (int i = 0; i < 3; i++)
		{
			Vect v = b.b[i];
			b.b[i] = v * c + Vect.vec_cross(k, v) * s + k * (Vect.vec_mul(k, v) * (1 - c));
		}
	}

	static void BallCollision(int ia, BallType a, int ib, BallType b, bool record)
	{
		double dx = b.r.x - a.r.x, dy = b.r.y - a.r.y;
		double rr = (a.d + b.d) * 0.5;
		double dist2 = dx * dx + dy * dy;
		if (dist2 >= rr * rr || dist2 == 0) return;
		double dist = Math.Sqrt(dist2);
		double nx = dx / dist, ny = dy / dist;
		double push = (rr - dist) * 0.5;
		a.r.x -= nx * push;
		a.r.y -= ny * push;
		b.r.x += nx * push;
		b.r.y += ny * push;
		double vn = (a.v.x - b.v.x) * nx + (a.v.y - b.v.y) * ny;
		if (vn <= 0) return;
		bool aFaster = Vect.vec_abssq(a.v) >= Vect.vec_abssq(b.v);
		double j = (1 + BALL_RESTITUTION) * vn / (1 / a.m + 1 / b.m);
		a.v.x -= j / a.m * nx;
		a.v.y -= j / a.m * ny;
		b.v.x += j / b.m * nx;
		b.v.y += j / b.m * ny;
		if (!record) return;

		int src = aFaster ? ia : ib, col = aFaster ? ib : ia;
		BallType s = aFaster ? a : b, c = aFaster ? b : a;
		Event3Cushion e = new Event3Cushion(events.Count);
		e.SetBallCollision(src, col, s.r, c.r, s.w, s.v, c.v, tick);
		Add(e, src, col);
		if (firstCollisionBall < 0)
		{
			if (src == cueBall) firstCollisionBall = col;
			else if (col == cueBall) firstCollisionBall = src;
		}
	}

	// cushion (segment r1-r2, normal n toward the table) or the jaw at its end
	static void WallCollision(int id, BallType b, BorderType w, bool record)
	{
		double R = b.d * 0.5;
		double ex = w.r2.x - w.r1.x, ey = w.r2.y - w.r1.y;
		double t = ((b.r.x - w.r1.x) * ex + (b.r.y - w.r1.y) * ey) / (ex * ex + ey * ey);
		double nx, ny, pen;
		if (t > 0 && t < 1)
		{
			nx = w.n.x;
			ny = w.n.y;
			double dn = (b.r.x - w.r1.x) * nx + (b.r.y - w.r1.y) * ny;
			if (dn >= R || dn <= -R) return;
			pen = R - dn;
		}
		else
		{
			Vect p = t <= 0 ? w.r1 : w.r2;
			double dx = b.r.x - p.x, dy = b.r.y - p.y;
			double dist = Math.Sqrt(dx * dx + dy * dy);
			if (dist >= R || dist == 0) return;
			nx = dx / dist;
			ny = dy / dist;
			pen = R - dist;
		}
		b.r.x += nx * pen;
		b.r.y += ny * pen;
		double vn = b.v.x * nx + b.v.y * ny;
		if (vn >= 0) return;

		double loss = Math.Min(w.loss_max, w.loss0 + w.loss_wspeed * -vn);
		double jn = -(2 - loss) * vn;
		// slip of the contact point (at -R n) along the cushion, from the ball's running side spin
		double rcx = -R * nx, rcy = -R * ny;
		double tx = -ny, ty = nx;
		double ut = (b.v.x - b.w.z * rcy) * tx + (b.v.y + b.w.z * rcx) * ty;
		double jt = -Math.Sign(ut) * Math.Min(w.mu * jn, Math.Abs(ut) / 3.5);
		b.v.x += jn * nx + jt * tx;
		b.v.y += jn * ny + jt * ty;
		b.w.z += (rcx * jt * ty - rcy * jt * tx) / (0.4 * R * R);
		b.wallcnt++;
		b.final_wall_id = w.nr;
		if (!record) return;

		Event3Cushion e = new Event3Cushion(events.Count);
		e.SetWallCollision(id, w.nr, b.r, b.w, b.v, tick);
		Add(e, id, -1);
		if (id == cueBall && firstCollisionBall < 0)
			queBallFirstWall = true;
	}

	// a ball whose centre passes the cushion line (only possible in a pocket mouth) drops into the nearest hole
	static void PocketCheck(int id, BallType b, BallsType balls, BordersType borders, bool record)
	{
		if (Math.Abs(b.r.x) <= tableX && Math.Abs(b.r.y) <= tableY) return;
		int hole = 0;
		for (int k = 1; k < borders.holenr; k++)
		{
			if (Vect.Distance(b.r, borders.hole[k].pos) < Vect.Distance(b.r, borders.hole[hole].pos))
				hole = k;
		}
		if (!record)
		{
			b.in_game = false;
			b.v = Vect.zero;
			b.w = Vect.zero;
			return;
		}
		int count = 0;
		for (int i = 0; i < balls.nr; i++)
			if (!balls.ball[i].in_game && balls.ball[i].in_outlet != 0) count++;
		force_position_holein_outlet(b, count);
		b.in_hole_store = hole + 1;
	}
	#endregion
}
