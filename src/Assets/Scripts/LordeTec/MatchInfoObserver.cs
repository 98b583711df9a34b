/*
 * Keeps a local snapshot of a match's state taken from an observer match-info message.
 * GetMatchInfoStruct returns null until SetMatchInfoStruct has run once. After that, the same
 * instance is reused and overwritten on every update, so a caller that holds it sees the later
 * values.
 */
using System.Collections.Generic;

namespace LordeTec
{
	public class MatchInfoObserver
	{
		public MatchInfoObserver ()
		{
		}
		
		public MatchInfoStruct GetMatchInfoStruct ()
		{
			return matchInfoStruct;
		}
		
		public void SetMatchInfoStruct ( rs_pvp_match_info_observer Protocol )
		{
			if ( matchInfoStruct == null )
				matchInfoStruct = new MatchInfoStruct ();
			
			matchInfoStruct.stageIndex		=	Protocol.stageIndex;
			
			matchInfoStruct.initValue		=	Protocol.initValue;
			
			matchInfoStruct.entryFee		=	Protocol.entryFee;
			
			// The names differ from the message here, and takeMoney1 below is filled from
			// takeMoney.
			matchInfoStruct.myBall			=	Protocol.ball;
			
			matchInfoStruct.ballState		=	Protocol.ballState;
			
			matchInfoStruct.matchState		=	Protocol.matchState;
			
			matchInfoStruct.lastWinnerSerial	=	Protocol.lastWinnerSerial;
			
			matchInfoStruct.comboCount		=	Protocol.comboCount;
			
			// The byte lists are copied, so later changes to the message's lists do not reach the
			// snapshot; a null list in the message makes this constructor throw.
			matchInfoStruct.pocketState		=	new List< byte > ( Protocol.pocketState );
			
			matchInfoStruct.havingMoney		=	Protocol.havingMoney;
			
			matchInfoStruct.havingMoney2	=	Protocol.havingMoney2;
			
			matchInfoStruct.tableMoney		=	Protocol.tableMoney;
			
			matchInfoStruct.takeMoney1		=	Protocol.takeMoney;
			
			matchInfoStruct.takeMoney2		=	Protocol.takeMoney2;
			
			matchInfoStruct.turnPlayer		=	Protocol.turnPlayer;
			
			matchInfoStruct.turnTime		=	Protocol.turnTime;
			
			matchInfoStruct.remainTime		=	Protocol.remainTime;
			
			matchInfoStruct.matchTime		=	Protocol.matchTime;
			
			matchInfoStruct.tableInfo		=	new List< byte > ( Protocol.tableInfo );
			
			matchInfoStruct.ballDirInfo		=	new List< byte > ( Protocol.ballDirInfo );
		}
		
		private MatchInfoStruct matchInfoStruct;
		
		/// <summary>
		/// Mutable holder whose fields are assigned one by one from the message.
		/// </summary>
		public class MatchInfoStruct
		{
			public int stageIndex;
			public int initValue;
			public long entryFee;
			
			public int myBall;
			
			public int ballState;
			
			public int matchState;
			
			public long lastWinnerSerial;
			
			public int comboCount;
			
			public List< byte > pocketState;
			
			public long cueBallPos;
			
			public long havingMoney;
			
			public long havingMoney2;
			
			public long tableMoney;
			
			public long takeMoney1;
			
			public long takeMoney2;
			
			public long turnPlayer;
			
			public long turnTime;
			
			public long remainTime;
			
			public long matchTime;
			
			public List< byte > tableInfo;
			
			public List< byte > ballDirInfo;
		}
	}
}
