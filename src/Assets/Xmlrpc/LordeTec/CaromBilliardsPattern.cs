/*
 * Tracks one three-cushion carom shot from start to stop. Each frame it reads the physics event
 * list, feeds new events to a CaromEventAnalData analyser, matches the event sequence against a
 * table of cushion-order patterns, and turns the analyser's pending narration requests into timed
 * on-screen messages. Start builds the 80-entry pattern table if it is missing, resets state and
 * sets the running flag. Update then advances a roll timer, analyses events and shows any
 * narration that is due, and Stop calls the analyser's OnEnd and forces out the last narration.
 * The query methods (names, tags, candidates, card-mode pattern) read the kept match type together
 * with the analyser's bank count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LordeTec
{
	public class CaromBilliardsPattern
	{
		/// <summary>
		/// Holds PatternDef entries. When several entries match in one pass of
		/// Update3CushionPattern, the later one wins, because that loop does not stop at the first
		/// hit.
		/// </summary>
		System.Collections.ArrayList _patterns;
		PatternDef _matchedPattern;
		/// <summary>
		/// Stays NONE until a pattern is accepted. While it holds any other value,
		/// Update3CushionPattern returns at once, so the accepted match is kept for the rest of the
		/// shot.
		/// </summary>
		_3CUSHION_PATTERN _matchedPatternType = _3CUSHION_PATTERN.NONE;

		/// <summary>
		/// The shot analyser. It owns event progress, bank and wall counts, shot flags, the streak
		/// count and the pending narration request this class consumes.
		/// </summary>
		CaromEventAnalData _caromEventAnalData = new CaromEventAnalData();

		/// <summary>
		/// Always also present in _narrationHistory, because it is set only right after being added
		/// there, and it is removed from the history only at the moment it is cleared.
		/// </summary>
		private Narration _currentNarration;
		/// <summary>
		/// IsNarrationExists checks this list, so a type already queued this shot is not queued
		/// again, unless a resetprev call removed it before it was shown.
		/// </summary>
		private List<Narration> _narrationHistory = new List<Narration>();
		/// <summary>
		/// These three fields hold the last shown message, its time and its face. ShowBallNarration
		/// uses them to merge two messages shown within half a second.
		/// </summary>
		private string _lastNarrationMessage;
		private float _lastNarrationDispTime;
		private NotifyDisplayUI.NarrationType _lastNarrationFaceType;

		private bool _isRunning;
		/// <summary>
		/// Seconds since Start, summed from Update's fElapsed. It is passed to the analyser and to
		/// Narration.CheckExtendTime.
		/// </summary>
		private float _rollTimer;


		public void Start()
		{

			// The pattern table is built once and reused by later shots. Reset below walks it, so
			// it must exist first.
			if(_patterns == null)
				Build3CushionPatterns();

			BallCushionUtil.Reset();					

			Reset();
			_caromEventAnalData.Init();

			// Update does nothing until this flag is set, and Stop acts only while it is set.
			_isRunning = true;
			_rollTimer = 0f;
		}

		public void Stop()
		{
			// Prevents a second Stop from running OnEnd and the forced narration again.
			if(_isRunning == true)
			{
				_caromEventAnalData.OnEnd();
				// Applies any request raised by OnEnd, so the forced ShowNarration below can
				// display it.
				UpdatePendingNarration();

				_isRunning = false;
				ShowNarration(true);
			}
		}

		public int GetWallHitCount()
		{
			return _caromEventAnalData._wallHitCount;
		}

		public int GetBankCount()
		{
			return _caromEventAnalData._bankCount;
		}

		public int GetFirstHitBallId()
		{
			return _caromEventAnalData._firstHitBallId;
		}

		public bool IsScored()
		{
			return _caromEventAnalData.IsSuccess();
		}

		public bool IsShot(string shottype)
		{
			// Maps five fixed shot names to analyser flags. Any other name, including a pattern
			// tag, gives false.
			return (((shottype.Equals("drawshot") && _caromEventAnalData._isDrawShot) || 
					(shottype.Equals("followshot") && _caromEventAnalData._isFollowShot) ||
					(shottype.Equals("cutshot") && _caromEventAnalData._isCutShot) ||
					(shottype.Equals("kissshot") && _caromEventAnalData._isKissShot) ||
					(shottype.Equals("grandshot") && _caromEventAnalData._isGrandShot)));
		}

		public void BuildPatterns(_3CUSSION_BUILDTYPE type, PatternDef refpattern)
		{
			// A scratch copy reused for every variant. Each Add stores a fresh copy, so later
			// edits to this scratch do not change entries already stored.
			PatternDef pattern = new PatternDef(refpattern);
			// The reference is always stored first. The entry count per call is then 2 for MIRRORX
			// or MIRRORY, 4 for MIRRORXY, 8 for ROTATExMIRRORX and 1 for any other type.
			_patterns.Add(new PatternDef(refpattern)); 

			switch (type)
			{
			case _3CUSSION_BUILDTYPE.MIRRORX:
			{
				// Only the first four sequence slots are mirrored. A short-cushion id of 2 becomes
				// 4 and any other short-cushion id becomes 2; all other slots are copied.
				for (int idx = 0; idx < 4; idx++)
				{
					if ( PatternDef.isShortCushion(refpattern._sequences[idx]))
					{
						pattern._sequences[idx] = (refpattern._sequences[idx] == 2 ? 4 : 2);
					}
					else
					{
						pattern._sequences[idx] = refpattern._sequences[idx];
					}
				}
				_patterns.Add(new PatternDef(pattern));
				break;
			}

			case _3CUSSION_BUILDTYPE.MIRRORY:
			{
				// Long-cushion ids swap the same way: 1 becomes 3 and any other long-cushion id
				// becomes 1.
				for (int idx = 0; idx < 4; idx++)
				{
					if (PatternDef.isLongCushion(refpattern._sequences[idx]))
					{
						pattern._sequences[idx] = (refpattern._sequences[idx] == 1 ? 3 : 1);
					}
					else
					{
						pattern._sequences[idx] = refpattern._sequences[idx];
					}
				}
				_patterns.Add(new PatternDef(pattern));			
			}				
			break;

			case _3CUSSION_BUILDTYPE.MIRRORXY:
			{
				// The Y mirror is produced and stored first, then mirrored across X in place to
				// give the XY variant.
				for (int idx = 0; idx < 4; idx++)
				{
					if (PatternDef.isLongCushion(refpattern._sequences[idx]))
					{
						pattern._sequences[idx] = (refpattern._sequences[idx] == 1 ? 3 : 1);
					}
					else
					{
						pattern._sequences[idx] = refpattern._sequences[idx];
					}
				}
				_patterns.Add(new PatternDef(pattern));

				// This works on the Y-mirrored scratch, so non-short slots keep their Y-mirrored
				// values; for example, a slot of 1 that became 3 stays 3.
				for (int idx = 0; idx <4 ; idx++)
				{
					if (PatternDef.isShortCushion(pattern._sequences[idx]))
					{
						pattern._sequences[idx] = (pattern._sequences[idx] == 2 ? 4 : 2);
					}
				}	
				_patterns.Add(new PatternDef(pattern)); 

				// The scratch is rebuilt from the reference, so this last variant is the X mirror
				// alone, without the Y swap.
				for (int idx = 0; idx < 4; idx++)
				{
					if (PatternDef.isShortCushion(refpattern._sequences[idx]))
					{
						pattern._sequences[idx] = (refpattern._sequences[idx] == 2 ? 4 : 2);
					}
					else
					{
						pattern._sequences[idx] = refpattern._sequences[idx];
					}
				}
				_patterns.Add(new PatternDef(pattern));
			}
			break;

			case _3CUSSION_BUILDTYPE.ROTATExMIRRORX:
			{
				// Three rotations shift each nonzero id by 1, 2 and 3 through
				// PatternDef.getCushionId, while zero slots are kept. With the reference, this
				// gives four orientations.
				for (int add = 1; add < 4; add++)   
				{
					for (int idx = 0; idx < 4; idx++)
					{
						if (refpattern._sequences[idx] != 0)
						{
							pattern._sequences[idx] = PatternDef.getCushionId(refpattern._sequences[idx] + add);
						}
						else
						{
							pattern._sequences[idx] = refpattern._sequences[idx];
						}
					}
					_patterns.Add(new PatternDef(pattern));
				}

				// Mirrors the caller's refpattern object in place: 1, 3 and 0 stay, 2 becomes 4
				// and any other id becomes 2. Build3CushionPatterns passes a new PatternDef on
				// each call, and the list holds only copies, so no stored entry is this object.
				for (int idx = 0; idx < 4; idx++)
				{
					if (refpattern._sequences[idx] == 1 || refpattern._sequences[idx] == 3 || refpattern._sequences[idx] == 0)
						continue;

					refpattern._sequences[idx] = (refpattern._sequences[idx] == 2 ? 4 : 2);
				}
				_patterns.Add(new PatternDef(refpattern));

				// The same three rotations, now applied to the mirrored reference, complete the
				// eight entries for this type.
				for (int add = 1; add < 4; add++)   
				{
					for (int idx = 0; idx < 4; idx++)
					{
						if (refpattern._sequences[idx] != 0)
						{
							pattern._sequences[idx] = PatternDef.getCushionId(refpattern._sequences[idx] + add);
						}
						else
						{
							pattern._sequences[idx] = refpattern._sequences[idx];
						}
					}
					_patterns.Add(new PatternDef(pattern));
				}
			}
			break;
			}
		}


		/// <summary>
		/// 3쿠션 경우 
		/// </summary>
		private void Build3CushionPatterns()
		{
			// Seven MIRRORXY calls give 4 entries each and six ROTATExMIRRORX calls give 8 each;
			// the MIRRORX and MIRRORY calls give 2 each, for 28 + 48 + 2 + 2 = 80. Call order
			// matters, since later entries win in Update3CushionPattern.
			_patterns = new System.Collections.ArrayList();
			BuildPatterns(_3CUSSION_BUILDTYPE.MIRRORXY, new PatternDef(_3CUSHION_PATTERN.INLONG, 0, 1, 2, 3, 1));
			BuildPatterns(_3CUSSION_BUILDTYPE.MIRRORXY, new PatternDef(_3CUSHION_PATTERN.OUTLONG, 0, 2, 1, 3, 0));
			BuildPatterns(_3CUSSION_BUILDTYPE.MIRRORXY, new PatternDef(_3CUSHION_PATTERN.OUTLONG, 0, 2, 1, 4, 0));
			
			BuildPatterns(_3CUSSION_BUILDTYPE.MIRRORX, new PatternDef(_3CUSHION_PATTERN.OUTLONG2, 0, 2, 4, 2, -1));

			BuildPatterns(_3CUSSION_BUILDTYPE.MIRRORXY, new PatternDef(_3CUSHION_PATTERN.OUTSHORT, 0, 1, 2, 3,  0));

			BuildPatterns(_3CUSSION_BUILDTYPE.MIRRORXY, new PatternDef(_3CUSHION_PATTERN.CUT, 0, 2, 1, 3,    1));
			BuildPatterns(_3CUSSION_BUILDTYPE.MIRRORXY, new PatternDef(_3CUSHION_PATTERN.CUT, 0, 2, 1, 4,    1));
			BuildPatterns(_3CUSSION_BUILDTYPE.ROTATExMIRRORX, new PatternDef(_3CUSHION_PATTERN.TICKY, 1, 0, 1, 2, -1));

			BuildPatterns(_3CUSSION_BUILDTYPE.ROTATExMIRRORX, new PatternDef(_3CUSHION_PATTERN.RAILBANK, 1, 0, 2, 3, -1));
			BuildPatterns(_3CUSSION_BUILDTYPE.ROTATExMIRRORX, new PatternDef(_3CUSHION_PATTERN.RAILBANK, 1, 0, 3, 2, -1));

			BuildPatterns(_3CUSSION_BUILDTYPE.ROTATExMIRRORX, new PatternDef(_3CUSHION_PATTERN.DOUBLERAIL, 0, 1,  2,   1,   -1));
			
			BuildPatterns(_3CUSSION_BUILDTYPE.ROTATExMIRRORX, new PatternDef(_3CUSHION_PATTERN.PLATE, 1, 0, 2,   1,   -1));
			BuildPatterns(_3CUSSION_BUILDTYPE.ROTATExMIRRORX, new PatternDef(_3CUSHION_PATTERN.PLATE, 1, 2, 1,   0,   -1));
			
			BuildPatterns(_3CUSSION_BUILDTYPE.MIRRORXY,    new PatternDef(_3CUSHION_PATTERN.REVERSE, 0, 1, 3, 2,   -1));

			BuildPatterns(_3CUSSION_BUILDTYPE.MIRRORY,    new PatternDef(_3CUSHION_PATTERN.DOUBLE, 0, 1, 3,  1,   -1));
		}


		public void Reset()
		{
			// Clears the per-shot analyser data and each pattern's match progress, so the next
			// shot is matched from scratch.
			_caromEventAnalData.Reset();
			
			foreach (PatternDef pattern in _patterns)
			{
				pattern.Reset();
			}


			_matchedPattern = null;
			_matchedPatternType = _3CUSHION_PATTERN.NONE;

			_currentNarration = null;
			_narrationHistory.Clear();
			_lastNarrationMessage = string.Empty;
			_lastNarrationDispTime = 0f;
			// The display time is back at 0, so ShowBallNarration will not merge the next shot's
			// first message with this shot's text.
			_lastNarrationFaceType = NotifyDisplayUI.NarrationType.Happy;
		}

		public bool IsGrandRotation()
		{
			return _caromEventAnalData._isGrandShot;
		}

		public bool IsNarrationExists(NARRATION type)
		{
			foreach (Narration narration in _narrationHistory)
			{
				if (narration.type == type)
				{
					return true;
				}
			}
			return false;
		}

		private void SetNarration(NARRATION type, bool resetprev = false)
		{
			// With resetprev, an undisplayed current narration is dropped, from the history as
			// well, so its type can be queued again later.
			if(resetprev == true && _currentNarration != null && _currentNarration.displayed == false)
			{
				_narrationHistory.Remove(_currentNarration);
				_currentNarration = null;
			}

			// A type already in the history is ignored, so repeated requests for it during one
			// shot do nothing.
			if(IsNarrationExists(type) == false)
			{
				// The current narration is always in the history, so reaching here means its type
				// differs. The old narration is force-shown, if it still needs display, before
				// being replaced.
				if(_currentNarration != null)
				{
					if(_currentNarration.type != type || _currentNarration.CheckExtendTime(_rollTimer) == true)
						ShowNarration(true);
				}

				if(_currentNarration == null || _currentNarration.type != type)
				{
					// Time.fixedTime is the base from which ShowNarration measures the narration's
					// delay.
					var now = Time.fixedTime;
					_currentNarration = new Narration(type, now);
					_narrationHistory.Add(_currentNarration);
				}
			}
		}

		private void ShowBallNarration(NotifyDisplayUI.NarrationType facetype, string message)
		{
			var now = Time.fixedTime;
			var interval = now - _lastNarrationDispTime;

			// Merging needs all of the following: a different face from last time, a message
			// already shown since Reset, less than 0.5 s since that message, and old text that
			// does not already contain the new text.
			if(_lastNarrationFaceType != facetype && _lastNarrationDispTime > 0f && interval < 0.5f && _lastNarrationMessage.Length > 0 && _lastNarrationMessage.Contains(message) == false)
			{
				// Keeps only the last line, so chained merges stay at two lines. For example,
				// "A\nB" followed by "C" gives "B", an interjection, a newline, then "C".
				string[] resultMessage = _lastNarrationMessage.Split('\n');
				if(resultMessage.Length > 1)
					_lastNarrationMessage = resultMessage[resultMessage.Length - 1];

				string pretext = string.Empty;
				// The first interjection is used when the new face is Best or Good, and the second
				// for any other face.
				if(_lastNarrationFaceType != facetype)
					pretext = (facetype == NotifyDisplayUI.NarrationType.Best || facetype == NotifyDisplayUI.NarrationType.Good) ? "...앗싸!" : "...앗!";

				message = string.Format("{0}{1}\n{2}", _lastNarrationMessage, pretext, message);
			}

			// Stored after merging, so the next call compares against the combined text.
			_lastNarrationFaceType = facetype;
			_lastNarrationMessage = message;
			_lastNarrationDispTime = now;

			NotifyDisplayUI.Instant.ShowBallNarration(facetype, message);
		}

		private void ShowNarration(bool force)
		{
			if (_currentNarration == null || _currentNarration.CheckNeedDisplay() == false)
				return;

			// Holds the time elapsed since the narration was queued. Unforced calls wait until it
			// reaches the narration's own delay.
			float remainTime = Time.fixedTime - _currentNarration.addTime;
			if (!force && remainTime < _currentNarration.GetNarrationDelay())
				return;

			_currentNarration.SetDisplayed(Time.fixedTime);

			// A streak count n above 0 shows as n + 1; for example, _streakCount 2 puts 3 in the
			// suffix, and 0 gives no suffix.
			string streakText = _caromEventAnalData._streakCount > 0 ? string.Format(" ({0}연타)", (_caromEventAnalData._streakCount + 1)) : string.Empty;
			NotifyDisplayUI.NarrationType faceType = Narration.GetNarrationFaceType(_currentNarration.type);
			bool displayNarration = true;
			// In the outside-rail scoring mode with no bank count, the five scoring messages below
			// are suppressed, though their debug logs still run.
			if(MatchHelper.is3CushionOutsideRailScore() == true && _caromEventAnalData._bankCount <= 0)
				displayNarration = false;
			
			// Types without a case show nothing, but they were already marked displayed above.
			switch (_currentNarration.type)
			{
			case NARRATION.CAN_COLLIDE:
				ShowBallNarration(faceType, "됐네요!");
				Debug.Log("아 만나나요... \n");
				break;
			case NARRATION.CAN_COLLIDE_SLOW:
				ShowBallNarration(faceType, "힘! 힘!");
				Debug.Log("아 만나나요... \n");
				break;
			case NARRATION.SHORT_POWER:
				ShowBallNarration(faceType, "좀만 더 힘!");
				Debug.Log("힘이 부족하나요\n");
				break;
			case NARRATION.NEAR_MISS:
				ShowBallNarration(faceType, "앗. 깻잎한장!");
				Debug.Log("아.. 깻잎한장 ...\n");
				break;
			case NARRATION.ENOUGH_MISS:
				ShowBallNarration(faceType, "아까비~!");
				Debug.Log("아.. 아까비... \n");
				break;
			case NARRATION.BANK3_INTERSECT_NEAR_MISS:
				ShowBallNarration(faceType, "너무 아쉽다!");
				Debug.Log("아 그 사이를 참 아쉽네요\n");
				break;
			case NARRATION.BANK3_INTERSECT_MISS:
				ShowBallNarration(faceType, "어떻게 그 사이를...!");
				Debug.Log("아.. 그 사이를 뚫고 지나가네요...\n");
				break;
			case NARRATION.BANK3_OUTSIDE_MISS:
				ShowBallNarration(faceType, "이크크. 바깥쪽이야!");
				Debug.Log("아쉽게도 바깥쪽으로 돌아버리나요..\n");
				break;
			case NARRATION.ULTRA_THIN:
				ShowBallNarration(faceType, "오.. 얇게치기~");
				Debug.Log("초나미\n");
				break;
			case NARRATION.TOO_THICK:
				ShowBallNarration(faceType, "두꺼운데요...");
				Debug.Log("너무 두꺼워\n");
				break;
			case NARRATION.TOO_THIN:
				ShowBallNarration(faceType, "좀 얇은데요~");
				Debug.Log("너무 두꺼워\n");
				break;
			case NARRATION.TRYKISSSHOT:
				ShowBallNarration(faceType, "오..키스를~");
				Debug.Log("쫑다마를 구사하나요\n");
				break;
			case NARRATION.FIRSTHITBALL_KISS1:
				ShowBallNarration(faceType, "아.. 키스~");
				Debug.Log("아... 쫑\n");
				break;
			case NARRATION.NOTSCORED_HIT:
				ShowBallNarration(faceType, "너무 빨라~~");
				Debug.Log("아 너무 빨리 맞아버렸네요.\n");
				break;
			case NARRATION.SCOREDBYTARGETKISS:
				if(displayNarration == true)
					ShowBallNarration(faceType, string.Format("키스가 살려줬네요~~~{0}", streakText));
				Debug.Log("인사해야해요. 이건! 키스 때문에 들어갔다고 봐야겠죠.\n");
				break;	
			case NARRATION.SCOREDBYFIRSTKISS:
				if(displayNarration == true)
					ShowBallNarration(faceType, string.Format("키스! 감솨~{0}", streakText));
				Debug.Log("앗싸 쫑! 감솨해야죠?!\n");
				break;
			case NARRATION.SCOREDGRANDROTATION:
				if(displayNarration == true)
					ShowBallNarration(faceType, "울트라 파워! 지구 한바퀴^^");
				Debug.Log("파워가 대단하네요. 몇 바퀴를 돈거죠.\n");
				break;
			case NARRATION.SCORENARROWLY:
				if(displayNarration == true)
					ShowBallNarration(faceType, string.Format("간신히 스코어 {0}", streakText));
				Debug.Log("간신히 성공했네요.\n");
				break;
			case NARRATION.SCOREDNICE:
				if(displayNarration == true)
					ShowBallNarration(faceType, string.Format("나이스!{0}", streakText));
				Debug.Log("깔끔하게 성공했네요.\n");
				break;
			case NARRATION.TARGETKISSEDAWAY:
				ShowBallNarration(faceType, "아... 키스");
				Debug.Log("아... 목표구가 키스가 나서 도망가나요...\n");
				break;
			case NARRATION.TARGETKISSED:
				ShowBallNarration(faceType, "키스! 글렀네");
				Debug.Log("아... 목표구 쫑\n");
				break;
			case NARRATION.TARGETKISSEDCANFOUL:
				ShowBallNarration(faceType, "이런!");
				break;
			case NARRATION.CAN_BECOME_FOUL:
				ShowBallNarration(faceType, "아... 안돼~");
				Debug.Log("아... 파울이 되나요!\n");
				break;
			case NARRATION.KISS_SAVE_FOUL:
				ShowBallNarration(faceType, "앗싸 키스!");
				Debug.Log("쫑이 살려주나요...\n");
				break;
			case NARRATION.KISS_MAKE_FOUL:
				ShowBallNarration(faceType, "아 키스... 안돼~");
				Debug.Log("쫑때문에... 파울이 되나요~.\n");
				break;
			case NARRATION.SCREAM_NOPOWER:
				ShowBallNarration(faceType, "안돼~~~");
				Debug.Log("힘... 없어라\n");
				break;
			case NARRATION.NEAR_MISS_FOUL:
				ShowBallNarration(faceType, "휴~~~");
				Debug.Log("휴 살았네.\n");
				break;
			case NARRATION.FOUL:
				ShowBallNarration(faceType, "흑! 파울~");
				Debug.Log("파울.\n");
				break;
			case NARRATION.FINISH_ME_GOOD:
				ShowBallNarration(faceType, "오! 이뻐");
				Debug.Log("이쁘게섰네.\n");
				break;
			case NARRATION.FINISH_ME_WORST:
				ShowBallNarration(faceType, "이걸 어찌치나");
				Debug.Log("볼이 최악으로 섰네.\n");
				break;
			case NARRATION.FINISH_RIVAL_GOOD:
				ShowBallNarration(faceType, "이런!");
				Debug.Log("이런!.\n");
				break;
			case NARRATION.FINISH_RIVAL_WORST:
				// Race matches get one text and all other matches get the other.
				if(MatchHelper.isRaceMatch() == true)
					ShowBallNarration(faceType, "헉!");
				else
					ShowBallNarration(faceType, "최고의 방어!");
				Debug.Log("방어라도 해야지.\n");
				break;
			case NARRATION.DOT3:
				ShowBallNarration(faceType, "...");
				break;
			}
		}

		public void Analyse3CushionEvents(float fElapsed, List<Event3Cushion> eventList)
		{
			// The analyser gets the roll timer before any new event is processed.
			CaromEventAnalData caromEventAnalData = _caromEventAnalData;
			caromEventAnalData.BeforeUpdate(_rollTimer);

			// Only events after _lastEventId are read. For example, with _lastEventId 3 and six
			// events, indexes 4 and 5 are handled in order.
			if (caromEventAnalData._lastEventId < eventList.Count)
			{
				for (int i = caromEventAnalData._lastEventId + 1; i < eventList.Count; i++)
				{
					Event3Cushion e = eventList[i];

					// A false result ends this pass, and patterns are not rematched for that
					// event.
					if(caromEventAnalData.ProcessEvent(e) == false)
						break;

					// The whole list is rematched after each accepted event, so a pattern can be
					// found in the middle of the shot.
					Update3CushionPattern(eventList);			
				}
			}

			// The per-frame analyser update runs after the events, and any narration it requests
			// is applied in the same frame.
			caromEventAnalData.Update(fElapsed);
			UpdatePendingNarration();
		}

		public void UpdatePendingNarration()
		{
			if(_caromEventAnalData._narrationTypePending != NARRATION.NONE)
			{
				// A DOT3 request is held back once any narration was queued this shot. It stays
				// pending, since the clear below is skipped, and is checked again on the next
				// call.
				if(_caromEventAnalData._narrationTypePending == NARRATION.DOT3 && _narrationHistory.Count > 0)
					return;

				SetNarration(_caromEventAnalData._narrationTypePending, _caromEventAnalData._narrationResetPrev);
				// Clearing the request ensures each pending narration is applied only once.
				_caromEventAnalData.SetNarration(NARRATION.NONE);
			}
        }           
   
		public void Update3CushionPattern(List<Event3Cushion> eventList)
		{
			if (_matchedPatternType != _3CUSHION_PATTERN.NONE)
				return;

			foreach(PatternDef pattern in _patterns)
			{
				if (pattern.Match(eventList))
				{
					_matchedPattern = pattern;
					_matchedPatternType = GetFixedPattern(pattern._pattern);

					// Outside mission stages, DOUBLERAIL is rejected when the first ball was
					// kissed. The type drops back to NONE, so later entries or passes can still
					// match, while _matchedPattern keeps the rejected entry.
					if (GlobalGameData.Instant != null && GlobalGameData.Instant.matchType != MatchType.MissionStage && _matchedPatternType == _3CUSHION_PATTERN.DOUBLERAIL && _caromEventAnalData.IsFirstBallKissed() == true)
						_matchedPatternType = _3CUSHION_PATTERN.NONE;
				}
			}
		}

		public _3CUSHION_PATTERN GetFixedPattern(_3CUSHION_PATTERN pattern)
		{
			// An INLONG match played as a cut shot is reported as CUT.
			if(_caromEventAnalData._isCutShot == true && pattern == _3CUSHION_PATTERN.INLONG)
				return _3CUSHION_PATTERN.CUT;

			return pattern;
		}

		public void Update(float fElapsed)
		{
			if(_isRunning == false)
				return;

			// A null list skips the frame, and the roll timer is not advanced.
			List<Event3Cushion> eventList = BallPhysic.get_3Cushion_events();
			if (eventList == null)
				return;

			_rollTimer += fElapsed;
			Analyse3CushionEvents(fElapsed, eventList);
			// Unforced, so the current narration appears only once its delay has passed.
			ShowNarration(false);
		}

		public _3CUSHION_PATTERN Get3CushionPatterns()
		{
			// A kept match wins. Otherwise fewer than two events give NONE, and the bank count
			// picks BANK3, BANK2 or BANK1; for example, a count of 2 gives BANK2.
			if (_matchedPatternType != _3CUSHION_PATTERN.NONE)
				return _matchedPatternType;

			List<Event3Cushion> eventList = BallPhysic.get_3Cushion_events();
			if (eventList.Count < 2)
				return _3CUSHION_PATTERN.NONE;

			if (_caromEventAnalData._bankCount >= 3)
				return _3CUSHION_PATTERN.BANK3;
			else if (_caromEventAnalData._bankCount >= 2)
				return _3CUSHION_PATTERN.BANK2;
			else if (_caromEventAnalData._bankCount >= 1)
				return _3CUSHION_PATTERN.BANK1;

			return _3CUSHION_PATTERN.NONE;
		}

		public _3CUSHION_PATTERN GetServerCardMode3CushionPatterns()
		{
			_3CUSHION_PATTERN pattern = Get3CushionPatterns();							

			// The fallback kinds need a bank count of at least 1. So GRAND replaces only a matched
			// pattern, on a shot with no bank count and the grand flag set.
			if (pattern != _3CUSHION_PATTERN.NONE && _caromEventAnalData._bankCount <= 0 && IsGrandRotation()) 
			{
				pattern = _3CUSHION_PATTERN.GRAND;	   // 그랜드 대회전 아웃
			}	
			return pattern;
		}

		public List<_3CUSHION_PATTERN> Get3CushionCandidate()
		{
			List<Event3Cushion> eventList = BallPhysic.get_3Cushion_events();
			if (eventList.Count < 2)
				return null;

			// Tracks the highest step among patterns that have not failed on match or spin. A
			// higher step restarts the list and an equal step extends it, so one type can appear
			// several times through its mirrored or rotated entries.
			int steps = 0;
			List<_3CUSHION_PATTERN> candidate = new List<_3CUSHION_PATTERN>();
			foreach (PatternDef pattern in _patterns)
			{
				if (pattern.IsMatchFailed() == true)
					continue;

				if (pattern.IsSpinFailed(_caromEventAnalData._isReverseSpin) == true)
					continue;
					
				int step = pattern.GetStep();

				if (steps < step)
				{
					steps = step;
					candidate.Clear();
					candidate.Add(GetFixedPattern(pattern._pattern));
				}
				else if (steps == step)
				{
					candidate.Add(GetFixedPattern(pattern._pattern));
				}
			}

			// The list is returned only when the best step exceeds 2; for example, steps 3, 1 and
			// 3 give two entries. A best step of 2 or less gives null.
			if (steps > 2 && candidate != null)
				return candidate;

			candidate = null;
			return null;
		}

		public string GetMatchPatternName()
		{
			// Uses the matched type's name, else a numbered name for the bank count, else a fixed
			// fallback text.
			if (_matchedPatternType != _3CUSHION_PATTERN.NONE)
			{
				return GetPatternName(_matchedPatternType);	
			}

			else if (_caromEventAnalData._bankCount >= 3)
				return "빈 쿠션 #3";
			else if (_caromEventAnalData._bankCount >= 2)
				return "빈 쿠션 #2";
			else if (_caromEventAnalData._bankCount >= 1)
				return "빈 쿠션 #1";

			return "이건 뭐죠";
		}

		public string GetMatchPatternKeyName()
		{
			string pattern = "NONE";			
			
			if (_matchedPatternType != _3CUSHION_PATTERN.NONE)
			{
				// A matched type not listed in this switch leaves the key as "NONE", while the
				// unmatched path without banks ends in "UNKNOWN".
				switch (_matchedPatternType) 
				{
				case _3CUSHION_PATTERN.CUT:				pattern = "CUT"; 			break;
				case _3CUSHION_PATTERN.TICKY:			pattern = "TICKY"; 			break;
				case _3CUSHION_PATTERN.PLATE:			pattern = "PLATE"; 			break;
				case _3CUSHION_PATTERN.RAILBANK:		pattern = "RAILBANK";		break;
				case _3CUSHION_PATTERN.BANK1:			pattern = "BANK1"; 			break;
				case _3CUSHION_PATTERN.BANK2:			pattern = "BANK2"; 			break;
				case _3CUSHION_PATTERN.BANK3:			pattern = "BANK3"; 			break;
				case _3CUSHION_PATTERN.GRAND:			pattern = "GRAND";			break;
				case _3CUSHION_PATTERN.REVERSE:			pattern = "REVERSE"; 		break;
				case _3CUSHION_PATTERN.OUTSHORT:		pattern = "OUTSHORT"; 		break;
				case _3CUSHION_PATTERN.OUTLONG:			pattern = "OUTLONG"; 		break;
				case _3CUSHION_PATTERN.OUTLONG2:		pattern = "OUTLONG2"; 		break;				
				case _3CUSHION_PATTERN.INLONG:			pattern = "INLONG"; 		break;
				case _3CUSHION_PATTERN.DOUBLERAIL:		pattern = "DOUBLERAIL"; 	break;
				case _3CUSHION_PATTERN.DOUBLE:			pattern = "DOUBLE"; 		break;	
				}

			}
			else if (_caromEventAnalData._bankCount >= 3)
				pattern = "BANK3";
			else if (_caromEventAnalData._bankCount >= 2)
				pattern = "BANK2";
			else if (_caromEventAnalData._bankCount >= 1)
				pattern = "BANK1";
			else
				pattern = "UNKNOWN";

			return pattern;
		}

		public string GetPatternName(_3CUSHION_PATTERN pattern)
		{
			// The grand suffix follows the analyser's flag, not the pattern passed in.
			string name = Cushion3PatternName.GetName(pattern);

			if(IsGrandRotation())
				name += " 대회전";

			return name;
		}

		public string GetMatchPatternTag()
		{
			// Tag order: the matched type, then the analyser's tried pattern if its tag is not
			// empty, then the bank count, then "none".
			if (_matchedPatternType != _3CUSHION_PATTERN.NONE)
			{	
				string name = GetPatternTag(_matchedPatternType);

				// The suffixes stack in call order: a grand INLONG kiss shot gets its base tag,
				// then "-grand", then "-kissshot".
				if(_matchedPatternType == _3CUSHION_PATTERN.INLONG || _matchedPatternType== _3CUSHION_PATTERN.OUTSHORT)
				{
					if(_caromEventAnalData._isKissShot)
						name += "-kissshot";
				}

				return name;
			}	
			else if (_caromEventAnalData._triedPattern != _3CUSHION_PATTERN.NONE)
			{
				string name = GetPatternTag(_caromEventAnalData._triedPattern);
				if(name.Length > 0)
					return name;
			}

			if (_caromEventAnalData._bankCount >= 3)
				return "bank3";
			else if (_caromEventAnalData._bankCount >= 2)
				return "bank2";
			else if (_caromEventAnalData._bankCount >= 1)
				return "bank1";

			return "none";
		}

		public string GetPatternTag(_3CUSHION_PATTERN pattern)
		{
			string tag = Cushion3PatternName.GetTag(pattern);

			// The dash matters to IsPatternMatch, which then accepts any listed pattern contained
			// in the tag.
			if (IsGrandRotation())
				tag += "-grand";

			return tag;
		}

		public bool IsPatternMatch(string patterns, bool is4ball)
		{
			string match = GetMatchPatternTag();

			bool hasDash = match.Contains("-");

			// Empty patterns accept any shot. A dashed tag matches when it contains the whole list
			// string, so "x-grand" satisfies "x". In 4-ball, this first test passes the tag itself
			// to IsShot.
			if(patterns.Length == 0 || 
				patterns.Equals(match) || 
				(hasDash == true && match.Contains(patterns)) ||
				(is4ball == true && IsShot(match)))
			{
				Debug.Log(string.Format("IsPatternMatch: {0} == {1}", patterns, match));
				return true;
			}

			// Comma-separated alternatives are tried one by one. For example, "bank1,bank2"
			// against the tag "bank2" fails the whole-string test above but matches here.
			string[] orPatterns = patterns.Split(',');
			foreach(string pat in orPatterns)
			{
				if(pat.Equals(match) || 
					(hasDash == true && match.Contains(pat)) ||
					(is4ball == true && IsShot(pat)))
				{
					Debug.Log(string.Format("IsPatternMatch: {0} == {1} [{2}]", pat, match, patterns));
					return true;
				}
			}

			Debug.Log(string.Format("IsPatternMatch: {0} <> {1}", patterns, match));
			return false;
		}

		public void TurnPlayerChange()
		{
			// The streak count feeds the suffix ShowNarration adds to scoring messages, so a turn
			// change restarts it at zero.
			_caromEventAnalData._streakCount = 0;
		}
	}
}
