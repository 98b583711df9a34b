/*
 * Analyses one carom shot from its event stream and turns what happens into pending narration
 * choices. Init records the starting positions of up to four balls, and their count selects
 * three-cushion (3) or four-ball (4) rules; Reset clears the per-shot state. ProcessEvent routes
 * each INIT, COLLISION and CUSHION event to a handler that fills in hit ids, kiss counts, the
 * cushion list and pattern flags, and it returns true until a second object ball has been hit.
 * Each frame, BeforeUpdate clears the kiss flags and stores the roll time, then Update checks live
 * ball geometry through two TwoBallTopology trackers; OnEnd judges the final layout and the
 * streak. Cushion3PatternName maps pattern values to cached display names and tags.
 */
using UnityEngine;
using System.Collections;

namespace LordeTec {
    /// <summary>
    /// Per-shot analysis state; -1 marks a ball or cushion id that is not known yet, and Reset
    /// restores that state for every id field.
    /// </summary>
    public class CaromEventAnalData {
        public int _cueBallId;
		/// <summary>
		/// The first ball the cue ball touches; _targetHitBallId below is the next different ball,
		/// and setting it makes ProcessEvent return false.
		/// </summary>
		public int _firstHitBallId;
		public int _targetHitBallId;

		/// <summary>
		/// Velocity from the INIT event, read by CheckCutShot as the incoming direction for its
		/// angle test.
		/// </summary>
		public Vect _cueBallDir;
		/// <summary>
		/// LEFT when the INIT event's spinX is positive, RIGHT when negative, NONE at zero.
		/// </summary>
		public SPINTYPE _spinRotation;

		/// <summary>
		/// Repeat contacts between the cue ball and the first-hit ball, counted only while the shot
		/// is unscored and no foul has happened.
		/// </summary>
		public int _firstBallKissCount;
		/// <summary>
		/// Collisions between two non-cue balls that involve the current GetTargetBallId(0) ball,
		/// under the same unscored, no-foul condition.
		/// </summary>
		public int _targetBallKissCount;
        /// <summary>
        /// These four flags are cleared in BeforeUpdate, not in Reset, so they only describe
        /// collisions since the last BeforeUpdate.
        /// </summary>
        public bool _cueBallKissed;
        public bool _targetBallKissed;
        public bool _rivalCueBallKissed;
        public bool _noneCueballKissed;

		/// <summary>
		/// Cue-ball wall events before the second object ball is hit; Is3CushionScored needs at
		/// least 3.
		/// </summary>
		public int _wallHitCount;
		/// <summary>
		/// Cue-ball wall events before any ball is hit; a value above zero makes IsBankShot true.
		/// </summary>
		public int _bankCount;
		/// <summary>
		/// First definite turning direction found between consecutive distinct cushions, from the
		/// second cushion on; once known it is not recomputed.
		/// </summary>
		public ROTATIONTYPE _wallRotation;
		public ROTATIONTYPE _firstWallRotation;
		public int _sourceBallRotationDir;
		public bool _isReverseSpin;
		public bool _isCutShot;
		public bool _isKissShot;
        public bool _isFollowShot;
        public bool _isDrawShot;
		
        public bool _isGrandShot;
		/// <summary>
		/// Boxed int cushion ids in hit order; a repeat hit on the same cushion as the last entry
		/// is not appended.
		/// </summary>
		public ArrayList _hitCushions = new ArrayList();
		/// <summary>
		/// Pattern guessed in OnBallCollision when the first ball is hit; stays NONE unless that
		/// ball is the one recorded as nearest the first cushion.
		/// </summary>
		public _3CUSHION_PATTERN _triedPattern;

		/// <summary>
		/// Filled from GetNearestInitialBallFromCollPos while the cue ball has touched only one
		/// distinct cushion; -1 until a candidate is found.
		/// </summary>
		public int _nearestCushionBallId;
        public int _nearestCushionId;

		public int _lastEventId;

		/// <summary>
		/// Set only by Init; 3 selects three-cushion mode, 4 selects four-ball mode, and any other
		/// value matches neither.
		/// </summary>
		private int _ballCount;		
        /// <summary>
        /// Cue ball position from the previous CheckBallPositions call, used as the far end of this
        /// frame's movement segment.
        /// </summary>
        private Vect _lastCueballPos = new Vect();
        /// <summary>
        /// Indexed by ball id; only the first _ballCount entries are filled by Init.
        /// </summary>
        private Vect[] _initialBallPos = new Vect[4];
		private TwoBallTopology _cueball2target = new TwoBallTopology(true);
		private TwoBallTopology _cueball2rivalcueball = new TwoBallTopology(false);
		/// <summary>
		/// Set when the cue ball hits the rival cue ball in four-ball mode; it makes IsSuccess
		/// false and stops kiss counting and target tracking.
		/// </summary>
		private bool _rivalCueballHit;
		/// <summary>
		/// Roll time stored by BeforeUpdate; compared against 0.2, 2 and 3 in the checks below.
		/// </summary>
		private float _rollTimer;

		/// <summary>
		/// Only one narration is held, so each SetNarration call replaces the one before it and the
		/// last call made before it is read wins.
		/// </summary>
		public NARRATION _narrationTypePending;
		public bool _narrationResetPrev;
		/// <summary>
		/// Consecutive successful shots; OnEnd updates it and Reset leaves it untouched, so it
		/// carries across shots.
		/// </summary>
		public int _streakCount;

		/// <summary>
		/// _ballCount stays 0 until Init runs, so before that neither game-mode check is true.
		/// </summary>
		public CaromEventAnalData() {
			Reset();
		}

		/// <summary>
		/// Clears only per-shot data; _ballCount, the initial positions, _streakCount, _cueBallDir
		/// and the per-frame kiss flags keep their values.
		/// </summary>
		public void Reset() {            
            _cueBallId = -1;
			_spinRotation = SPINTYPE.NONE;
			_firstHitBallId = -1;
			_targetHitBallId = -1;
			_firstBallKissCount = 0;
			_targetBallKissCount = 0;
			_wallHitCount = 0;
			_bankCount = 0;
			_lastEventId = -1;
			_sourceBallRotationDir = -1;
			_wallRotation = ROTATIONTYPE.ROTATE_UNKNOWN;
			_firstWallRotation = ROTATIONTYPE.ROTATE_UNKNOWN;
			_isReverseSpin = false;
			_isCutShot = false;
			_isFollowShot = false;
			_isDrawShot = false;
			_isKissShot = false;
			_isGrandShot = false;
            _triedPattern = _3CUSHION_PATTERN.NONE;
			_hitCushions.Clear ();
			_nearestCushionBallId = -1;
			_nearestCushionId = -1;
			_rollTimer = 0;
			_lastCueballPos = Vect.zero;
			_rivalCueballHit = false;
			_narrationTypePending = NARRATION.NONE;
			_narrationResetPrev = false;
			_cueball2target.Reset ();
			_cueball2rivalcueball.Reset ();
		}

