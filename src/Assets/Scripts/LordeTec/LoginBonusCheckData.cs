/*
 * Wraps one attendance-check response and answers questions about its entries, which are parallel
 * lists (type, received, count, begin and end date) read by the same index. The Index methods pick
 * an entry, and the Get, Is and Check methods then read or change that entry by its index. Writes
 * go into the wrapped response object, so every copy of this struct sees them. With no response,
 * most accessors return a fallback of false, 0, -1 or NONE.
 */
using System;

namespace LordeTec
{
	public struct LoginBonusCheckData
	{
		public enum LoginBonusType
		{
			NONE = -1,
			ODD = 1,
			EVEN,
			EVENT_NEW,
			EVENT_RETURN
		}
		
		private rs_check_attendance checkData;
		
		public LoginBonusCheckData ( rs_check_attendance checkData )
		{
			this.checkData = checkData;
		}
		
		/// <summary>
		/// True when at least one entry of type 4 or lower still has received equal to 0; entries
		/// with larger types are skipped. For example, type [1,5] with received [1,0] gives false.
		/// </summary>
		public bool Verify
		{
			get
			{
				if ( checkData != null )
				{
					bool check = false;
					
					for ( int i = 0; i < checkData.type.Count; i++ )
					{
						if ( checkData.type[i] > (int)LoginBonusType.EVENT_RETURN )
							continue;
						if ( checkData.received[i] == 0 )
							check = true;
					}
						
					return check;
				}
				else
					return false;
			}
		}
		
		public int Month
		{
			get { return checkData != null ? checkData.month : 0; }
		}
		
		/// <summary>
		/// 한달간의 출첵을 체크합니다.
		/// </summary>
		/// <returns>The index of type for force month.</returns>
		public int IndexOfTypeForceMonth ()
		{
			// Returns the index of the first ODD entry, or else the first EVEN one, whether or not
			// it was received; returns -1 if neither type exists.
			if ( checkData != null )
			{
				int index = -1;
				LoginBonusType[] checkTypes = new LoginBonusType[2]{LoginBonusType.ODD, LoginBonusType.EVEN};
				
				for ( int i = 0; i < checkTypes.Length; i++ )
				{
					if ( checkData.type.Contains ( (int)checkTypes[i] ) )
					{
						int checkPoint = checkData.type.IndexOf( (int)checkTypes[i] );
						index = checkPoint;
						break;
					}
				}
				
				return index;
			}
			else
				return -1;
		}
		
		/// <summary>
		/// 보상이 존재하는 출첵을 체크한다. 우선순위 신규 이벤트, 복귀 이벤트, 홀수달, 짝수달
		/// </summary>
		/// <returns>The index of type.</returns>
		public int IndexOfType ()
		{
			if ( checkData != null )
			{
				int index = -1;
				// Only the first entry of each type is tested; if that entry is already received,
				// the search moves on to the next type. For example, type [1,3] with received
				// [0,1] skips EVENT_NEW at index 1 and returns 0 for ODD.
				LoginBonusType[] checkTypes = new LoginBonusType[4]{LoginBonusType.EVENT_NEW, LoginBonusType.EVENT_RETURN, LoginBonusType.ODD, LoginBonusType.EVEN};
				
				for ( int i = 0; i < checkTypes.Length; i++ )
				{
					if ( checkData.type.Contains ( (int)checkTypes[i] ) )
					{

						int checkPoint = checkData.type.IndexOf( (int)checkTypes[i] );

						if ( checkData.received[checkPoint] == 0 )
						{
							index = checkPoint;
							break;
						}
					}
				}
				
				return index;
			}
			else
				return -1;
		}
		
		public LoginBonusType GetType ( int index )
		{
			LoginBonusType type		=	LoginBonusType.NONE;
			
			if ( checkData != null && index >= 0 && index < checkData.type.Count )
				type = ( LoginBonusType )checkData.type[index];
			
			return type;
		}
		
		public DateTime GetBeginDate ( int index )
		{
			return GetDate ( checkData.beginDate[index] );
		}
		
		public DateTime GetEndDate ( int index )
		{
			return GetDate ( checkData.endDate[index] );
		}
		
		private DateTime GetDate ( long time )
		{
			// Stored times are counted as seconds added to 1970-01-01 09:00, so a value of 86400
			// gives 1970-01-02 09:00.
			DateTime date			=	new DateTime ( 1970, 1, 1, 9, 0, 0 );
			
			if ( checkData != null )
				date				=	date.AddSeconds ( (double)time );
			
			return date;
		}
		
		public void RenewReceivedCount ( int index, int count )
		{
			if ( checkData != null )
				checkData.count[index]	=	count;
		}
		
		public int GetReceivedCount ( int index )
		{
			int count				=	-1;
			
			if ( checkData != null )
				count				=	checkData.count[index];
			
			return count;
		}
		
		public bool IsReceived ( int index )
		{
			bool isReceived			=	false;
			
			if ( checkData != null )
				isReceived			=	checkData.received[index] == 0 ? false : true;
			
			return isReceived;
		}
		
		public void CheckReceived ( int index )
		{
			// Setting the flag to 1 makes IsReceived return true and removes the entry from the
			// checks in Verify and IndexOfType.
			if ( checkData != null )
				checkData.received[index]	=	1;
		}
		
		public static bool IsEvent ( LoginBonusType type )
		{
			return type == LoginBonusType.EVENT_NEW || type == LoginBonusType.EVENT_RETURN;
		}
	}
}
