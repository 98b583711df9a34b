/*
 * A double-precision 3D vector struct with two parallel styles of helpers: lowercase vec_* static
 * functions, and Normalize/Cross/Distance/Dot, whose by-value overloads forward to ref/out
 * versions. The geometry helpers build on one another: vec_proj feeds vec_ncomp, which feeds
 * vec_ndist and vec_surf_proj, and vec_rotate wraps rot_ax. The ball-ray tests combine
 * ComputeAngleBAC, Distance and ComputeDistance. The shared static fields zero, one_x, one_y and
 * one_z back the vec_null and vec_e* properties and Normalize. Operators act on by-value copies,
 * so they never change the caller's operands.
 */
using UnityEngine;
using System;

[Serializable]
public struct Vect {

	public double x;
	public double y;
	
	public double z;

	public Vect(double x, double y, double z = 0) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vect vec_ex {
		get { return one_x; }
	}

	public static Vect vec_ey {
		get { return one_y; }
	}

	public static Vect vec_ez {
		get { return one_z; }
	}

	public static Vect vec_null {
		get { return zero; }
	}

	/// <summary>
	/// Index 0, 1 and 2 map to x, y and z; any other index reads as 0 and is ignored on write.
	/// </summary>
	public double this[int index]
	{
		get
		{
			if (index == 0)
				return x;
			if (index == 1)
				return y;
			if (index == 2)
				return z;
			return 0;
		}
		set
		{
			if (index == 0)
				this.x = value;
			else if (index == 1)
				this.y = value;
			else if (index == 2)
				this.z = value;
		}
	}


	public static Vect vec_cross(Vect v1, Vect v2) {
		Vect v;
		v.x = v1.y*v2.z - v2.y*v1.z;
		v.y = v1.z*v2.x - v2.z*v1.x;
		v.z = v1.x*v2.y - v2.x*v1.y;
		return v;
	}

	public static double vec_mul(Vect v1, Vect v2) {
		return v1.x*v2.x + v1.y*v2.y + v1.z*v2.z;
	}

	public static Vect vec_diff(Vect v1, Vect v2) {
		Vect v;
		v.x = v1.x - v2.x;
		v.y = v1.y - v2.y;
		v.z = v1.z - v2.z;
		return v;
	}

	public static Vect vec_add(Vect v1, Vect v2) {
		Vect v;
		v.x = v1.x + v2.x;
		v.y = v1.y + v2.y;
		v.z = v1.z + v2.z;
		return v;
	}

	public static Vect vec_scale(Vect v1, double scale) {
		Vect v;
		v.x = v1.x * scale;
		v.y = v1.y * scale;
		v.z = v1.z * scale;
		return v;
	}

	/// <summary>
	/// The direction of ang is the rotation axis and its length is the angle in radians, so
	/// (0,0,PI/2) turns (1,0,0) to about (0,1,0); rot_ax needs an array, so v1 is wrapped in a
	/// one-element array.
	/// </summary>
	public static Vect vec_rotate(Vect v1, Vect ang) {
		Vect[] v = new Vect[] { v1 };
		rot_ax (vec_unit (ang), ref v, 1, vec_abs (ang));
		return v [0];
	}

	public static double vec_abs(Vect v) {
		return Math.Sqrt(v.x*v.x + v.y*v.y + v.z*v.z);
	}

	public static double vec_abssq(Vect v) {
		return v.x*v.x + v.y*v.y + v.z*v.z;
	}

	public static Vect vec_unit(Vect v) {
		Vect re;
		double l = vec_abs(v);
		// Vectors shorter than 1e-51 return the zero vector instead of being divided by their
		// length.
		if(Math.Abs(l) > 0.000000000000000000000000000000000000000000000000001) {
			re.x = v.x / l;
			re.y = v.y / l;
			re.z = v.z / l;
		} else {
			re.x = 0;
			re.y = 0;
			re.z = 0;
		}
		return re;
	}

	public static bool vec_equal(Vect v1, Vect v2) {
		return v1.x == v2.x && v1.y == v2.y && v1.z == v2.z;
	}
	

	public static bool vec_nearly_equal(Vect v1, Vect v2, double tolerance) {
		return Math.Abs(v1.x-v2.x) < tolerance && Math.Abs(v1.y-v2.y) < tolerance && Math.Abs(v1.z-v2.z) < tolerance;
	}