		/// <summary>
		/// Scans ball ids 0 to 3 and stops at the first missing ball, so ids must be contiguous;
		/// three balls give three-cushion mode, four give four-ball mode.
		/// </summary>
		public void Init() {	
			_ballCount = 0;
			for (int i = 0; i < 4; i++) {
				BallType ball = GameManager.Instant.GetBall (i);
				if (ball == null)
					break;
				_initialBallPos [i].Set (ball.r.x, ball.r.y, ball.r.z);
				_ballCount++;
			}
		}

		public void SetTimer(float rolltime) {
			_rollTimer = rolltime;
		}


		/// <summary>
		/// For each non-cue ball, forms the segment from its starting position to the collision
		/// point plus velocity, and a second segment from the collision point to its mirror image
		/// across the table axis. A ball whose first segment crosses the second strictly inside
		/// both is skipped. Of the remaining balls, the one whose starting position is nearest the
		/// collision point wins; -1 is returned when none is closer than the initial bound.
		/// </summary>
		public int GetNearestInitialBallFromCollPos(Vect collpos, Vect vel, int hitcushionid) {

			// Upper bound on distance; balls this far or farther from the collision point are
			// never chosen.
			double nearestDistance = 10.0;
			int nearestBallId = -1;

			for (int i = 0; i < _ballCount; i++) {

				if (_cueBallId == i)
					continue;

				Vect velpos = collpos + vel;
				Vect anotherpos;
				// Cushions 1 and 3 lie at fixed x, so the mirror flips x; for 2 and 4 it flips y.
				// The mirror point always has z set to 0.
				if (hitcushionid == 1 || hitcushionid == 3)
					anotherpos = new Vect (-collpos.x, collpos.y, 0);
				else
					anotherpos = new Vect (collpos.x, -collpos.y, 0);

				double Seg1LinePara = 0, Seg2LinePara = 0;
				if (Vect.lineIntersect2Dim (_initialBallPos [i], velpos, collpos, anotherpos, ref Seg1LinePara, ref Seg2LinePara)) {
					// Bounds are strict, so a crossing exactly at a segment end does not exclude
					// the ball.
					if (Seg1LinePara > 0 && Seg1LinePara < 1 && Seg2LinePara > 0 && Seg2LinePara < 1) {
						continue;
					}
				}

				double dist = Vect.Distance (_initialBallPos [i], collpos);
				if (dist < nearestDistance) {
					nearestDistance = dist;
					nearestBallId = i;
				}

			}

			return nearestBallId;
		}


		/// <summary>
		/// Treats border[0].r1 x and y as the distances from the centre to the cushion lines and
		/// measures how far the ball's starting position sits inside them. Returns 1 or 3 for the
		/// +x or -x cushion, 4 or 2 for +y or -y, and 0 when neither gap is below BALL_CUSHION3_D;
		/// x is tested first, so a ball near a corner gets 1 or 3. For example, with r1.x 1.4 and a
		/// ball at x -1.35, the gap is 0.05, giving 3 when that is below the threshold.
		/// </summary>
		public int GetBallVeryCloseCushionFromInitialPos(int ballid) {

			int nearcushionid = 0;
			var borders = GameManager.Instant.GetBordesType ();
			double initialBallPosX = borders.border [0].r1.x;
			double initialBallPosY = borders.border [0].r1.y;
			double distX = initialBallPosX - Mathf.Abs ((float)_initialBallPos[ballid].x);
			double distY = initialBallPosY - Mathf.Abs ((float)_initialBallPos[ballid].y);

			bool isCloseToX = distX < BallPoolDef.BALL_CUSHION3_D ();
			bool isCloseToY = distY < BallPoolDef.BALL_CUSHION3_D ();
			if (isCloseToX || isCloseToY) {
				if (isCloseToX) {
					nearcushionid = _initialBallPos [ballid].x > 0 ? 1 : 3;
				} else {
					nearcushionid = _initialBallPos [ballid].y > 0 ? 4 : 2;
				}
			}

			return nearcushionid;
		}


		/// <summary>
		/// Three-cushion mode: index 0 is the ball that is neither the cue ball nor the first hit,
		/// and indexes 1 and 2 are the two non-cue balls in ascending id order. Four-ball mode:
		/// index 0 is the object ball (2 or 3) still to be hit, and any other index returns index +
		/// 1.
		/// </summary>
		public int GetTargetBallId(int index) {

			if (Is3CushionGameMode ()) 
			{
				if (index == 0) {
					// Each id sets one bit. For example, cue 2 and first hit 0 give 0x5, so ball 1
					// remains. If _firstHitBallId is still -1, C# masks the shift count to 31,
					// neither mask matches, and 0 is returned.
					int ballbits = (1 << _cueBallId) | (1 << _firstHitBallId);
					if (ballbits == 0x3) {
						// 0 + 1
						return 2;
					} else if (ballbits == 0x5) {
						// 0 + 2
						return 1;
					} else {
						// 1 + 2
						return 0;
					}
				} else {
					if (_cueBallId == 0) {
						return (index == 1) ? 1 : 2;
					} else if (_cueBallId == 1) {
						return (index == 1) ? 0 : 2;
					} else {
						return (index == 1) ? 0 : 1;
					}
				}
			}
			else        // 4 볼 게임에서
			{
				// First 타겟공 얻기
				if (index == 0) {
					// A first hit on one object ball makes the other the target. When no object
					// ball has been hit yet, or the first hit was the rival cue ball, the object
					// ball nearer to the cue ball's current position is chosen.
					if (_firstHitBallId == 2) {
						return 3;
					} else if (_firstHitBallId == 3) {
						return 2;
					} else {
						// 첫번째 맞지 않은 경우
						BallType cueBall = GetCueBall ();
						var dist1 = Vect.Distance (cueBall.r, GameManager.Instant.GetBall (2).r);
						var dist2 = Vect.Distance (cueBall.r, GameManager.Instant.GetBall (3).r);
						return (dist1 < dist2) ? 2 : 3;
					}
				} 
				// index 가 1, 2 인 경우, 둘중에 다른 볼
				else {
					// 나머지 볼의 Id
					return index + 1;
				}
			}
		}

		public BallType GetCueBall() {
			if (_cueBallId != -1) 
				return GameManager.Instant.GetBall (_cueBallId);
			return null;
		}
			
