using System;
using Xunit;

// The first-commit utilities that need no engine: vector math, the encrypted value holder, the seeded random.
public class UtilityTests
{
	[Fact]
	public void VectMathGivesCrossProductAnglesAndRayBlocking()
	{
		Vect c = Vect.vec_cross(Vect.vec_ex, Vect.vec_ey);
		Assert.True(Vect.vec_equal(c, Vect.vec_ez));
		Assert.Equal(VMath.M_PI_2, Vect.vec_angle(Vect.vec_ex, Vect.vec_ey), 6);
		Assert.Equal(5.0, Vect.vec_abs(new Vect(3, 4, 0)), 9);
		Assert.True(Vect.vec_nearly_equal(Vect.vec_unit(new Vect(0, 0, 2)), Vect.vec_ez, 1e-12));
		// a ball at (5,0.5) lies on the ray (0,0)->(10,0) for radius 1, one at (5,3) does not
		Assert.True(Vect.CheckBallRayBlockedByBall(new Vect(0, 0, 0), new Vect(10, 0, 0), new Vect(5, 0.5, 0), 1));
		Assert.False(Vect.CheckBallRayBlockedByBall(new Vect(0, 0, 0), new Vect(10, 0, 0), new Vect(5, 3, 0), 1));
	}

	[Fact]
	public void CryptogramGivesBackTheValueItHides()
	{
		var secret = new Cryptogram(123456789);
		int value = 0;
		secret.GetValue(ref value);
		Assert.Equal(123456789, value);
		var big = new Cryptogram(-42L);
		long l = 0;
		big.GetValue(ref l);
		Assert.Equal(-42L, l);
		// Assert.Throws matches the exact type only, so the parameterless constructor must throw
		// Exception itself, not a subclass.
		Assert.Throws<Exception>(() => new Cryptogram());
	}

	[Fact]
	public void SimpleRandomRepeatsItsSequenceForASeed()
	{
		var a = new SimpleRandom();
		a.seed(1);
		// Pins the first draw after seed 1, so any change to the generator fails here.
		Assert.Equal(41, a.rand());
		var b = new SimpleRandom();
		b.seed(1);
		// Discarding one draw keeps b in step with a, whose first draw was taken above.
		b.rand();
		Assert.Equal(a.rand(), b.rand());
	}
}
