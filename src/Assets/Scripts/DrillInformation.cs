/*
 * Supplies the per-shot logic behind drill narration: it predicts whether two balls will meet,
 * detects near misses, and picks a narration code with its display delay and face icon.
 * TwoBallTopology.Update runs each frame on the relative position and velocity of the pair given
 * to Set, keeping the previous frame's values to judge approach, closest distance and time to
 * collision. In score mode it asks BallCushionUtil, which caches four table corners built from the
 * first border, whether the moving ball is heading into a cushion near the other ball, so that a
 * corner case is not called a miss. Narration records when a chosen code was shown and whether it
 * may be shown again shortly after.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

namespace LordeTec
{
    /// <summary>
    /// One queued narration with its display state: CheckNeedDisplay asks whether it should be
    /// shown, SetDisplayed records the timer value at showing, and CheckExtendTime can reopen it
    /// within 1 of that value.
    /// </summary>
    internal class Narration
    {
        public NARRATION type;
        public float addTime;
        public bool displayed;
        /// <summary>
        /// Set by CheckExtendTime; while true the narration counts as needing display again and its
        /// delay is zero.
        /// </summary>
        public bool extended;
        public float displayTime;

        public Narration(NARRATION type, float time)
        {
            this.type = type;
            this.addTime = time;
            this.displayed = false;
            this.extended = false;
            this.displayTime = 0f;
        }

        public bool CheckNeedDisplay()
        {
            // NONE never displays; any other code shows once, and again only after CheckExtendTime
            // has set extended.
            return type != NARRATION.NONE && (!displayed || extended);
        }

        public void SetDisplayed(float timer)
        {
            displayed = true;
            extended = false;
            displayTime = timer;
        }

        public bool CheckExtendTime(float timer)
        {
            // A narration not yet shown, or shown less than 1 ago, becomes extended. For example,
            // shown at 10.0 and checked at 10.6 gives true, while a check at 11.2 gives false and
            // leaves extended as it was.
            if (!displayed || timer - displayTime < 1f)
            {
                extended = true;
                return true;
            }
            return false;
        }

        public float GetNarrationDelay()
        {
            // An extended narration follows on at once; otherwise scoring and kiss outcomes wait
            // 0.2, scored-nice and foul codes wait nothing, and every other code waits 0.05.
            if (extended) return 0f;
            switch (type)
            {
                case NARRATION.NOTSCORED_HIT:
                case NARRATION.SCOREDBYTARGETKISS:
                case NARRATION.SCOREDBYFIRSTKISS:
                case NARRATION.SCOREDGRANDROTATION:
                case NARRATION.TARGETKISSEDCANFOUL:
                case NARRATION.FIRSTHITBALL_KISS1:
                case NARRATION.TARGETKISSEDAWAY:
                    return 0.2f;
                case NARRATION.SCOREDNICE:
                case NARRATION.CAN_BECOME_FOUL:
                case NARRATION.FOUL:
                    return 0f;
                default:
                    return 0.05f;
            }
        }

        /// <summary>
        /// Maps a narration code to the face shown with it; codes not listed, including NONE, fall
        /// back to Flat.
        /// </summary>
        public static NotifyDisplayUI.NarrationType GetNarrationFaceType(NARRATION type)
        {
            switch (type)
            {
                case NARRATION.CAN_COLLIDE:
                case NARRATION.CAN_COLLIDE_SLOW:
                case NARRATION.TRYKISSSHOT:
                    return NotifyDisplayUI.NarrationType.Flat;
                case NARRATION.NEAR_MISS_FOUL:
                    return NotifyDisplayUI.NarrationType.Happy;
                case NARRATION.ULTRA_THIN:
                case NARRATION.KISS_SAVE_FOUL:
                case NARRATION.FINISH_RIVAL_BAD:
                    return NotifyDisplayUI.NarrationType.Smile;
                case NARRATION.SHORT_POWER:
                case NARRATION.NEAR_MISS:
                case NARRATION.ENOUGH_MISS:
                case NARRATION.BANK3_INTERSECT_NEAR_MISS:
                case NARRATION.BANK3_INTERSECT_MISS:
                case NARRATION.BANK3_OUTSIDE_MISS:
                case NARRATION.FIRSTHITBALL_KISS1:
                case NARRATION.TARGETKISSEDAWAY:
                case NARRATION.TOO_THICK:
                case NARRATION.TOO_THIN:
                case NARRATION.NOTSCORED_HIT:
                case NARRATION.CAN_BECOME_FOUL:
                case NARRATION.KISS_MAKE_FOUL:
                case NARRATION.FOUL:
                case NARRATION.SCREAM_NOPOWER:
                case NARRATION.TARGETKISSEDCANFOUL:
                case NARRATION.FINISH_ME_BAD:
                case NARRATION.FINISH_ME_WORST:
                case NARRATION.FINISH_RIVAL_GOOD:
                    return NotifyDisplayUI.NarrationType.Sorry;
                case NARRATION.SCOREDBYTARGETKISS:
                case NARRATION.SCOREDBYFIRSTKISS:
                case NARRATION.SCOREDGRANDROTATION:
                case NARRATION.SCORENARROWLY:
                case NARRATION.SCOREDNICE:
                case NARRATION.SCOREDKISSSHOT:
                case NARRATION.FINISH_ME_GOOD:
                case NARRATION.FINISH_RIVAL_WORST:
                    return NotifyDisplayUI.NarrationType.Best;
                default:
                    return NotifyDisplayUI.NarrationType.Flat;
            }
        }
    }

    /// <summary>
    /// Static helpers over a cached rectangle of four corners; cushion id k (1 to 4) is the edge
    /// from corner k-1 to corner k, wrapping so that cushion 4 joins corner 3 back to corner 0.
    /// </summary>
    internal class BallCushionUtil
    {
        /// <summary>
        /// Null until BuildCorners runs; GetAdjacentCushionPos reads it without building, so one of
        /// the building methods must have run first.
        /// </summary>
        public static List<Vect> _corners = null;

        public BallCushionUtil()
        {
        }

        public static void Reset()
        {
            // Clearing the cache makes the next BuildCorners read the borders from GameManager
            // again.
            _corners = null;
        }

        public static void BuildCorners()
        {
            if (_corners == null)
            {
                _corners = new List<Vect>();
                // Only border[0].r1 is read; the other corners are its mirror images in both axes,
                // so the table is taken as centred on the origin. With r1 = (xx, yy) the order is
                // (xx,yy), (xx,-yy), (-xx,-yy), (-xx,yy), putting cushions 1 and 3 on x = xx and x
                // = -xx and cushions 2 and 4 on y = -yy and y = yy.
                BordersType gbordersT = GameManager.Instant.GetBordesType();
                double xx = gbordersT.border[0].r1.x;
                double yy = gbordersT.border[0].r1.y;
                _corners.Add(new Vect(xx, yy, 0.0));
                _corners.Add(new Vect(xx, -yy, 0.0));
                _corners.Add(new Vect(-xx, -yy, 0.0));
                _corners.Add(new Vect(-xx, yy, 0.0));
            }
        }

        /// <summary>
        /// Returns the id of the first cushion edge crossed by the segment from pos to pos + 2·vel,
        /// or -1 if none. insidecollide is written only when a cushion is found and the path also
        /// crosses the line from refpos to its foot on that cushion.
        /// </summary>
        public static int FindCollidingCushion(Vect pos, Vect vel, Vect refpos, ref bool insidecollide)
        {
            BuildCorners();
            // The path reaches two velocity steps ahead, so a ball that would hit a cushion later
            // than that finds none.
            Vect newpos = pos + vel * 2.0;
            for (int mylast = 0; mylast < 4; mylast++)
            {
                double mylength = 0.0;
                double refmylength = 0.0;
                // The parameter must lie strictly between 0 and 1, so a crossing exactly at an end
                // point is not counted.
                if (Vect.lineIntersect2Dim(_corners[mylast], _corners[(mylast + 1) % 4], pos, newpos, ref mylength, ref refmylength) && mylength > 0.0 && mylength < 1.0)
                {
                    Vect v1 = GetAdjacentCushionPos(mylast + 1, refpos);
                    double length = 0.0;
                    double refpt_length = 0.0;
                    if (Vect.lineIntersect2Dim(pos, newpos, refpos, v1, ref length, ref refpt_length))
                    {
                        // True when the length parameter returned by lineIntersect2Dim is
                        // positive; if the lines do not intersect, the caller's value is left
                        // unchanged.
                        insidecollide = length > 0.0;
                    }
                    return mylast + 1;
                }
            }
            return -1;
        }

        public static bool CheckBallIsNearCushion(Vect pos, double threshold)
        {
            BuildCorners();
            for (int i = 0; i < 4; i++)
            {
                // Every corner has x = ±xx and y = ±yy, so testing each corner's x or y covers all
                // four cushion lines. For example, with xx = 1.2 and threshold 0.1, a ball at x =
                // 1.15 counts as near whatever its y.
                if (Mathf.Abs((float)(pos.x - _corners[i].x)) < threshold || Mathf.Abs((float)(pos.y - _corners[i].y)) < threshold)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsPosNearFromCushion(int cushionid, Vect pos, double threshold)
        {
            // Distance is measured to the foot of the perpendicular on the cushion's full line,
            // not to the finite edge.
            Vect adjPos = GetAdjacentCushionPos(cushionid, pos);
            double disp = Vect.Distance(adjPos, pos);
            return disp < threshold;
        }

        public static bool IsPosNearFromCorner(int cushionid, Vect pos, double threshold)
        {
            if (IsPosNearFromCushion(cushionid, pos, threshold))
            {
                // Neighbour ids wrap around: cushion 4 is followed by 1 and cushion 1 is preceded
                // by 4. A position near cushion 1 and also near cushion 2 or 4 therefore counts as
                // near a corner.
                int nextcushion = cushionid == 4 ? 1 : cushionid + 1;
                int prevcushion = cushionid == 1 ? 4 : cushionid - 1;
                if (IsPosNearFromCushion(nextcushion, pos, threshold) || IsPosNearFromCushion(prevcushion, pos, threshold))
                {
                    return true;
                }
            }
            return false;
        }

        public static Vect GetAdjacentCushionPos(int cushionid, Vect pos)
        {
            // Cushions 1 and 3 are vertical, so the foot keeps pos.y and takes the corner's x;
            // cushions 2 and 4 are horizontal and keep pos.x.
            if (cushionid == 1 || cushionid == 3)
            {
                return new Vect(_corners[cushionid - 1].x, pos.y, 0.0);
            }
            if (cushionid == 2 || cushionid == 4)
            {
                return new Vect(pos.x, _corners[cushionid - 1].y, 0.0);
            }
            // Ids outside 1 to 4, such as the -1 from FindCollidingCushion, give the origin.
            return Vect.zero;
        }
    }

    /// <summary>
    /// Follows one ordered pair of balls frame by frame, using ball1 minus ball2 for both position
    /// and velocity. Set must supply the pair before Update, which reads both balls; callers then
    /// query the collision flags, times and the narration chosen in that frame.
    /// </summary>
    internal class TwoBallTopology
    {
        private BallType _ball1;
        private BallType _ball2;
        /// <summary>
        /// A zero value means there is no previous frame, so the first Update after Reset or a new
        /// pair only records values.
        /// </summary>
        private Vect _lastBall12PosVec;
        private Vect _lastBall12Vel;
        private double _timeToCollision;
        private double _ball12MovingAngle;
        /// <summary>
        /// Smallest separation seen while approaching; 1000 means none yet and is above every
        /// threshold.
        /// </summary>
        private double _min12Distance;
        private double _lastTimeToCollision;
        private bool _ball12MovingTowardsEachOther;
        private bool _ball12WillCollide;
        private bool _lastBall12WillCollide;
        private bool _lastBall12CanMeet;
        private bool _ball12DirChanged;
        private bool _currentBall12CanMeet;
        private bool _ballkissed;
        /// <summary>
        /// Fixed at construction. It changes the collision tolerance and enables the cushion-corner
        /// exception for near misses; when it is off, SetNarration maps codes to their foul-side
        /// forms.
        /// </summary>
        private bool _scoremode;
        private NARRATION _narration;
        private NARRATION _oldnarration;

        /// <summary>
        /// Thresholds are built from BallPoolDef.BALL_CUSHION3_D and _R: a near miss is a closest
        /// approach below D + R/2, an enough miss one below 2D, and the short-range check distance
        /// is 3D.
        /// </summary>
        public static double NEAR_MISS_THRESHOLD = BallPoolDef.BALL_CUSHION3_D() + BallPoolDef.BALL_CUSHION3_R() / 2.0;
        public static double ENOUGH_MISS_THRESHOLD = BallPoolDef.BALL_CUSHION3_D() + BallPoolDef.BALL_CUSHION3_D();
        public static double DIST_CHECK_THRESHOLD = BallPoolDef.BALL_CUSHION3_D() * 3.0;
        /// <summary>
        /// Every time-to-collision value is multiplied by this factor, so the limits 1.5, 2, 3 and
        /// 5 used below are in scaled units.
        /// </summary>
        public static double PHYSICSTIMESCALE = 2.666666600439286;

        public TwoBallTopology(bool scoremode)
        {
            _scoremode = scoremode;
            Reset();
        }

        public void Reset()
        {
            _ball1 = null;
            _ball2 = null;
            _lastBall12PosVec = Vect.zero;
            _lastBall12Vel = Vect.zero;
            _ball12MovingTowardsEachOther = false;
            _ball12WillCollide = false;
            _min12Distance = 1000.0;
            _timeToCollision = 0.0;
            _narration = NARRATION.NONE;
            _oldnarration = NARRATION.NONE;
            _lastBall12CanMeet = false;
            _lastBall12WillCollide = false;
            _currentBall12CanMeet = false;
            _ball12DirChanged = false;
            _ball12MovingAngle = 0.0;
            _lastTimeToCollision = 0.0;
            _ballkissed = false;
        }

        public void SetBallKissed()
        {
            _ballkissed = true;
        }

        public void Set(BallType ball1, BallType ball2)
        {
            // Only a different pair clears the previous relative position, so setting the same
            // pair again keeps the approach history.
            if (_ball1 != ball1 || _ball2 != ball2)
            {
                _ball1 = ball1;
                _ball2 = ball2;
                _lastBall12PosVec = Vect.zero;
            }
        }

        public bool IsNarrationChanged()
        {
            // _oldnarration holds the value from before the latest SetNarration call, and Update
            // first sets NONE. After a frame that sets a code, this therefore compares against
            // NONE; after a frame that sets none, it compares against the previous frame's code.
            return !(_oldnarration == _narration);
        }

        public bool IsMeetFlagChanged()
        {
            return !(_currentBall12CanMeet == _lastBall12CanMeet);
        }

        public bool IsBallKissed()
        {
            return _ballkissed;
        }

        public bool WillCollideEachOther()
        {
            return _ball12WillCollide;
        }

        public bool CanMeet()
        {
            return _currentBall12CanMeet;
        }

        public double GetCollisionTime()
        {
            return _timeToCollision;
        }

        public double GetSourceSpeed()
        {
            return Vect.vec_abs(_ball1.v);
        }

        public bool IsLastWillCollideEachOther()
        {
            // Reads the values saved from the frame before the latest Update.
            return _lastBall12WillCollide && _lastTimeToCollision < 2.0;
        }

        public void UpdateBall12CanMeet()
        {
            _lastBall12CanMeet = _currentBall12CanMeet;
            // A pair can meet only while approaching and with a scaled time to collision below 5;
            // the previous value is kept so that IsMeetFlagChanged reports the switch.
            _currentBall12CanMeet = (_ball12MovingTowardsEachOther && _timeToCollision < 5.0);
        }

        public NARRATION GetNarration()
        {
            return _narration;
        }

        public NARRATION GetOldNarration()
        {
            return _oldnarration;
        }

        /// <summary>
        /// Returns 180 minus the angle θ in degrees between two unit vectors: |v1 + v2| =
        /// 2cos(θ/2), so acos gives θ/2 and 57.29578 converts radians to degrees. With the
        /// normalised separation and relative velocity, a ball heading straight at the other (θ =
        /// 180) gives 0, and one moving straight away gives 180.
        /// </summary>
        public double ComputeAngle(Vect v1, Vect v2)
        {
            double cross_prod = 57.29578f * Mathf.Asin((float)(v1.x * v2.y - v1.y * v2.x));
            double sum = Vect.vec_abs(v1 + v2);
            return (90f - (57.29578f * Mathf.Acos((float)sum / 2f))) * 2f;
        }

        public double GetDistance()
        {
            Vect p12 = Vect.vec_diff(_ball1.r, _ball2.r);
            return Vect.vec_abs(p12);
        }

        public void Update(float fElapsed)
        {
            // Clearing first means a narration lasts only for the frame that produced it.
            SetNarration(NARRATION.NONE);
            _lastTimeToCollision = _timeToCollision;
            // 100 stands for no estimate and exceeds the 2, 3 and 5 limits checked elsewhere.
            _timeToCollision = 100.0;
            _lastBall12WillCollide = _ball12WillCollide;
            _ball12WillCollide = false;
            Vect v12 = Vect.vec_diff(_ball1.v, _ball2.v);
            Vect p12 = Vect.vec_diff(_ball1.r, _ball2.r);
            if (!(_lastBall12PosVec == Vect.zero))
            {
                double dist_last = Vect.vec_abs(_lastBall12PosVec);
                double dist_curr = Vect.vec_abs(p12);
                double speed12 = Vect.vec_abs(v12);
                if (speed12 != 0.0)
                {
                    // Linear estimate of separation over relative speed; for example, 0.3 apart
                    // closing at 0.6 gives 0.5 × PHYSICSTIMESCALE.
                    _timeToCollision = dist_curr / speed12 * PHYSICSTIMESCALE;
                }
                Vect vn1 = Vect.Normalize(p12);
                Vect vn2 = Vect.Normalize(v12);
                double ang = ComputeAngle(vn1, vn2);
                double ang_diff = _ball12MovingAngle - ang;
                // A swing of more than 10 degrees between frames flags a direction change.
                _ball12DirChanged = (Mathf.Abs((float)ang_diff) > 10f);
                _ball12MovingAngle = ang;
                // |p12| times the cross product of the two unit vectors is the perpendicular
                // distance from ball2 to ball1's line of relative motion, that is, how far apart
                // the centres would pass.
                double dist_perpre = Mathf.Abs((float)(Vect.vec_abs(p12) * (vn1.x * vn2.y - vn1.y * vn2.x)));
                // A collision is predicted when that offset is under 2D in score mode or 1.5D
                // otherwise, and the heading is within 30 degrees of straight at the other ball.
                if (dist_perpre < (_scoremode ? BallPoolDef.BALL_CUSHION3_D() * 2.0 : BallPoolDef.BALL_CUSHION3_D() * 1.5) && ang < 30.0)
                {
                    // Change in relative speed per unit of elapsed time; only a slowdown replaces
                    // the linear estimate.
                    double dspeed = (speed12 - Vect.vec_abs(_lastBall12Vel)) / (double)fElapsed;
                    if (dspeed < 0.0)
                    {
                        // Solves d = s·t + a·t²/2 for the first t. With s = 2, a = -1 and d = 1, p
                        // = 2 and t = (-2 + 1.414)/-1 ≈ 0.586 before scaling. A non-positive p
                        // means the pair stops before covering d, so the linear estimate stays.
                        double p = speed12 * speed12 + 2.0 * dspeed * dist_curr;
                        if (p > 0.0)
                        {
                            _timeToCollision = (-speed12 + Mathf.Sqrt((float)p)) / dspeed * PHYSICSTIMESCALE;
                        }
                    }
                    _ball12WillCollide = true;
                    // Within 12D and under 3 scaled units a collision is announced, as the slow
                    // variant below relative speed 0.5; a slow, short-range approach with time
                    // over 1.5 then replaces it with SHORT_POWER.
                    if (dist_curr < DIST_CHECK_THRESHOLD * 4.0 && _timeToCollision < 3.0)
                    {
                        SetNarration((speed12 < 0.5) ? NARRATION.CAN_COLLIDE_SLOW : NARRATION.CAN_COLLIDE);
                    }
                    if (speed12 < 1.0 && dist_curr < DIST_CHECK_THRESHOLD && _timeToCollision > 1.5)
                    {
                        SetNarration(NARRATION.SHORT_POWER);
                    }
                }
                // Approaching means either a predicted collision or a shrinking separation; while
                // it lasts, the closest distance is tracked.
                if (_ball12WillCollide || dist_last > dist_curr)
                {
                    if (_min12Distance > dist_curr)
                    {
                        _min12Distance = dist_curr;
                    }
                    _ball12MovingTowardsEachOther = true;
                }
                else if (dist_last < dist_curr && _ball12MovingTowardsEachOther)
                {
                    // Separation has started growing after an approach, so the closest approach
                    // has passed and is judged once here.
                    bool check_near_miss = !_scoremode;
                    if (!check_near_miss)
                    {
                        // In score mode a miss is not narrated when ball1 heads into a cushion,
                        // ball2 lies within 3D of that cushion and of a neighbouring one, and the
                        // projected path crosses ball2's perpendicular to that cushion; if any of
                        // these fails, the near-miss check runs.
                        bool insidecollide = false;
                        int cushionid = BallCushionUtil.FindCollidingCushion(_ball1.r, _ball1.v, _ball2.r, ref insidecollide);
                        if (cushionid == -1 || !BallCushionUtil.IsPosNearFromCushion(cushionid, _ball2.r, BallPoolDef.BALL_CUSHION3_D() * 3.0) || !insidecollide || !BallCushionUtil.IsPosNearFromCorner(cushionid, _ball2.r, BallPoolDef.BALL_CUSHION3_D() * 3.0))
                        {
                            check_near_miss = true;
                        }
                    }
                    if (check_near_miss)
                    {
                        if (_min12Distance < NEAR_MISS_THRESHOLD)
                        {
                            SetNarration(NARRATION.NEAR_MISS);
                        }
                        else if (_min12Distance < ENOUGH_MISS_THRESHOLD)
                        {
                            SetNarration(NARRATION.ENOUGH_MISS);
                        }
                    }
                    else if (_scoremode)
                    {
                        Debug.Log("Skip check near miss: distance " + _min12Distance);
                    }
                    // Clearing the approach state lets a later approach be judged afresh.
                    _ball12MovingTowardsEachOther = false;
                    _min12Distance = 1000.0;
                }
            }
            // The values are copied into the stored vectors so the next frame can compare against
            // this one.
            _lastBall12PosVec.Set(p12.x, p12.y, p12.z);
            _lastBall12Vel.Set(v12.x, v12.y, v12.z);
            UpdateBall12CanMeet();
        }

        /// <summary>
        /// When score mode is off, codes are replaced by counterparts: misses become foul misses,
        /// collision warnings become TRYKISSSHOT after a kiss or ULTRA_THIN otherwise, and
        /// SHORT_POWER becomes SCREAM_NOPOWER. A collision warning with a scaled time of 3 or more
        /// leaves _narration as it was, but _oldnarration is still overwritten.
        /// </summary>
        private void SetNarration(NARRATION narration)
        {
            _oldnarration = _narration;
            if (!_scoremode)
            {
                switch (narration)
                {
                    case NARRATION.NEAR_MISS:
                        _narration = NARRATION.NEAR_MISS_FOUL;
                        break;
                    case NARRATION.ENOUGH_MISS:
                        _narration = NARRATION.ENOUGH_MISS_FOUL;
                        break;
                    case NARRATION.CAN_COLLIDE:
                    case NARRATION.CAN_COLLIDE_SLOW:
                        if (_timeToCollision < 3.0)
                        {
                            _narration = (_ballkissed ? NARRATION.TRYKISSSHOT : NARRATION.ULTRA_THIN);
                        }
                        break;
                    case NARRATION.SHORT_POWER:
                        _narration = NARRATION.SCREAM_NOPOWER;
                        break;
                    default:
                        _narration = narration;
                        break;
                }
            }
            else
            {
                _narration = narration;
            }
        }

        public void SetTargetBallMeetFirst()
        {
            // Clears only the collision-warning and short-power codes; any other narration set in
            // the frame stays.
            if (_narration == NARRATION.CAN_COLLIDE || _narration == NARRATION.CAN_COLLIDE_SLOW || _narration == NARRATION.SHORT_POWER)
            {
                _narration = NARRATION.NONE;
            }
        }
    }
}