		/// <summary>
		/// Returns the ball chosen by GetTargetBallId(0), the one still to be hit, not the
		/// first-hit ball; null until something has been hit.
		/// </summary>
		public BallType GetTargetBall() {			
			if (_firstHitBallId != -1) 
				return GameManager.Instant.GetBall (GetTargetBallId(0));			
			return null;
		}
				

		public int GetRivalCueBallId() {
			// The arithmetic only fits cue ids 0 and 1; for example, a cue id of 1 gives 0.
			return 1 - _cueBallId;        // 0이면 1, 1이면 0 반환
		}


		/// <summary>
		/// Null when the ball is missing, out of the game, or has a non-zero in_hole value.
		/// </summary>
		public BallType GetRivalCueBall() {
			var rivalCueBall = GameManager.Instant.GetBall (GetRivalCueBallId());
			if (rivalCueBall != null) {
				if (rivalCueBall.in_game && rivalCueBall.in_hole == 0) {
					return rivalCueBall;
				}
			}
			return null;
		}


		public bool Is3CushionGameMode() {		
			return (_ballCount == 3);
		}


		public bool Is4BallGameMode() {
			return (_ballCount == 4);
		}


		/// <summary>
		/// _wallHitCount stops counting once the second ball is hit, so this means at least three
		/// cushions before that second contact.
		/// </summary>
		public bool Is3CushionScored() {		
			return ((Is3CushionGameMode ()) 
				&& (_firstHitBallId != -1)
				&& (_targetHitBallId != -1)
				&& (_wallHitCount >= 3) );
		}
			

		public bool Is4BallScored() {			
			return ((Is4BallGameMode ()) 
				&& (_firstHitBallId != -1)
				&& (_targetHitBallId != -1) );			
		}
			


        public bool IsScored() {			
			return Is3CushionScored () || Is4BallScored ();
		}


		public bool IsSuccess() {			
			// A scored shot still fails if the cue ball also hit the rival cue ball.
			if (IsScored ()) {
				// 내수구가 상대방 공을 치면 실패
				return (_rivalCueballHit == false);
			}
			return false;
		}


		public bool IsBankShot() {
			return (_bankCount > 0);
		}


        public int GetFirstHitCushionId() {
            if (_hitCushions.Count > 0)
                return (int)_hitCushions[0];
            return -1;
        }


        /// <summary>
        /// Returns the first entry in hit order that PatternDef treats as a short cushion, or -1
        /// when there is none.
        /// </summary>
        public int GetFirstHitShortCushionId() {

            for (int i = 0; i < _hitCushions.Count; i++) {
                if(PatternDef.isShortCushion((int)_hitCushions[i])) {
                    return (int)_hitCushions[i];    
                }
            }

            return -1;
        }


        public bool CheckCushionHit(int cushionid) {
            for (int i = 0; i < _hitCushions.Count; i++) {
                if (cushionid == (int)_hitCushions[i])
                    return true;
            }
            return false;
        }


        public bool IsFirstBallKissed() {
			return (_firstBallKissCount > 0);
		}

        public bool IsTargetBallKissed() {
            return (_targetBallKissCount > 0);
        }


        public bool IsGrandRotation() {			
			return _isGrandShot;	
		}
			
		// 첫번째 Ball 맞은 후 쿠션을 맞은 rotation 방향 설정
        public void UpdateFirstWallRotation(ROTATIONTYPE wallrotation) {
			
            // Only the first cue-ball wall event with a known rotation sets this, because an
            // unknown result leaves the field open for the next wall event. Reverse spin is
            // decided by casting the rotation to SPINTYPE and comparing it with the spin side,
            // which relies on the two enums sharing numeric values.
            if (_firstWallRotation == ROTATIONTYPE.ROTATE_UNKNOWN) {
				_firstWallRotation = wallrotation;
                if (_firstWallRotation != ROTATIONTYPE.ROTATE_UNKNOWN && _spinRotation != SPINTYPE.NONE) {
                    _isReverseSpin = (_spinRotation != (SPINTYPE)_firstWallRotation);
                    if (_isReverseSpin == true) {
                        Debug.Log ("역스핀\n");
                    }
                }
			}
		}
		 
		// 쿠션을 맞은 방향 설정 (시계방향이거나 반시계 방향이거나)
        public void UpdateWallRotation () {
            // Needs at least three distinct cushions and starts from the second, so the first
            // cushion's turn is never used. For example, hits [1, 2, 3] test the pair (2, 3); 2 -
            // 3 = -1 gives clockwise.
            if (_wallRotation == ROTATIONTYPE.ROTATE_UNKNOWN && _hitCushions.Count >= 3) {
				for (int i = 1; i < _hitCushions.Count - 1; i++) {
					_wallRotation = GetWallRotation ((int)_hitCushions [i], (int)_hitCushions [i + 1]);
					if (_wallRotation != ROTATIONTYPE.ROTATE_UNKNOWN)
						break;
				}
				if (_wallRotation != ROTATIONTYPE.ROTATE_UNKNOWN) {
					Debug.Log (string.Format ("Wall Rotation: {0} 방향\n", _wallRotation == ROTATIONTYPE.ROTATE_CCW ? "반시계" : "시계"));
				}
			}
		}


        /// <summary>
        /// Cushion ids run 1 to 4 around the table. Going to the next higher id is clockwise and to
        /// the next lower id is counterclockwise, with 4 to 1 wrapping as clockwise and 1 to 4 as
        /// counterclockwise. Opposite or identical cushions give ROTATE_UNKNOWN; for example, 3 to
        /// 2 has a difference of 1, so it is counterclockwise.
        /// </summary>
        public static ROTATIONTYPE GetWallRotation (int fromwallId, int towallId) {

			int diff = fromwallId - towallId;
			if (diff == 1 || diff == -1) {
				return diff < 0 ? ROTATIONTYPE.ROTATE_CW : ROTATIONTYPE.ROTATE_CCW;
			} else {
				if (fromwallId == 4 && towallId == 1) {
					return ROTATIONTYPE.ROTATE_CW;
				} else if (fromwallId == 1 && towallId == 4) {
					return ROTATIONTYPE.ROTATE_CCW;
				}
			}
			return ROTATIONTYPE.ROTATE_UNKNOWN;
		}


        /// <summary>
        /// Returns a unit vector along the cushion line, pointing the way the motion runs along it:
        /// the y axis for cushions 1 and 3, the x axis for 2 and 4. A zero component counts as the
        /// negative direction.
        /// </summary>
        public static Vect GetCushionVector(int cushionId, Vect movevec) {
            switch (cushionId) {
                case 1:
                    return new Vect(0, (movevec.y > 0 ? 1 : -1), 0);
                case 3:
                    return new Vect(0, (movevec.y > 0 ? 1 : -1), 0);
                case 2:
                    return new Vect((movevec.x > 0 ? 1 : -1), 0, 0);
                case 4:
                    return new Vect((movevec.x > 0 ? 1 : -1), 0, 0);
                default:
                    return Vect.zero;
            }
        }


