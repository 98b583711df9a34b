// Conversion between the simulation's table coordinates (metres, x-y plane, z up) and the Unity scene
// (table in the x-z plane, y up): foo x -> unity x, foo y -> unity z, scaled so that the balls match.
using UnityEngine;

public static class BPCoordinateConverter
{
	public static float ballRadius = 0.5f;		// Unity radius of a ball, set by AGGameManager

	static double FooBallRadius()
	{
		LordeTec.GameManager gm = LordeTec.GameManager.Instant;
		BallType ball = gm != null ? gm.GetBall(0) : null;
		return ball != null ? ball.d * 0.5 : BallPoolDef.BALL_D * 0.5;
	}

	public static double FooPhysicToUnityScale()
	{
		return ballRadius / FooBallRadius();
	}

	public static Vector3 FooToUnityPosition(Vect p)
	{
		double s = FooPhysicToUnityScale();
		return new Vector3((float)(p.x * s), (float)(p.z * s), (float)(p.y * s));
	}

	public static Vector3 FooToUnityPosition(BallType ball)
	{
		return FooToUnityPosition(ball.r);
	}

	public static Vector3 FooToUnityVector(Vect v)
	{
		return FooToUnityPosition(v);
	}

	public static Vector3 FooToUnityCenterPosition()
	{
		return FooToUnityPosition(Vect.zero);
	}

	public static Vect UnityToFooPosition(Vector3 p)
	{
		double s = FooPhysicToUnityScale();
		return new Vect(p.x / s, p.z / s, 0);
	}

	public static Vect UnityToFooVector(Vector3 v)
	{
		return UnityToFooPosition(v);
	}

	public static bool isUnityToFooAreaIn(Vector3 p, VRect area)
	{
		Vect f = UnityToFooPosition(p);
		return f.x >= area.left && f.x <= area.right && f.y >= area.bottom && f.y <= area.top;
	}

	// the Unity point as table coordinates, pulled inside the area
	public static Vect UnityToFooAreaInPosition(Vector3 p, VRect area)
	{
		Vect f = UnityToFooPosition(p);
		if (f.x < area.left) f.x = area.left;
		if (f.x > area.right) f.x = area.right;
		if (f.y < area.bottom) f.y = area.bottom;
		if (f.y > area.top) f.y = area.top;
		return f;
	}

	public static float GetUnityBallRadius()
	{
		return ballRadius;
	}

	public static Vector3 GetUnityBallPosition(int ballIndex)
	{
		return LordeTec.AGGameManager.Instant.GetUnityBallPosition(ballIndex);
	}

	// the ball's natural frame (b[0..2], right-handed, z up) as a Unity rotation (left-handed, y up)
	public static Quaternion FooToUnityRotate(BallType ball)
	{
		// columns of the rotation matrix with foo y and z swapped in both the axes and the components
		double m00 = ball.b[0].x, m01 = ball.b[2].x, m02 = ball.b[1].x;
		double m10 = ball.b[0].z, m11 = ball.b[2].z, m12 = ball.b[1].z;
		double m20 = ball.b[0].y, m21 = ball.b[2].y, m22 = ball.b[1].y;
		double trace = m00 + m11 + m22;
		double x, y, z, w;
		if (trace > 0)
		{
			double s = System.Math.Sqrt(trace + 1.0) * 2;
			w = 0.25 * s;
			x = (m21 - m12) / s;
			y = (m02 - m20) / s;
			z = (m10 - m01) / s;
		}
		else if (m00 > m11 && m00 > m22)
		{
			double s = System.Math.Sqrt(1.0 + m00 - m11 - m22) * 2;
			w = (m21 - m12) / s;
			x = 0.25 * s;
			y = (m01 + m10) / s;
			z = (m02 + m20) / s;
		}
		else if (m11 > m22)
		{
			double s = System.Math.Sqrt(1.0 + m11 - m00 - m22) * 2;
			w = (m02 - m20) / s;
			x = (m01 + m10) / s;
			y = 0.25 * s;
			z = (m12 + m21) / s;
		}
		else
		{
			double s = System.Math.Sqrt(1.0 + m22 - m00 - m11) * 2;
			w = (m10 - m01) / s;
			x = (m02 + m20) / s;
			y = (m12 + m21) / s;
			z = 0.25 * s;
		}
		return new Quaternion((float)x, (float)y, (float)z, (float)w);
	}
}