	public static Vect vec_xyz(double x, double y, double z) {
		Vect re;
		re.x = x;
		re.y = y;
		re.z = z;
		return re;
	}

	/// <summary>
	/// Rotates the first nr entries of v in place by phi radians, counterclockwise about ax when
	/// viewed from its tip; a zero phi or a zero axis leaves them unchanged.
	/// </summary>
	public static void rot_ax(Vect ax, ref Vect[] v, int nr, double phi) {
		Vect e, f, unity, sx, sy;
		Vect nx;

		nx = Vect.vec_null;
				
		if(phi != 0.0 && vec_abs(ax)>0.0) {
			unity = vec_unit(ax);
			
			// Picks the unit axis along the smallest component of the axis so the helper is far
			// from parallel to it; on ties the later test wins.
			if ((Math.Abs(unity.x) <= Math.Abs(unity.y)) && (Math.Abs(unity.x) <= Math.Abs(unity.z)))
				nx = new Vect(1.0, 0.0, 0.0);
			if ((Math.Abs(unity.y) <= Math.Abs(unity.z)) && (Math.Abs(unity.y) <= Math.Abs(unity.x)))
				nx = new Vect(0.0, 1.0, 0.0);
			if ((Math.Abs(unity.z) <= Math.Abs(unity.x)) && (Math.Abs(unity.z) <= Math.Abs(unity.y)))
				nx = new Vect(0.0, 0.0, 1.0);

			// Subtracting the axial part of nx and normalizing gives sx perpendicular to the axis;
			// sy = axis × sx completes a right-handed frame.
			sx = vec_unit( vec_diff( nx, vec_scale( unity, vec_mul( nx, unity ) ) ) );
			sy = vec_cross( unity, sx );

			double sphi = Math.Sin(phi);
			double cphi = Math.Cos(phi);

			// Each vector is expressed in the (sx, sy, axis) frame, its first two coordinates are
			// rotated by phi, and it is mapped back, so its axial part stays the same.
			for( int i = 0; i < nr; i++ ){
				e.x = vec_mul(v[i], sx);
				e.y = vec_mul(v[i], sy);
				e.z = vec_mul(v[i], unity);

				f.x = e.x*cphi - e.y*sphi;
				f.y = e.y*cphi + e.x*sphi;
				f.z = e.z;

				v[i].x = f.x*sx.x + f.y*sy.x + f.z*unity.x;
				v[i].y = f.x*sx.y + f.y*sy.y + f.z*unity.y;
				v[i].z = f.x*sx.z + f.y*sy.z + f.z*unity.z;
			}
		}
	}

	/// <summary>
	/// Returns radians; if either vector has zero length vec_unit yields zero, the dot is 0 and the
	/// result is PI/2.
	/// </summary>
	public static double vec_angle(Vect v1, Vect v2) {
		return Math.Acos( vec_mul(vec_unit(v1), vec_unit(v2)) );
	}

	public static Vect vec_proj(Vect v1, Vect v2) {
		double v2sq = v2.x*v2.x + v2.y*v2.y + v2.z*v2.z;
		// A zero v2 returns v1 unchanged, so vec_ncomp then gives the zero vector.
		if (v2sq > 0) {
			return vec_scale(v2, vec_mul(v1,v2)/v2sq);
		}
		return v1;
	}

	public static Vect vec_ncomp(Vect v1, Vect v2) {
		return vec_diff(v1, vec_proj(v1, v2));
	}

	/// <summary>
	/// Distance from v to the infinite line through v1 and v2: v=(0,1,0), v1=(0,0,0), v2=(2,0,0)
	/// leaves normal part (0,1,0), so 1.
	/// </summary>
	public static double vec_ndist(Vect v, Vect v1, Vect v2) {
		Vect delta = vec_ncomp(vec_diff(v, v1), vec_diff(v2, v1));
		return vec_abs(delta);
	}