        /// <summary>
        /// Projects the ball onto the given cushion line, using the same numbering as
        /// GetBallVeryCloseCushionFromInitialPos: 1 is +x, 3 is -x, 2 is -y and 4 is +y.
        /// </summary>
        public static Vect GetNearestCushionPos(int cushionId, Vect ballpos) {
            var gamerule = GameManager.Instant.GetBordesType();
            double initialBallPosX = gamerule.border[0].r1.x;
            double initialBallPosY = gamerule.border[0].r1.y;
            switch (cushionId) {
                case 1:
                    return new Vect(initialBallPosX, ballpos.y, 0);
                case 3:
                    return new Vect(-initialBallPosX, ballpos.y, 0);
                case 2:
                    return new Vect(ballpos.x, -initialBallPosY, 0);
                case 4:
                    return new Vect(ballpos.x, initialBallPosY, 0);
                default:
                    return Vect.zero;
            }
        }


		public void SetNarration(NARRATION type, bool resetprev = false) {
			_narrationTypePending = type;
			_narrationResetPrev = resetprev;
        }


        /// <summary>
        /// Per-frame geometry check called from Update. It returns at once after a three-cushion
        /// score, which also leaves _lastCueballPos unchanged for that frame.
        /// </summary>
        public void CheckBallPositions(float fElapsed) {		
		
			if (Is3CushionScored ()) {
				return;
			}

			// The cue ball is used without a null check; Update only calls this after _cueBallId
			// is set.
			BallType cueBall = GetCueBall ();
			BallType targetBall = GetTargetBall ();

			if (targetBall != null) {
				_cueball2target.Set (cueBall, targetBall);
				// The cue-to-target tracker only advances while the shot is unscored and no foul
				// has happened. A changed narration is dropped if it is CAN_COLLIDE_SLOW before 3
				// seconds of rolling, or CAN_COLLIDE while the target has not been kissed.
				if (!IsScored () && !_rivalCueballHit) {
					_cueball2target.Update (fElapsed);

					NARRATION nar = _cueball2target.GetNarration ();
					if (_cueball2target.IsNarrationChanged () && nar != NARRATION.NONE) {
						bool noNeedToShow = 
							(nar == NARRATION.CAN_COLLIDE_SLOW && _rollTimer < 3.0f)
							|| (nar == NARRATION.CAN_COLLIDE && _targetBallKissCount == 0);
						
						if (!noNeedToShow) {
							SetNarration (nar);
						}
					}

					// 뽀뽀 관련
					if (_targetBallKissCount == 1) {
						if (_cueBallKissed || _targetBallKissed || _noneCueballKissed) {
							if (_cueball2target.IsMeetFlagChanged () && !_cueball2target.CanMeet ()) {
								SetNarration (NARRATION.TARGETKISSEDAWAY);
							} else if (_cueball2target.GetSourceSpeed () > 1.0) {
								SetNarration (NARRATION.TARGETKISSED);
							}
						}
					}
				}

				// 4볼 게임의 경우 수구와 상대방 수구 관련 상태 표시
				if (Is4BallGameMode () && !_rivalCueballHit) {
					CheckCueBallFoul (cueBall, fElapsed);
				}
			} else {		// 뱅크샷이고 타켓볼이 없는 경우!

				// Reached when nothing has been hit yet. This branch only runs after more than two
				// bank cushions, and only when the two other balls lie within six BALL_CUSHION3_D
				// of each other.
				if (_bankCount > 2) {
					// 3,4번 게임에서 타겟볼이 어떤 볼인지 알 수 없기 때문에
					BallType another1 = GameManager.Instant.GetBall (GetTargetBallId (1));
					BallType another2 = GameManager.Instant.GetBall (GetTargetBallId (2));
					var dist = Vect.Distance (another1.r, another2.r);
					if (dist < BallPoolDef.BALL_CUSHION3_D () * 6) {
						double L1 = 0, L2 = 0;
						// Intersects the line between the two other balls with the line from the
						// cue ball's current position to its previous one. L2 must lie between 1
						// and 2. L1 within 0..1 puts the crossing between the two balls, which
						// leads to the near-miss or miss checks; outside that range it is an
						// outside miss.
						if (Vect.lineIntersect2Dim (another1.r, another2.r, cueBall.r, _lastCueballPos, ref L1, ref L2)) {
							if (L2 > 1.0 && L2 < 2.0) {	// 너무 멀리 떨어지면 무시하자
								if (L1 >= 0 && L1 <= 1) {
									Vect a1 = Vect.vec_diff (cueBall.r, another1.r);
									Vect a2 = Vect.vec_diff (cueBall.r, another2.r);

									var nearDist = Mathf.Min ((float)Vect.vec_abs (a1), (float)Vect.vec_abs (a2));
									if (nearDist < TwoBallTopology.NEAR_MISS_THRESHOLD) {
										SetNarration (NARRATION.BANK3_INTERSECT_NEAR_MISS);
									} else {
										SetNarration (NARRATION.BANK3_INTERSECT_MISS);
									}
								} else {
									SetNarration (NARRATION.BANK3_OUTSIDE_MISS);
								}
							}
						}
					}
				}
			}

			// Recorded on every call that gets this far, including frames with no target ball.
			_lastCueballPos.Set (cueBall.r.x, cueBall.r.y, cueBall.r.z);
		}


