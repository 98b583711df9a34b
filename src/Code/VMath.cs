using UnityEngine;

/// <summary>
/// Values equal the single-precision constants widened to double, so they differ from Math.PI and
/// Math.E after about seven digits.
/// </summary>
public class VMath {
	public const double M_E =        2.7182817459106445;	/* e */
	public const double M_LOG2E =    1.4426950216293335;	/* log 2e */
	public const double M_LOG10E =   0.4342944920063019;	/* log 10e */
	public const double M_LN2 =      0.6931471824645996;	/* log e2 */
	public const double M_LN10 =     2.3025851249694824;	/* log e10 */
	public const double M_PI =       3.1415927410125732;	/* pi */
	public const double M_PI_2 =     1.5707963705062866;	/* pi/2 */
	public const double M_PI_4 =     0.7853981852531433;	/* pi/4 */
	public const double M_1_PI =     0.31830987334251404;	/* 1/pi */
	public const double M_2_PI =     0.6366197466850281;	/* 2/pi */
	public const double M_2_SQRTPI = 1.128379225730896;	/* 2/sqrt(pi) */
	public const double M_SQRT2 =    1.4142135381698608;	/* sqrt(2) */
	public const double M_SQRT1_2 =  0.7071067690849304;	/* 1/sqrt(2) */
}