	/// <summary>
	/// Finds where the line from center to point crosses the plane with normal n through npos: df
	/// and dfp are their signed offsets along n, and df/(df-dfp) is the fraction of the way along.
	/// With n=(0,0,1), npos=0, center=(0,0,2), point=(2,0,-2), the fraction is 0.5 and the result
	/// is (1,0,0).
	/// </summary>
	public Vect vec_surf_proj(Vect center, Vect point, Vect n, Vect npos) {
		 //n is normal to surface, and npos is corresponding point
		npos = vec_proj(npos, n);
		double df = vec_mul(center, n)-vec_mul(npos, n);
		double dfp = vec_mul(point, n)-vec_mul(npos, n);
		center = vec_ncomp(center, n);
		point = vec_ncomp(point, n);
		return vec_add(npos, vec_add(center, vec_scale(vec_diff(point, center), df/(df-dfp))));
	}
	
	public static Vect tri_center(Vect v1, Vect v2, Vect v3) {
		return new Vect((v1.x + v2.x + v3.x)/3, (v1.y + v2.y + v3.y)/3, (v1.z + v2.z + v3.z)/3);
	}

	/// <summary>
	/// Signed shoelace area using only x and y: (0,0),(1,0),(0,1) gives 0.5, and the reverse order
	/// gives -0.5.
	/// </summary>
	public static double tri_area_xy(Vect v1, Vect v2, Vect v3) {
		return ((v1.x-v2.x) * (v1.y+v2.y) + (v2.x-v3.x)*(v2.y+v3.y) + (v3.x-v1.x)*(v3.y+v1.y)) / 2;
	}

	/// <summary>
	/// Mean height times signed xy area, which is the signed volume between a flat triangle and the
	/// z=0 plane.
	/// </summary>
	public static double tri_vol_xy(Vect v1, Vect v2, Vect v3) {
		return tri_center(v1, v2, v3).z * tri_area_xy(v1, v2, v3);
	}