        /// <summary>
        /// Four-ball only. Advances the cue-to-rival tracker and tells it when the target is
        /// predicted to be reached first: the target tracker predicts a collision, and either no
        /// rival collision is predicted or the target collision time is earlier.
        /// </summary>
        private void CheckCueBallFoul(BallType cueBall, float fElapsed) {
			
			BallType rivalCueBall = GetRivalCueBall ();

			if (rivalCueBall != null) {
				
				if (_cueBallKissed || _rivalCueBallKissed) {
					// Must run before Set and Update so the tracker sees this frame's kiss.
					_cueball2rivalcueball.SetBallKissed ();   // _cueball2target에서 이미 설정한 경우
				}

				_cueball2rivalcueball.Set (cueBall, rivalCueBall);
				_cueball2rivalcueball.Update (fElapsed);

				bool willMeetTarget = _cueball2target.WillCollideEachOther () &&
					(!_cueball2rivalcueball.WillCollideEachOther () || _cueball2target.GetCollisionTime () < _cueball2rivalcueball.GetCollisionTime ());                

				if (willMeetTarget) {
					// 타겟볼을 우선 충돌한다면 수구움직임을 분석할시 나중에 나아갈것으로 보고 충돌시간을 +로 설정
					_cueball2rivalcueball.SetTargetBallMeetFirst ();
				}
			
				NARRATION nar = _cueball2rivalcueball.GetNarration ();
				if (nar != NARRATION.NONE) {
					if (_cueball2rivalcueball.IsNarrationChanged () || _cueball2rivalcueball.WillCollideEachOther ()) {
                        // A changed or collision-predicting narration is passed on, but
                        // CAN_BECOME_FOUL only when the balls are within four BALL_CUSHION3_D of
                        // each other.
                        if(nar != NARRATION.CAN_BECOME_FOUL || _cueball2rivalcueball.GetDistance () < BallPoolDef.BALL_CUSHION3_D() * 4) {
						    SetNarration (nar);
						}
					}
				}

				// KISS_SAVE_FOUL is used when a kiss turns a predicted collision with the rival
				// cue ball into no meeting.
				if (_cueball2rivalcueball.IsMeetFlagChanged()) {
					if (_cueball2rivalcueball.IsBallKissed() &&
						!_cueball2rivalcueball.CanMeet () &&
						_cueball2rivalcueball.IsLastWillCollideEachOther ()) {
						SetNarration (NARRATION.KISS_SAVE_FOUL);
					}
				}
			}
		}


        public void CheckCutShot(Event3Cushion lastWallEvt) {		// 레일에 닿으므로 공 회전 방향입력

			// Does nothing if the first wall rotation already marked reverse spin or IsBankShot is
			// true. It then compares the previous linked event's rotation with this wall event's
			// rotation, and a change is a candidate cut shot.
			if (_isReverseSpin || IsBankShot ())
				return;

			// 첫번째 레일에 맞는 방향이 마지막 레일에 닿는 방향과 다르면 기리까시
			Event3Cushion firstEvt = lastWallEvt.linkedEvent;			

			if (firstEvt != null) {				
				if (firstEvt.eventType == (int)EVENT_TYPE.COLLISION) {
					if (firstEvt.rotation != lastWallEvt.rotation) {

						int cushionId = PatternDef.getCushionIdFromWallId(lastWallEvt.colliWallId);					

						if (PatternDef.isShortCushion(cushionId)) {
							_isCutShot = true;
							Debug.Log(string.Format("단축 비껴치기 (기리까시)를 시도하나요..."));
						} else {

							// _hitCushions[0] is the current cushion here, because this runs when
							// the list holds one entry. inangle is the arcsine of the 2D cross
							// product of the cue direction and the cushion vector, and outangle is
							// the arccosine of their dot product. For example, direction (0.6,
							// 0.8) on cushion 1 gives vector (0, 1), a cross of 0.6 and a dot of
							// 0.8, so both angles are about 36.9 degrees.
							Vect inv = GetCushionVector((int)_hitCushions[0], _cueBallDir);
							float inangle = (Mathf.Rad2Deg)* Mathf.Asin((float)(_cueBallDir.x * inv.y - _cueBallDir.y * inv.x));
							float outangle = (Mathf.Rad2Deg) * Mathf.Acos((float)(_cueBallDir.x * inv.x + _cueBallDir.y * inv.y));
							// The sign of inangle is flipped for clockwise turns; a cut needs a
							// positive result and outangle above 15 degrees.
							float cutangle = (lastWallEvt.rotation == ROTATIONTYPE.ROTATE_CW) ? -inangle : inangle;

							if (cutangle > 0 && Mathf.Abs(outangle) > 15) {
								_isCutShot = true;
								Debug.Log(string.Format("장축 비껴치기 (기리까시)를 시도하나요..."));
							}
						}
					}
				}
			}
		}


        /// <summary>
        /// Starts the shot record from the INIT event: cue id, side spin, direction and follow/draw
        /// flags.
        /// </summary>
        public void OnInitBall(Event3Cushion evt) {
			
			_cueBallId = evt.sourceBallId;
			_spinRotation = evt.spinX > 0 ? SPINTYPE.LEFT : (evt.spinX < 0 ? SPINTYPE.RIGHT : SPINTYPE.NONE);
			
			_cueBallDir = evt.srcBallVel; 

            // 진행샷, 스톱샷, 끌어치기
            var maxSpinY = BallSpinUI.GetSpinMaxY ();
            // spinY is scaled by the UI maximum. A ratio of -0.8 or less marks a follow shot and
            // 0.8 or more a draw shot; for example, -0.9 of the maximum counts as follow.
            _isFollowShot = ((evt.spinY / maxSpinY) <= -0.8f);
			_isDrawShot = ((evt.spinY / maxSpinY) >= 0.8f);
		}


		// 그랜드 회전
		public void CheckGrandShot() {

			// Runs when the second ball is hit. More than six cushions is always grand. Otherwise,
			// grand also needs the first short cushion and its opposite (2 and 4) to both be hit,
			// at least four cushions, and the second ball to have started within 0.438 of that
			// first short cushion's line. For example, with border y 1.42 and cushion 2, a start
			// at y -1.1 gives 0.32.
			if (_firstHitBallId == -1 || _targetHitBallId == -1)
				return;

			if (_hitCushions.Count > 6) {
				_isGrandShot = true;		// 6쿠션 초과면 그랜드
			} else { 
				int shortcushionid = GetFirstHitShortCushionId();
				if (shortcushionid != -1) {
					if (CheckCushionHit (shortcushionid == 2 ? 4 : 2)) {
						
						float distdiff;
						BordersType gamerule = GameManager.Instant.GetBordesType();

						if (shortcushionid == 2) {
							distdiff = Mathf.Abs ((float)(_initialBallPos [_targetHitBallId].y - (-gamerule.border [0].r1.y)));
						} else {
							distdiff = Mathf.Abs ((float)(_initialBallPos [_targetHitBallId].y - (+gamerule.border [0].r1.y)));
						}
						
						if (distdiff < 0.438f && _hitCushions.Count >= 4) {
							_isGrandShot = true;
						}
					}
				}
			}
		}


