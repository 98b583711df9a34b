/*
 * Records what happens to balls during a shot as plain data objects. Event3Cushion is filled by
 * one of its three Set methods, which copy positions, store each velocity as a unit direction plus
 * a separate speed, and clear the link. A caller then ties the event to another one with
 * SetLinkedEvent. The angle, rotation, direction-change and roll-time queries compare this event
 * with that linked event and fall back to fixed values when no link is set.
 */
using System;

namespace LordeTec
{
	public class BallEvent
	{
		public int ballnr = 0;
		public int ballnr2 = 0;
		
		public Vect  pos;
		public Vect  pos2;
		public Vect  v;
		public Vect  v2;
		public Vect  w;
		public Vect  w2;
		
		public event_type eventType = event_type.NOTHING;
		
		public int timestep_nr = 0;
		public double timeoffs = 0;
	}
	
	public class Event3Cushion
	{
		// 타점시 기록될 이벤트
		public int eventId;
		public int eventType; // EVENT_TYPE_MISS_KISS, EVENT_TYPE_WALL, EVENT_TYPE_BALL
		
		public int sourceBallId;
		public int colliBallId;
		public int colliWallId;
		
		
		public Vect sourceBallPos;
		public Vect colliBallPos;
	
		public Vect spinW;
		public Vect srcBallVel;
		public Vect colBallVel;
		
		public double srcBallSpeed;
		public double colBallSpeed;

		#region 추가된 항목들		
		public double changedAngle; // previous event와의 붙은 각도
		public ROTATIONTYPE rotation;		
		public double spinX;	// front, back
		public double spinY;    // left, right
		public Event3Cushion linkedEvent; // this event and linkedEvent is a same event, but they can be discriminated into elements of before-event and after-event respectively
		
		public int proceed_tick_num;  // physic 업데이트의 INDEX, 공이 굴러온 구간을 파악할 수 있음
		#endregion
		
		/// <summary>
		/// Only the id is set here; every other field keeps its default until one of the Set
		/// methods runs.
		/// </summary>
		public Event3Cushion(int index)
		{
			eventId = index;
		}
		
		/// <summary>
		/// Both partner ids are -1 because a start event has no partner. The position is copied
		/// component by component into a new Vect.
		/// </summary>
		public void SetInitBall(int sourceBallId, Vect initPos, Vect spinW, double spinX, double spinY, Vect srcvelocity, int proceed_tick_num)
		{
			this.eventType = (int)LordeTec.event_type.STARTBALL;
			
			this.sourceBallId = sourceBallId;
			this.colliBallId = -1;
			this.colliWallId = -1;
			
			
			this.sourceBallPos = new Vect(initPos.x, initPos.y, initPos.z); 
			this.colliBallPos = Vect.zero;
			
			this.spinW = spinW;
			this.spinX = spinX;
			this.spinY = spinY;
			
			this.proceed_tick_num = proceed_tick_num;
			
			this.changedAngle = 0;
			this.rotation = ROTATIONTYPE.ROTATE_UNKNOWN;
			
			this.srcBallVel = Vect.Normalize(srcvelocity);
			this.colBallVel = Vect.zero;
			
			this.srcBallSpeed = Vect.vec_abs(srcvelocity);
			this.colBallSpeed = 0;
						
			this.linkedEvent = null;
		}
		
		/// <summary>
		/// colliBallId is 0 here rather than -1; these ids take part in IsSameEvent, so the value
		/// chosen for the unused slot matters.
		/// </summary>
		public void SetWallCollision(int sourceBallId, int colliWallId,  Vect sourcePos, Vect spinW, Vect srcvelocity, int proceed_tick_num)
		{
			this.eventType = (int)LordeTec.event_type.BALL_WALL;
			
			this.sourceBallId = sourceBallId;
			this.colliBallId = 0;
			this.colliWallId = colliWallId;
			
			this.sourceBallPos = new Vect(sourcePos.x, sourcePos.y, sourcePos.z); 
			this.colliBallPos = Vect.zero; // no ball collision
			
			this.proceed_tick_num = proceed_tick_num;
			
			this.changedAngle = 0;
			this.rotation = ROTATIONTYPE.ROTATE_UNKNOWN;

			this.srcBallVel = Vect.Normalize(srcvelocity);
			this.colBallSpeed = 0;
			
			this.linkedEvent = null;
		}
		
		/// <summary>
		/// colliWallId is 0 for a ball hit. Both velocities are split into a unit direction and a
		/// speed, so the angle methods can work on unit vectors.
		/// </summary>
		public void SetBallCollision(int sourceBallId, int colliBallId, Vect sourcePos, Vect colliPos, Vect spinW, Vect srcvelocity, Vect colvelocity, int proceed_tick_num)
		{
			this.eventType = (int)LordeTec.event_type.BALL_BALL;
			
			
			this.sourceBallId = sourceBallId;
			this.colliBallId = colliBallId;
			this.colliWallId = 0;
			
			this.sourceBallPos = new Vect(sourcePos.x, sourcePos.y, sourcePos.z); 
			this.colliBallPos = new Vect(colliPos.x, colliPos.y, colliPos.z); 
			
			this.proceed_tick_num = proceed_tick_num;
			
			this.changedAngle = 0;
			this.rotation = ROTATIONTYPE.ROTATE_UNKNOWN;
			
			this.srcBallVel = Vect.Normalize(srcvelocity);
			this.colBallVel = Vect.Normalize(colvelocity);
			
			this.srcBallSpeed = Vect.vec_abs(srcvelocity);
			this.colBallSpeed = Vect.vec_abs(colvelocity);
			
			this.linkedEvent = null;
		}
		