	/// <summary>
	/// Only S, the parameter along AB, is range-checked, so CD counts as an infinite line.
	/// </summary>
	public static bool lineIntersect2DimInside(Vect A, Vect B, Vect C, Vect D) {
		double S = 0, T = 0;
		if (lineIntersect2Dim(A, B, C, D, ref S, ref T)) {
			return S >= 0 && S <= 1;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Solves A + S·(B−A) = C + T·(D−C) in x and y. With A=(0,0), B=(2,0), C=(1,−1), D=(1,1), z=4
	/// and both raw values are 2, so S=T=0.5 at (1,0). A segment of zero xy length returns false.
	/// </summary>
	public static bool lineIntersect2Dim(Vect A, Vect B, Vect C, Vect D, ref double S, ref double T) {
		if ((A.x == B.x && A.y == B.y) || (C.x == D.x && C.y == D.y)) {
			return false;
		}
		
		double dx1, dy1, dx2, dy2, dx3, dy3, z;
		
		dx1 = B.x - A.x;
		dy1 = B.y - A.y;
		
		dx2 = D.x - C.x;
		dy2 = D.y - C.y;
		
		dx3 = A.x - C.x;
		dy3 = A.y - C.y;
		
		z = dy2 * dx1 - dx2 * dy1;
		S = dx2 * dy3 - dy2 * dx3;
		T = dx1 * dy3 - dy1 * dx3;
		
		// On parallel lines it returns true only if a raw cross product is zero, and leaves S and
		// T undivided.
		if (z == 0) {
			if (S == 0 || T == 0) {
				return true;
			}
			return false;
		}
		
		S = S / z;
		T = T / z;
		
		return true;
	}

	public void Set(double x, double y, double z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	//assigns a new value, equal to base/|base|
	public void Normalize() {
		Normalize(ref this, out this);
	}

	public static Vect Normalize(Vect vector) {
		Normalize(ref vector, out vector);
		return vector;
	}

	/// <summary>
	/// Reads each component of value before writing the same component of result, so the callers
	/// that pass one variable as both still work.
	/// </summary>
	public static void Normalize(ref Vect value, out Vect result) {
		double val;
		Distance(ref value, ref zero, out val);
		val = 1.0 / val;
		
		result.x = value.x * val;
		result.y = value.y * val;
		result.z = value.z * val;
	}

	public static Vect Cross(Vect vector1, Vect vector2) {
		Cross(ref vector1, ref vector2, out vector1);
		return vector1;
	}
	
	/// <summary>
	/// All three components are computed before result is assigned, so Cross(v1, v2) can reuse
	/// vector1 as the output.
	/// </summary>
	public static void Cross(ref Vect vector1, ref Vect vector2, out Vect result)
	{
		result = new Vect(vector1.y * vector2.z - vector2.y * vector1.z,
		                        -(vector1.x * vector2.z - vector2.x * vector1.z),
		                        vector1.x * vector2.y - vector2.x * vector1.y);
	}
	
	public static double Distance(Vect vector1, Vect vector2) {
		double result;
		DistanceSquared(ref vector1, ref vector2, out result);
		return Math.Sqrt(result);
	}
	
	public static void Distance(ref Vect value1, ref Vect value2, out double result)
	{
		DistanceSquared(ref value1, ref value2, out result);
		result = Math.Sqrt(result);
	}

	public static double DistanceSquared(Vect value1, Vect value2) {
		double result;
		DistanceSquared(ref value1, ref value2, out result);
		return result;
	}

	public static void DistanceSquared(ref Vect value1, ref Vect value2, out double result)
	{
		result = (value1.x - value2.x) * (value1.x - value2.x) +
			(value1.y - value2.y) * (value1.y - value2.y) +
				(value1.z - value2.z) * (value1.z - value2.z);
	}

	public static double Dot(Vect vector1, Vect vector2) {
		return vector1.x * vector2.x + vector1.y * vector2.y + vector1.z * vector2.z;
	}
	
	public static void Dot(ref Vect vector1, ref Vect vector2, out double result)
	{
		result = vector1.x * vector2.x + vector1.y * vector2.y + vector1.z * vector2.z;
	}

	public override bool Equals(object obj) {
		return (obj is Vect) ? this == ((Vect)obj) : false;
	}
	
	public bool Equals(Vect other) {
		return this == other;
	}

	/// <summary>
	/// These are writable static fields; vec_null and the vec_e* properties return copies of them,
	/// so assigning to a field changes every later read.
	/// </summary>
	public static Vect zero = new Vect(0, 0, 0);

	public static Vect one_x = new Vect(1, 0, 0);

	public static Vect one_y = new Vect(0, 1, 0);

	public static Vect one_z = new Vect(0, 0, 1);

	
	/// <summary>
	/// Signed angle at a between a→b and a→c, in degrees. The magnitude comes from the chord
	/// |u1−u2| = 2·sin(θ/2), and the sign comes from the z of u1×u2. For u1=(1,0,0) and u2=(0,1,0),
	/// the chord is √2, acos(0.707) is 45°, the magnitude is (90−45)·2 = 90, and the sign is
	/// positive.
	/// </summary>
	public static double ComputeAngleBAC(Vect a, Vect b, Vect c) {
		Vect ba = b - a;
		Vect ca = c - a;
		Vect u1 = Normalize(ba), u2 = Normalize(ca);
		Double angle = 57.295780181884766 * Math.Asin(u1.x*u2.y - u1.y*u2.x);
		bool sign = angle < 0;
		double difference = vec_abs(u1-u2);
		double angleab = (90 - 57.295780181884766 * Math.Acos(difference/2)) * 2;
		return sign ? -angleab : angleab;
	}
	
	/// <summary>
	/// Perpendicular distance from p to the line through a and b, computed as |ap|·sin(angle); with
	/// a=0, b=(1,0,0) and p=(3,4,0), cos=0.6, so 5·0.8 = 4.
	/// </summary>
	public static double ComputeDistance(Vect a, Vect b, Vect p) {
		Vect ba = b - a;
		Vect ap = p - a;
		// Clamping keeps rounding from pushing the cosine outside Acos's [−1, 1] domain.
		double cosine = Math.Max(-1.0, Math.Min(1.0, Dot(Normalize(ba), Normalize(ap))));
		double angle = Math.Acos(cosine);
		double distance = vec_abs(ap);
		double result = Math.Abs(distance*Math.Sin(angle));

		return result;
	}
	
	/// <summary>
	/// p counts only when it lies within 90° of the direction a→b and is closer to a than b is. It
	/// then returns true only when p is within 2·radius of both lines from a to points offset from
	/// b by 2·radius on each xy side.
	/// </summary>
	public static bool CheckBallRayBlockedByBall(Vect a, Vect b, Vect p, double radius) {
		double angletoball = ComputeAngleBAC(a, b, p);
		double b2ball = Distance (a, b);
		double d2ball = Distance (a, p);
		double c2ball = b2ball - d2ball;
		bool betweenly = Math.Abs (angletoball) < 90 && c2ball > 0;
		if (betweenly) {
			Vect diff = b-a;
			Vect udiff = Normalize(diff);
			Vect plusRadiusPoint = b + new Vect(-udiff.y, udiff.x, 0) * radius * 2;
			Vect minusRadiusPoint = b + new Vect(udiff.y, -udiff.x, 0) * radius * 2;
			bool Rlessradius = ComputeDistance (a, plusRadiusPoint, p) < radius * 2;
			bool Dlessradius = ComputeDistance (a, minusRadiusPoint, p) < radius * 2;
			return Rlessradius && Dlessradius;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Returns a bitmask that is 0 unless p is within 90° of a→b and closer to a than b is. Bit 4
	/// means p is within 2·ballradius of line a→b. Bits 1 and 2 test the lines to b shifted by
	/// tradius to the left (−y, x) and to the right. When tradius ≤ 0 only bit 4 can be set, and 7
	/// means all three.
	/// </summary>
	public static int GetSidesBallRayBlockedByBall(Vect a, Vect b, double tradius, Vect p, double ballradius) {
		double angletoball = ComputeAngleBAC(a, b, p);
		double b2ball = Distance (a, b);
		double d2ball = Distance (a, p);
		double c2ball = b2ball - d2ball;
		bool betweenly = Math.Abs (angletoball) < 90 && c2ball > 0;
		if (betweenly) {
			int ret = 0;
			bool touches = ComputeDistance (a, b, p) < ballradius*2;
			if (touches) {
				ret |= 4;
			}
			if (tradius > 0.0) {
				Vect diff = b-a;
				Vect udiff = Normalize(diff);
				Vect plusRadiusPoint = b + new Vect(-udiff.y, udiff.x, 0) * tradius;
				Vect minusRadiusPoint = b + new Vect(udiff.y, -udiff.x, 0) * tradius;
				bool Rlessradius = ComputeDistance (a, plusRadiusPoint, p) < ballradius * 2;
				bool Dlessradius = ComputeDistance (a, minusRadiusPoint, p) < ballradius * 2;
				
				ret |= (Rlessradius ? 1 : 0) | (Dlessradius ? 2 : 0);
			}
			return ret;
		} else {
			return 0;
		}
	}
	
    public static bool operator ==(Vect value1, Vect value2) {
        return value1.x == value2.x && value1.y == value2.y && value1.z == value2.z;
    }
	
    public static bool operator !=(Vect value1, Vect value2) {
        return !(value1 == value2);
    }
	
    public static Vect operator +(Vect value1, Vect value2) {
        value1.x += value2.x;
        value1.y += value2.y;
        value1.z += value2.z;
        return value1;
    }
	
    public static Vect operator - (Vect value) {
        value = new Vect(-value.x, -value.y, -value.z);
        return value;
    }
	
    public static Vect operator -(Vect value1, Vect value2) {
        value1.x -= value2.x;
        value1.y -= value2.y;
        value1.z -= value2.z;
        return value1;
    }
	
    /// <summary>
    /// Multiplies component by component; it is not a dot product.
    /// </summary>
    public static Vect operator *(Vect value1, Vect value2) {
        value1.x *= value2.x;
        value1.y *= value2.y;
        value1.z *= value2.z;
        return value1;
    }
	
    public static Vect operator *(Vect value, double scaleFactor) {
        value.x *= scaleFactor;
        value.y *= scaleFactor;
        value.z *= scaleFactor;
        return value;
    }
	
    public static Vect operator *(double scaleFactor, Vect value) {
		value.x *= scaleFactor;
		value.y *= scaleFactor;
		value.z *= scaleFactor;
        return value;
    }
	
    public static Vect operator /(Vect value1, Vect value2) {
        value1.x /= value2.x;
        value1.y /= value2.y;
        value1.z /= value2.z;
        return value1;
    }
	
    /// <summary>
    /// Multiplies by the reciprocal, so one division is shared by all three components.
    /// </summary>
    public static Vect operator /(Vect value, double divider) {
		double factor = 1 / divider;
		value.x *= factor;
		value.y *= factor;
		value.z *= factor;
		return value;
    }
}