        /// <summary>
        /// Four-ball end analysis of the resting layout. It works from the rival's side
        /// (turnOverCue) when MatchHelper reports a turn-over match, the rival cue ball is in play,
        /// and the shot did not succeed. Blocked lines to both object balls, or the rival ball
        /// sitting on the line between them, give a foul narration; a ball resting near a cushion
        /// gives none; otherwise a hard-shot test runs.
        /// </summary>
        public void OnEnd() {
			
			if (Is4BallGameMode ()) {				
				// 수구가 점수와 상관없이 마지막에 놓여있는 경우를 분석
				BallType rivalCueBall = GetRivalCueBall ();
				bool turnOverCue = MatchHelper.hasTurnOverMatch () && (rivalCueBall != null) && (IsScored () == false || _rivalCueballHit);
				// (1,1,0) only stands in for the rival position when the rival ball is absent, in
				// which case turnOverCue is false and it serves as the blocking ball.
				Vect cur = (rivalCueBall != null) ? rivalCueBall.r : new Vect(1,1,0);
				Vect target1 = GameManager.Instant.GetBall (GetTargetBallId (1)).r;
				Vect target2 = GameManager.Instant.GetBall (GetTargetBallId (2)).r;

				Vect lastMe = (turnOverCue == false) ? GetCueBall ().r : cur;
				Vect lastRival = (turnOverCue == false) ? cur : GetCueBall ().r;

				bool iscueballblocked = Vect.CheckBallRayBlockedByBall(lastMe, target1, lastRival, BallPoolDef.BALL_CUSHION3_R());
				bool iscueballblocked2 = Vect.CheckBallRayBlockedByBall(lastMe, target2, lastRival, BallPoolDef.BALL_CUSHION3_R());
				bool isbanktargethit1 = Vect.GetSidesBallRayBlockedByBall(target1, target2, 0, lastRival, BallPoolDef.BALL_CUSHION3_R()) > 0;

				if (iscueballblocked && iscueballblocked2 || isbanktargethit1) {
					// 끊겨 쳤어요 
					SetNarration (turnOverCue == false ? NARRATION.FOUL_LEFT1 : NARRATION.FOUL_RIGHT1);
				} else {
					if (BallCushionUtil.CheckBallIsNearCushion (lastMe, BallPoolDef.BALL_CUSHION3_R () * 1.3f)) {
						// 쿠션에 붙었어요
					} else {
						// 어려운 공
						double dist1 = Vect.Distance (lastMe, target1);
						double dist2 = Vect.Distance (lastMe, target2);
						double diff = dist1 - dist2;

						// target1 is treated as the first ball only if it is nearer and its path
						// is not blocked; otherwise target2 is.
						bool isfirstnearestball = diff < 0 && !iscueballblocked;
						Vect first = isfirstnearestball ? target1 : target2;
						Vect second = isfirstnearestball ? target2 : target1;
						double dist = isfirstnearestball ? dist1 : dist2;
						double shootangle = Vect.ComputeAngleBAC (first, lastMe, second);
						// A hard shot needs the angle at the shooter under 145 degrees, the first
						// ball within 10 BALL_CUSHION3_D, and either the object balls within 4
						// BALL_CUSHION3_D or a wide angle above 115 with them within 10 and the
						// first ball beyond 2.
						if (Mathf.Abs ((float)shootangle) < 145f && dist < BallPoolDef.BALL_CUSHION3_D () * 10) {

							float distOtherTwoBall = (float)Vect.Distance (target1, target2);
							if (Mathf.Abs (distOtherTwoBall) < BallPoolDef.BALL_CUSHION3_D () * 4
								|| (Mathf.Abs ((float)shootangle) > 115f 
									&& distOtherTwoBall < BallPoolDef.BALL_CUSHION3_D () * 10
									&& dist > BallPoolDef.BALL_CUSHION3_D ()*2)) {
								SetNarration (turnOverCue == false ? NARRATION.HARD_SHOT_LEFT1 : NARRATION.HARD_SHOT_RIGHT1);
							}
						}
					}
				}                
			}

			// Runs in every mode: a success extends the streak and anything else resets it to 0.
			if (IsScored() && !_rivalCueballHit) {
				_streakCount++;
			} else {
				_streakCount = 0;
			}
		}


		/// <summary>
		/// Checks whether the hit ball started near a cushion: within 1.5 BALL_CUSHION3_D for an
		/// already-known kiss, or within 1.5 BALL_CUSHION3_R for a first try. A first try is
		/// accepted at once when the source turns more than 150 degrees or the target leaves at
		/// under a tenth of the source speed. Otherwise, an early event (under 0.2 s roll) is
		/// accepted only if every earlier linked event is INIT.
		/// </summary>
		public bool CheckEventIsTryKissshot(Event3Cushion evt, bool knownaskissed) {

			var borders = GameManager.Instant.GetBordesType ();
			double initialBallPosX = borders.border [0].r1.x;
			double initialBallPosY = borders.border [0].r1.y;
			double distX = initialBallPosX - Mathf.Abs ((float)_initialBallPos[evt.colliBallId].x);
			double distY = initialBallPosY - Mathf.Abs ((float)_initialBallPos[evt.colliBallId].y);

			bool isKissToKnownShot = knownaskissed && ((distX < BallPoolDef.BALL_CUSHION3_D () * 1.5) || (distY < BallPoolDef.BALL_CUSHION3_D () * 1.5));
			bool isTryKissShot = !knownaskissed && ((distX < BallPoolDef.BALL_CUSHION3_R () * 1.5) || (distY < BallPoolDef.BALL_CUSHION3_R () * 1.5));
			if (isKissToKnownShot || isTryKissShot) {

				if (isTryKissShot) {
					double turnAngle = evt.GetSourceDirAngleChange();
					if (Mathf.Abs((float)turnAngle) > 150f || evt.GetTargetSpeed() < evt.GetSourceSpeed() / 10) {
						return true;
					}
				}

				if (evt.GetRollTime () < 0.2f) {
					Event3Cushion bottomEvt = evt.linkedEvent;

					// 한 이벤트에서 3개의 공이 연속적으로 롤하여 이벤트가 분리되는데..
					// 이럴 경우 같은 충돌 이벤트가 있다면 한단계 뛰어 넘어야
					if (bottomEvt.eventType == evt.eventType && bottomEvt.colliBallId == evt.colliBallId) {
						bottomEvt = bottomEvt.linkedEvent;
					}

					while (bottomEvt != null) {
						if (bottomEvt.eventType != (int)EVENT_TYPE.INIT) {
							return false;
						}
						bottomEvt = bottomEvt.linkedEvent;
					}
					return true;
				}
			}
			return false;
		}