		public void SetLinkedEvent(Event3Cushion linkedEvent)
		{
			this.linkedEvent = linkedEvent;
		}
		
		/// <summary>
		/// Only the type and the three ids are compared, so two hits on the same wall at different
		/// ticks or positions count as the same event.
		/// </summary>
		public bool IsSameEvent(Event3Cushion evt)
		{
			return  eventType == evt.eventType 
				&& sourceBallId == evt.sourceBallId 
				&& colliBallId == evt.colliBallId 
				&& colliWallId == evt.colliWallId;
		
		}
		
		// 충돌각을 계산
		public void UpdateRotationAngle()
		{
			// With unit directions a (linked event) and b (this event), a.x*b.y - a.y*b.x is the
			// sine of the turn from a to b. A negative value gives CCW; zero or positive gives CW.
			if(linkedEvent != null)
			{
				// 1. angle의 설정
				double rotationAngle = UnityEngine.Mathf.Rad2Deg * System.Math.Asin(linkedEvent.srcBallVel.x * srcBallVel.y - linkedEvent.srcBallVel.y * srcBallVel.x);
				rotation = rotationAngle < 0 ? ROTATIONTYPE.ROTATE_CCW : ROTATIONTYPE.ROTATE_CW ;
				
				// 2 .cos angle의 설정 (angle의 기준)
				double dAngle = Vect.vec_abs( 
					linkedEvent.srcBallVel + srcBallVel 
				);
				
				// For unit vectors |a+b| = 2cos(θ/2), so Acos(dAngle/2) yields θ/2 and
				// changedAngle = 180 - θ. Going straight on (θ=0) gives 180, a right-angle turn
				// gives 90 (|a+b| = √2, Acos = 45°), and a full reversal gives 0.
				changedAngle = (90.0 - UnityEngine.Mathf.Rad2Deg * System.Math.Acos(dAngle / 2)) * 2;
			}
		}
		
		/// <summary>
		/// Builds unit vectors from midpos to pos1 and to pos3 and uses only their x and y.
		/// dotAngle receives the angle between them in degrees (0 to 180). A positive sine returns
		/// CW and zero returns CCW, which is the opposite tie-break from UpdateRotationAngle.
		/// </summary>
		public static ROTATIONTYPE GetRotation(UnityEngine.Vector3 pos1, UnityEngine.Vector3 midpos, UnityEngine.Vector3 pos3, ref double dotAngle)
		{
			UnityEngine.Vector3 a = (pos1 - midpos).normalized;
			UnityEngine.Vector3 c = (pos3 - midpos).normalized;
			
			double angle = UnityEngine.Mathf.Rad2Deg * System.Math.Asin(a.x*c.y - a.y*c.x);
			dotAngle = UnityEngine.Mathf.Rad2Deg * System.Math.Acos(a.x * c.x + a.y * c.y);
			
			if(angle > 0)
			{
				return ROTATIONTYPE.ROTATE_CW;
			}else
			{
				return ROTATIONTYPE.ROTATE_CCW;
			}
		}
		
		// 충돌각을 계산
		public  double GetCollapseAngle()
		{
			// Returns 180 minus the magnitude of ComputeAngleBAC over this source position, the
			// linked source position and this collided-ball position. It returns 90 when there is
			// no link.
			if(linkedEvent != null)
			{
				double A = Vect.ComputeAngleBAC(sourceBallPos, linkedEvent.sourceBallPos, colliBallPos);
				double angle = (180 - System.Math.Abs(A));
				
				return angle;
			}
			
			return 90;
		}
		
		public double GetSourceDirAngle()
		{
			// Measured from the +y axis to the stored unit velocity, with the origin as the middle
			// argument.
			return Vect.ComputeAngleBAC(new Vect(0, 1, 0), Vect.zero, srcBallVel);
		}
		
		public double GetSourceDirAngleChange()
		{
			if(linkedEvent  != null)
			{
				return GetSourceDirAngle() - linkedEvent.GetSourceDirAngle();
			}
			
			return 0;
		}
		
		public double GetSourceSpeed()
		{
			return srcBallSpeed;
		}
		
		public double GetTargetSpeed()
		{
			return colBallSpeed;
		}
		
		public double GetRollTime()
		{
			if(linkedEvent  != null)
			{
				// Each physics tick counts as 0.02. For example, ticks 150 and 100 give 50 * 0.02
				// = 1.0. The product is computed in float and then widened to double. With no
				// link, time is counted from tick 0.
				return (proceed_tick_num - linkedEvent.proceed_tick_num) * 0.02f;
			}
			
			return (proceed_tick_num) * 0.02f;
		}	
	}
}