        public void OnBallCollision(Event3Cushion evt) {
			
			// Mutates the event so the cue ball is always the source; later handlers and the rest
			// of this method rely on that order.
			if ( evt.colliBallId == _cueBallId ) {
				// swap
				int temp = evt.sourceBallId;
				evt.sourceBallId = evt.colliBallId;
				evt.colliBallId = temp;
			}
			
			if (evt.sourceBallId == _cueBallId) {

				if (Is4BallGameMode ()) {
					// 내수구가 상대방 수구를 맞춘 경우
					if (evt.colliBallId == GetRivalCueBallId ()) {						
						_rivalCueballHit = true;
						SetNarration (NARRATION.FOUL);
					}
				}

				// Several narrations can follow in this branch, and each replaces the last; for
				// example, ULTRA_THIN is overwritten if TRYKISSSHOT or TOO_THIN is set afterwards.
				if (_firstHitBallId == -1) {

					if (evt.GetCollapseAngle () > 80) {
						SetNarration (NARRATION.ULTRA_THIN);
					}

					_firstHitBallId = evt.colliBallId;

					if (CheckEventIsTryKissshot (evt, false)) {
						SetNarration (NARRATION.TRYKISSSHOT);
						_isKissShot = true;
					}

					// "시도"하는 경우, 
					// 1. 첫번째 맞은 공이 가장 가까운 쿠션에 있고,
					// 2. 세번째 쿠션을 닿기전에 해당 공을 맞은 경우,
					// 3. 뱅크샷이 아닌 경우 무료 3구시도시는 시도로 치지 않는다.
					if (_bankCount < 3 && _nearestCushionBallId == evt.colliBallId && evt.linkedEvent != null) {
						if (evt.rotation != evt.linkedEvent.rotation) {		// 다른 회전방향이면 틱리 또는 플레이트
							if (_spinRotation == SPINTYPE.NONE || _spinRotation == (SPINTYPE)evt.linkedEvent.rotation) {
								_triedPattern = _3CUSHION_PATTERN.TICKY;
							} else {
								_triedPattern = _3CUSHION_PATTERN.PLATE;
							}
						} else {											// 같은 회전방향이면 레일뱅크
							if (_isReverseSpin && _bankCount > 1) {
								_triedPattern = _3CUSHION_PATTERN.RAILBANK;
							} else {
								_triedPattern = _3CUSHION_PATTERN.PLATE;
							}
						}
						Debug.Log(string.Format("{0} 시도하는 군요", Cushion3PatternName.GetName(_triedPattern)));
						if (_triedPattern == _3CUSHION_PATTERN.TICKY || _triedPattern == _3CUSHION_PATTERN.PLATE) {
							if (evt.GetCollapseAngle () > 80) {
								SetNarration (NARRATION.TOO_THIN);
							}
						} else if (_triedPattern == _3CUSHION_PATTERN.RAILBANK) {
							if (evt.GetCollapseAngle () < 30) {
								SetNarration (NARRATION.TOO_THICK);
							}
						}
					}
				} 
				else if (_firstHitBallId == evt.colliBallId) {              // 제1공 쫑!
                    // The count and narration are skipped after a score or foul, but
                    // _cueBallKissed is still set so CheckBallPositions sees the contact this
                    // frame.
                    if (!IsScored() && !_rivalCueballHit) {
						_firstBallKissCount++;
						if (_firstBallKissCount == 1) {
							if (CheckEventIsTryKissshot (evt, true)) {
								SetNarration (NARRATION.TRYKISSSHOT);
								_isKissShot = true;
							} else if (_cueball2target.CanMeet () || _rollTimer < 2.0f) {
								SetNarration (NARRATION.FIRSTHITBALL_KISS1);
							}
						}
					}          
                    _cueBallKissed = true;
                    Debug.Log(string.Format("First Hit ball 쫑 횟수 {0}", _firstBallKissCount));
                }
				else if (_targetHitBallId == -1) {

					_targetHitBallId = evt.colliBallId;

					CheckGrandShot ();                    

					// Narrations are checked in order: too few cushions, target kiss, first-ball
					// kiss, grand, thin contact, nice. All except SCORENARROWLY pass resetprev as
					// true.
					if (!_rivalCueballHit) {
						if (Is3CushionGameMode () && _wallHitCount < 3) {
							SetNarration (NARRATION.NOTSCORED_HIT, true);                            
						} else if (_targetBallKissCount > 0) {
							SetNarration (_isKissShot ? NARRATION.SCOREDKISS_TRY : NARRATION.SCOREDKISS, true);
						} else if (_firstBallKissCount > 0) {
							SetNarration (_isKissShot ? NARRATION.SCOREDKISS_TRY : NARRATION.SCOREDTARGETKISS, true);
						} else if (IsGrandRotation ()) {
							SetNarration(NARRATION.SCOREDGRANDROTATION, true);
						} else if (evt.GetCollapseAngle () > 80) {
							SetNarration (NARRATION.SCORENARROWLY);
						} else {
							SetNarration (NARRATION.SCOREDNICE, true);
						}
                    }
                }
			}
			else {
				
				// A collision between two non-cue balls.
				_noneCueballKissed = true;

				if (Is4BallGameMode ()) {
					int rivalBallId = GetRivalCueBallId ();
					_rivalCueBallKissed = (evt.sourceBallId == rivalBallId || evt.colliBallId == rivalBallId);
				}

				// 타겟볼과 관련 있는 이벤트인 경우에
				int targetBallId = GetTargetBallId (0);
				if (!IsScored () && !_rivalCueballHit) {
					if (evt.sourceBallId == targetBallId || evt.colliBallId == targetBallId) {
						_targetBallKissCount++;
						_targetBallKissed = true;
					}
				}
			}
		}


        public void OnWallCollision(Event3Cushion evt) {
			
			// Only cue-ball wall events count. A repeat hit on the same cushion is not appended,
			// but the bank and wall counters below still grow; for example, two touches on cushion
			// 1 leave [1] with _wallHitCount 2.
			if (evt.sourceBallId == _cueBallId) {
				UpdateFirstWallRotation (evt.rotation);
				int cushionId = PatternDef.getCushionIdFromWallId (evt.colliWallId);
				if (_hitCushions.Count == 0 || (int)_hitCushions [_hitCushions.Count - 1] != cushionId) {
					_hitCushions.Add (cushionId);
					UpdateWallRotation ();
				}
				// Also reruns on repeat hits of that first cushion, since the count stays 1.
				// CheckCutShot runs before this event is added to _bankCount.
				if (_hitCushions.Count == 1) {
					// 레일에 닿으므로 입력
					CheckCutShot (evt);

					int nearestBall = GetNearestInitialBallFromCollPos (evt.sourceBallPos, evt.srcBallVel, cushionId);
					if (nearestBall != -1) {
						_nearestCushionBallId = nearestBall;
						_nearestCushionId = cushionId;
					}
				}
				if (_firstHitBallId == -1) {
					_bankCount++;
				}
				if (_targetHitBallId == -1) {      // a 공을 맞기전까지
					_wallHitCount++;
				}
			}
		}


        /// <summary>
        /// Unknown event types are ignored, but _lastEventId is still updated.
        /// </summary>
        public bool ProcessEvent(Event3Cushion evt) {
			switch (evt.eventType) {				
				case (int)EVENT_TYPE.INIT:
					OnInitBall (evt);
					break;
				case (int)EVENT_TYPE.COLLISION:
					OnBallCollision (evt);
					break;
				case (int)EVENT_TYPE.CUSHION:
					OnWallCollision (evt);
					break;
			}

			_lastEventId = evt.eventId;
			return (_targetHitBallId == -1);	// 타겟볼 점수가 나지 않았다면 계속 루프
		}

		/// <summary>
		/// Stores the roll time and clears the kiss flags, so kisses recorded by OnBallCollision
		/// are seen only by the checks that run before the next call here.
		/// </summary>
		public void BeforeUpdate(float currentTimer) {
			SetTimer (currentTimer);

            _cueBallKissed = false;
            _targetBallKissed = false;
            _rivalCueBallKissed = false;
            _noneCueballKissed = false;
        }

		public void Update(float fElapsed) {

			if (_cueBallId != -1) {
				// Live position checks run in four-ball mode always, but in three-cushion mode
				// only once three cushions are counted.
				if (Is4BallGameMode () || _wallHitCount >= 3) {
					CheckBallPositions (fElapsed);
				}
			}

			// DOT3 is set after 3 seconds of rolling when the target can no longer be met, the
			// rival cue ball can, and the cue ball is slower than 1.0.
			if (_rollTimer > 3.0f) {
				if (_cueball2target.CanMeet () == false) {
					if (_cueball2rivalcueball.CanMeet () == true) {
						if (_cueball2target.GetSourceSpeed () < 1.0f) {
							SetNarration (NARRATION.DOT3);
						}
					}
				}
			}
		}
    }


    public class Cushion3PatternName
    {
        public static Hashtable _patternNameMap = null;
        public static Hashtable _patternTagMap = null;        

        public Cushion3PatternName() {

		}

		/// <summary>
		/// The map is built on the first call with the localized strings of that moment and then
		/// reused; types missing from it return "NONE".
		/// </summary>
		public static string GetName(_3CUSHION_PATTERN type) {

			if (_patternNameMap == null) {
				_patternNameMap = new Hashtable();
				_patternNameMap.Add (_3CUSHION_PATTERN.NONE, Localization.Get ("11100086"));		// 없음
				_patternNameMap.Add (_3CUSHION_PATTERN.OUTSHORT, Localization.Get ("11100070"));	// 단쿠션 아웃
				_patternNameMap.Add (_3CUSHION_PATTERN.OUTLONG, Localization.Get ("11100071"));		// 장쿠션 아웃
				_patternNameMap.Add (_3CUSHION_PATTERN.OUTLONG2, Localization.Get ("11100072"));	// 장쿠션 강제 아웃
				_patternNameMap.Add (_3CUSHION_PATTERN.INLONG, Localization.Get ("11100073"));		// 장쿠션 -> 입구면
				_patternNameMap.Add (_3CUSHION_PATTERN.CUT, Localization.Get ("11100074"));			// 장쿠션 비껴치기
				_patternNameMap.Add (_3CUSHION_PATTERN.TICKY, Localization.Get ("11100075"));		// 틱리
				_patternNameMap.Add (_3CUSHION_PATTERN.RAILBANK, Localization.Get ("11100076"));		// 레일뱅크
				_patternNameMap.Add (_3CUSHION_PATTERN.PLATE, Localization.Get ("11100077"));		// 플레이트
				_patternNameMap.Add (_3CUSHION_PATTERN.BANK1, Localization.Get ("11100078"));		// 1쿠션
				_patternNameMap.Add (_3CUSHION_PATTERN.BANK2, Localization.Get ("11100079"));		// 2쿠션
				_patternNameMap.Add (_3CUSHION_PATTERN.BANK3, Localization.Get ("11100080"));		// 마주보는 쿠션
				_patternNameMap.Add (_3CUSHION_PATTERN.GRAND, Localization.Get ("11100082"));		// 그랜드
				_patternNameMap.Add (_3CUSHION_PATTERN.REVERSE, Localization.Get ("11100083"));		// 역회전
				_patternNameMap.Add (_3CUSHION_PATTERN.DOUBLERAIL, Localization.Get ("11100084"));
				_patternNameMap.Add (_3CUSHION_PATTERN.DOUBLE, Localization.Get ("11100085"));
			}

			if (_patternNameMap.ContainsKey (type))
				return _patternNameMap[type].ToString();
			return "NONE";
		}

		/// <summary>
		/// Tags are fixed lowercase strings; a type missing from the map returns uppercase "NONE",
		/// unlike the "none" tag of the NONE entry.
		/// </summary>
		public static string GetTag(_3CUSHION_PATTERN type) {

			if (_patternTagMap == null) {
				_patternTagMap = new Hashtable();
				_patternTagMap.Add (_3CUSHION_PATTERN.NONE, "none");
				_patternTagMap.Add (_3CUSHION_PATTERN.OUTSHORT, "outshort");		// 단쿠션 아웃
				_patternTagMap.Add (_3CUSHION_PATTERN.OUTLONG, "outlong");		// 장쿠션 아웃
				_patternTagMap.Add (_3CUSHION_PATTERN.OUTLONG2, "outlong2");		// 장쿠션 강제 아웃
				_patternTagMap.Add (_3CUSHION_PATTERN.INLONG, "inlong");		// 장쿠션 -> 입구면
				_patternTagMap.Add (_3CUSHION_PATTERN.CUT, "cut");			// 장쿠션 비껴치기
				_patternTagMap.Add (_3CUSHION_PATTERN.TICKY, "ticky");		// 틱리
				_patternTagMap.Add (_3CUSHION_PATTERN.RAILBANK, "railbank");		// 레일뱅크
				_patternTagMap.Add (_3CUSHION_PATTERN.PLATE, "plate");		// 플레이트
				_patternTagMap.Add (_3CUSHION_PATTERN.BANK1, "bank1");		// 1쿠션
				_patternTagMap.Add (_3CUSHION_PATTERN.BANK2, "bank2");		// 2쿠션
				_patternTagMap.Add (_3CUSHION_PATTERN.BANK3, "bank3");		// 마주보는 쿠션
				_patternTagMap.Add (_3CUSHION_PATTERN.GRAND, "grand");		// 그랜드
				_patternTagMap.Add (_3CUSHION_PATTERN.REVERSE, "reverse");		// 역회전
				_patternTagMap.Add (_3CUSHION_PATTERN.DOUBLERAIL, "doublerail");
				_patternTagMap.Add (_3CUSHION_PATTERN.DOUBLE, "double");
			}

			if (_patternTagMap.ContainsKey (type))
				return _patternTagMap[type].ToString();
			return "NONE";
		}
    }
}
