/*
 * Bridges the game and the server for match play, friends, rankings, nicknames, location and shop
 * requests. Each On_rq_ sender fills a request object, turns doubles and Vect values into byte
 * lists with BallMathConverter, and lets ProcessPacket serialize the fields into a new MDPacket.
 * It then passes that packet to the shared networkSocket. Each On_rs_ handler does the reverse:
 * ProcessPacket parses the incoming MDPacket into a typed response, and the handler raises the
 * matching Event.Call_ callback. While a game replay is active, several match senders hand a fixed
 * code to the GameReplay object and return, so nothing reaches the socket. The static inappCost
 * property logs every read and write.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Timers;


using LordeTec;



namespace LordeTec
{
// 네트웍 이벤트들을 관리하는 유니티 컴포넌트
// 1.네트웍관련 이벤트들을 받아서 각각의 패킷보이스들에 전달하여 처리하도록 한다
// 2.각각의 패킷보이스로부터 처리결과를 이벤트헨들러를 통해 되돌리고(응답,통지)
//   그 결과를 어플리케이션에 통지한다
public sealed partial class NetworkSession : MonoSingleton<NetworkSession>
                                   , NetworkSocketManager
{
	#region Network Event ( 사용자 정의 이벤트 시스템 )

	// ################################################################
	// PVP 패킷 인터페이스
	// ################################################################

	public void On_rq_pvp_start_result_b(List<Vect> tableData, List<Vect> dirData)
	{
		// In replay mode nothing goes to the server: the replay object gets a fixed negative code
		// for this request and the method returns. This happens before the connectivity and socket
		// checks, so a replay runs even with no socket.
		if (MatchHelper.isGameReplay())
		{
			GameReplay replay = MatchHelper.GetGameReplay();

			// If GetGameReplay returns null during a replay, the request is dropped with no log
			// line and no send.
			if(replay != null)
				replay.SendPacket(-6506);

			return;
		}

		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(MatchHelper.isNetSendPossible() == false)
			return;

		// Both guards end the call silently. isNetSendPossible reflects the connection state
		// tracked by MatchHelper, while a null networkSocket means there is no socket object to
		// write to. Neither case writes the log line at the end.
		if(networkSocket == null)
			return;

		// The request object only holds field values. MDPacket is the buffer that is actually
		// handed to the socket, and ProcessPacket fills it from those fields.
		rq_pvp_start_result_b send_packet = new rq_pvp_start_result_b();
		MDPacket MsgData = new MDPacket();

		// Table positions and ball directions are converted to byte lists rather than sent as
		// floating-point values. What a null or empty list becomes is decided inside
		// BallMathConverter.
		send_packet.tableInfo = BallMathConverter.ConvertVectListToByteList(tableData);
		send_packet.ballDirInfo = BallMathConverter.ConvertVectListToByteList(dirData);

		// Every field must be assigned before this call, because ProcessPacket writes the current
		// field values into MsgData. A field set after it would not be in the sent packet.
		send_packet.ProcessPacket(MsgData);

		// The Send result is not acted on, and the log line below is written whether Send returned
		// true or false.
		if(networkSocket.Send(MsgData))
		{
		}

		LogFile.Write("Send Packet : RQ_PVP_START_RESULT_B");
	}

	/// <summary>
	/// Most receive handlers follow this pattern. Create an empty response, let ProcessPacket read
	/// its fields from the incoming packet, log the packet name, then raise the Event callback.
	/// Listeners get the parsed object, not the raw MDPacket.
	/// </summary>
	public void On_rs_pvp_start(MDPacket Packet)
	{
		rs_pvp_start rev_packet = new rs_pvp_start();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_PVP_START");

		Event.Call_rs_pvp_start(rev_packet);
	}

	public void On_rs_pvp_turn_start(MDPacket Packet)
	{
		rs_pvp_turn_start rev_packet = new rs_pvp_turn_start();
		rev_packet.ProcessPacket(Packet);

		// Adds the ballInHand field to the log line, so the turn's ball-in-hand state can be read
		// from the log next to the packet name.
		LogFile.Write("Received Packet : RS_PVP_TURN_START : ball hand => " + rev_packet.ballInHand);

		Event.Call_rs_pvp_turn_start(rev_packet);
	}

	/// <summary>
	/// Only a null socket stops this sender. It has no replay redirect and no isNetSendPossible
	/// check, so it still sends during a replay if a socket exists.
	/// </summary>
	public void On_rq_pvp_reentry()
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		rq_pvp_reentry send_packet = new rq_pvp_reentry();
		MDPacket MsgData = new MDPacket();

		send_packet.ProcessPacket(MsgData);

		if( networkSocket.Send(MsgData) == true )
		{

		}

		LogFile.Write("Send Packet : RQ_PVP_REENTRY");
	}

	public void On_rs_pvp_reentry(MDPacket Packet)
	{
		rs_pvp_reentry rev_packet = new rs_pvp_reentry();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_PVP_REENTRY");

		Event.Call_rs_pvp_reentry(rev_packet);
	}

	/// <summary>
	/// callInfo is copied unchanged into the request, with no range check here. Like the reentry
	/// request, it skips the replay and connectivity checks.
	/// </summary>
	public void On_rq_pvp_call_pocket(int callInfo)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		rq_pvp_call_pocket send_packet = new rq_pvp_call_pocket();
		MDPacket MsgData = new MDPacket();

		send_packet.callInfo = callInfo;

		send_packet.ProcessPacket(MsgData);

		if( networkSocket.Send(MsgData) == true )
		{

		}

		LogFile.Write("Send Packet : RQ_PVP_CALL_POCKET");
	}

	public void On_rs_pvp_call_pocket(MDPacket Packet)
	{
		rs_pvp_call_pocket rev_packet = new rs_pvp_call_pocket();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_PVP_CALL_POCKET");

		Event.Call_rs_pvp_call_pocket(rev_packet);
	}

	/// <summary>
	/// The cue-move, cutmove, masse, spin and shot-move handlers write no log line, unlike the
	/// start, turn, reentry and call-pocket handlers.
	/// </summary>
	public void On_rs_pvp_cue_move(MDPacket Packet)
	{
		rs_pvp_cue_move rev_packet = new rs_pvp_cue_move();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_cue_move(rev_packet);
	}

	/// <summary>
	/// Sends three plain ints with no conversion. It checks isNetSendPossible and the socket but
	/// not replay mode, so during a replay it still reaches the server when the connection allows.
	/// </summary>
	public void On_rq_set_state(int type, int param1, int param2)
	{
		if(MatchHelper.isNetSendPossible() == false)
			return;

		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		rq_set_state send_packet = new rq_set_state();
		MDPacket MsgData = new MDPacket();

		send_packet.type = type;
		send_packet.param1 = param1;
		send_packet.param2 = param2;
		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}
	}

	/// <summary>
	/// The cue angle goes out as a BallMathConverter byte list in cueDir, not as a raw double. In
	/// replay mode a different fixed code from the shot and ball-in-hand senders is passed to the
	/// replay object instead.
	/// </summary>
	public void On_rq_pvp_cue_move_b(double angle)
	{
		if (MatchHelper.isGameReplay())
		{
			GameReplay replay = MatchHelper.GetGameReplay();

			if(replay != null)
				replay.SendPacket(-6556);
			
			return;
		}
		
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(MatchHelper.isNetSendPossible() == false)
			return;

		if(networkSocket == null)
			return;

		rq_pvp_cue_move_b send_packet = new rq_pvp_cue_move_b();
		MDPacket MsgData = new MDPacket();

		send_packet.cueDir = BallMathConverter.ConvertDoubleToByteList(angle);

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}
	}

	/// <summary>
	/// Forwards the parsed cue direction without logging, matching the cue-move sender above, which
	/// also writes no log line.
	/// </summary>
	public void On_rs_pvp_cue_move_b(MDPacket Packet)
	{
		rs_pvp_cue_move_b rev_packet = new rs_pvp_cue_move_b();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_cue_move_b(rev_packet);
	}


	// 강타 , 빙글
	public void On_rq_pvp_cue_cutmove_b(double cutShotValue)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		// The request type here is rq_pvp_cue_move2_b, and the single value goes into its cueDir
		// field. The receive side raises Call_rs_pvp_cue_move2_b. This sender checks only for a
		// null socket.
		rq_pvp_cue_move2_b send_packet = new rq_pvp_cue_move2_b();
		MDPacket MsgData = new MDPacket();

		send_packet.cueDir = BallMathConverter.ConvertDoubleToByteList(cutShotValue);

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}
	}

	public void On_rs_pvp_cue_cutmove_b(MDPacket Packet)
	{
		// Parses rs_pvp_cue_move2_b, the counterpart of the request built in
		// On_rq_pvp_cue_cutmove_b.
		rs_pvp_cue_move2_b rev_packet = new rs_pvp_cue_move2_b();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_cue_move2_b(rev_packet);
	}


	// 뭇세이
	public void On_rq_pvp_cue_massemove_b(double masseAngle)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		// Uses rq_pvp_cue_move3_b and also stores its value in cueDir, so the two cue variants
		// differ only by packet type, not by field. Only a null socket stops it.
		rq_pvp_cue_move3_b send_packet = new rq_pvp_cue_move3_b();
		MDPacket MsgData = new MDPacket();

		send_packet.cueDir = BallMathConverter.ConvertDoubleToByteList(masseAngle);

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}
	}

	public void On_rs_pvp_cue_massemove_b(MDPacket Packet)
	{
		// Parses rs_pvp_cue_move3_b, paired with the masse sender above.
		rs_pvp_cue_move3_b rev_packet = new rs_pvp_cue_move3_b();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_cue_move3_b(rev_packet);
	}

	public void On_rs_pvp_cue_spin(MDPacket Packet)
	{
		rs_pvp_cue_spin rev_packet = new rs_pvp_cue_spin();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_cue_spin(rev_packet);
	}

	/// <summary>
	/// spinX and spinY fill hitPointX and hitPointY, and the UI coordinates fill cuePosX and
	/// cuePosY. This is the same hit-point mapping On_rq_pvp_shot_b uses. There is no replay or
	/// isNetSendPossible check here.
	/// </summary>
	public void On_rq_pvp_cue_spin_b(double spinX, double spinY,
									 double spinUIX, double spinUIY)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		rq_pvp_cue_spin_b send_packet = new rq_pvp_cue_spin_b();
		MDPacket MsgData = new MDPacket();

		send_packet.hitPointX = BallMathConverter.ConvertDoubleToByteList(spinX);
		send_packet.hitPointY = BallMathConverter.ConvertDoubleToByteList(spinY);
		send_packet.cuePosX = BallMathConverter.ConvertDoubleToByteList(spinUIX);
		send_packet.cuePosY = BallMathConverter.ConvertDoubleToByteList(spinUIY);

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}
	}

	public void On_rs_pvp_cue_spin_b(MDPacket Packet)
	{
		rs_pvp_cue_spin_b rev_packet = new rs_pvp_cue_spin_b();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_cue_spin_b(rev_packet);
	}

	public void On_rs_pvp_shot_move(MDPacket Packet)
	{
		rs_pvp_shot_move rev_packet = new rs_pvp_shot_move();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_shot_move(rev_packet);
	}

	/// <summary>
	/// The shot-move value travels as one converted byte list. A replay receives its own fixed code
	/// in place of a send.
	/// </summary>
	public void On_rq_pvp_shot_move_b(double shotMove)
	{
		if (MatchHelper.isGameReplay())
		{
			GameReplay replay = MatchHelper.GetGameReplay();
			
			if(replay != null)
				replay.SendPacket(-6550);
			
			return;
		}
		
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(MatchHelper.isNetSendPossible() == false)
			return;

		if(networkSocket == null)
			return;

		rq_pvp_shot_move_b send_packet = new rq_pvp_shot_move_b();
		MDPacket MsgData = new MDPacket();

		// shotMove is passed to the converter as given, with no clamping or range check in this
		// method.
		send_packet.shotMove = BallMathConverter.ConvertDoubleToByteList(shotMove);

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}
	}

	public void On_rs_pvp_shot_move_b(MDPacket Packet)
	{
		rs_pvp_shot_move_b rev_packet = new rs_pvp_shot_move_b();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_shot_move_b(rev_packet);
	}

	public void On_rs_pvp_shot(MDPacket Packet)
	{
		rs_pvp_shot rev_packet = new rs_pvp_shot();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_shot(rev_packet);
	}

	/// <summary>
	/// cutShotValue and masseAngle are optional and default to 0.5 and -83.0. Callers that leave
	/// them out still send those two numbers in additionalParam1 and additionalParam2.
	/// </summary>
	public void On_rq_pvp_shot_b(double cueBallPosX, double cueBallPosY, double spinX, double spinY,
								 double cueAngle, double cuePower, double shotParam,
								 Vect lineParam, double cutShotValue = 0.5, double masseAngle = -83.0)
	{
		if (MatchHelper.isGameReplay())
		{
			GameReplay replay = MatchHelper.GetGameReplay();
			
			if(replay != null)
				replay.SendPacket(-6554);
			
			return;
		}
		
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(MatchHelper.isNetSendPossible() == false)
			return;

		if(networkSocket == null)
			return;

		rq_pvp_shot_b send_packet = new rq_pvp_shot_b();
		MDPacket MsgData = new MDPacket();

        // The argument order is not the field order. The first two doubles are the cue-ball
        // position, but spinX and spinY fill hitPointX and hitPointY first. Swapping arguments at
        // a call site sends position as spin without any error.
        send_packet.hitPointX = BallMathConverter.ConvertDoubleToByteList(spinX);
        send_packet.hitPointY = BallMathConverter.ConvertDoubleToByteList(spinY);
        send_packet.cueBallPosX = BallMathConverter.ConvertDoubleToByteList(cueBallPosX);
        send_packet.cueBallPosY = BallMathConverter.ConvertDoubleToByteList(cueBallPosY);
        send_packet.cueDir = BallMathConverter.ConvertDoubleToByteList(cueAngle);
        send_packet.cuePower = BallMathConverter.ConvertDoubleToByteList(cuePower);
        send_packet.shotParam = BallMathConverter.ConvertDoubleToByteList(shotParam);
        // lineParam is a single Vect, so it goes through ConvertVectToByteList, not the list
        // converter used for table data.
        send_packet.lineParam = BallMathConverter.ConvertVectToByteList(lineParam);
		send_packet.additionalParam1 = BallMathConverter.ConvertDoubleToByteList(cutShotValue);
		send_packet.additionalParam2 = BallMathConverter.ConvertDoubleToByteList(masseAngle);

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		// Unlike most high-rate match senders, the shot request is logged after sending.
		LogFile.Write("Send Packet : RQ_PVP_SHOT_B");
	}

	public void On_rs_pvp_shot_b(MDPacket Packet)
	{
		rs_pvp_shot_b rev_packet = new rs_pvp_shot_b();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_shot_b(rev_packet);
	}

	// 샷 결과의 처리를 위해 서버로 전송한다
	public void On_rq_pvp_shot_result_b(int collisionBallId, List<NetHoleInData> holeInData, List<NetCushionData> cushionData,
										List<Vect> tableData, List<Vect> dirData)
	{
		// The replay code used here is shared with On_rq_pvp_shot_result_b_3cushion, so the replay
		// object cannot tell the two shot-result senders apart.
		if (MatchHelper.isGameReplay())
		{
			GameReplay replay = MatchHelper.GetGameReplay();
			
			if(replay != null)
				replay.SendPacket(-6546);
			
			return;
		}
		
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(MatchHelper.isNetSendPossible() == false)
			return;

		if(networkSocket == null)
			return;

		rq_pvp_shot_result_b send_packet = new rq_pvp_shot_result_b();
		MDPacket MsgData = new MDPacket();

		// Both masks start at zero and hold one bit per ball. Ball id n sets bit n-1, so ids 1 to
		// 15 use bits 0 to 14.
		send_packet.contectBall = 0;
		send_packet.cushionBall = 0;

		// A collisionBallId of 0 or below leaves contectBall at 0. For example, id 3 gives 1 << 2
		// = 4. The mask is assigned, not ORed, so only one contacted ball is recorded.
		if (collisionBallId > 0)
		{
			send_packet.contectBall = 1 << (collisionBallId - 1);   // 부딪힌 공 정보. 넷보드 서버에서 공 번호 0 - 15 사용하므로 -1 해준다.
		}

		// A null cushionData list is skipped. Each entry ORs its ball's bit into cushionBall, so a
		// ball listed twice still sets just one bit.
		if (cushionData != null)
		{
			for (int i = 0; i < cushionData.Count; ++i)
			{
				int ballId = cushionData[i].ballId;

				// Ball id 0 would give a shift of -1, so it is replaced with 15. It then sets bit
				// 14, value 16384.
				if (cushionData[i].ballId == 0)
					ballId = 15;
				
				send_packet.cushionBall |= 1 << (ballId - 1);
			}
		}

		// ballInfo is always a new list here. It stays empty when holeInData is null or has no
		// entries.
		send_packet.ballInfo = new List<int>();

		if (holeInData != null)
		{
			for (int i = 0; i < holeInData.Count; ++i)
			{
				// Each pocketed ball becomes one int. The hole number sets one bit at position 16
				// or higher, and a nonzero ball id sets one bit below 16. Example: holdId 2 with
				// ball 5 gives (1 << 18) + (1 << 4) = 262144 + 16 = 262160. holdId 2 with ball id
				// 0 gives only 262144.
				int ballInfo = 0;

				if (holeInData[i].holeInBallId == 0)        // 홀 - 수구
				    ballInfo = 1 << (holeInData[i].holdId + 16);
				else
				    ballInfo = ((1 << (holeInData[i].holdId + 16))    // 홀 번호는 상위 16비트가 0 base
				    + (1 << (holeInData[i].holeInBallId - 1)));       // 홀몸통에 부딪힌 공 정보. 0 base

				send_packet.ballInfo.Add(ballInfo);

				// Pocketed balls are also ORed into cushionBall, using the same 0-to-15
				// substitution. cushionBall therefore marks both balls that touched a cushion and
				// balls that went into a hole.
				int ballId = holeInData[i].holeInBallId;

				if (holeInData[i].holeInBallId == 0)
					ballId = 15;

				send_packet.cushionBall |= 1 << (ballId - 1);
			}
		}

		// Positions and directions are added after the bitmasks. Both must be set before
		// ProcessPacket runs below.
		send_packet.tableInfo = BallMathConverter.ConvertVectListToByteList(tableData);
		send_packet.ballDirInfo = BallMathConverter.ConvertVectListToByteList(dirData);

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}
	}


	/// <summary>
	/// Sends the same rq_pvp_shot_result_b packet type and replay code as On_rq_pvp_shot_result_b,
	/// but builds no cushion or hole masks. The result value is taken straight from the caller.
	/// </summary>
	public void On_rq_pvp_shot_result_b_3cushion(int collisionBallId, int shotResult,
												 List<Vect> tableData, List<Vect> dirData)
	{
		if (MatchHelper.isGameReplay())
		{
			GameReplay replay = MatchHelper.GetGameReplay();
			
			if(replay != null)
				replay.SendPacket(-6546);
			
			return;
		}
		
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(MatchHelper.isNetSendPossible() == false)
			return;

		if(networkSocket == null)
			return;

		rq_pvp_shot_result_b send_packet = new rq_pvp_shot_result_b();
		MDPacket MsgData = new MDPacket();

		send_packet.contectBall = 0;
		// shotResult is stored in cushionBall exactly as given. Its bit layout is whatever the
		// caller built, not the per-ball layout computed in the other shot-result sender.
		send_packet.cushionBall = shotResult;

		if (collisionBallId > 0)
		{
			send_packet.contectBall = 1 << (collisionBallId - 1);   // 부딪힌 공 정보. 넷보드 서버에서 공 번호 0 - 15 사용하므로 -1 해준다.
		}

		// ballInfo is set to an empty list rather than left unassigned, so this variant sends no
		// hole entries.
		send_packet.ballInfo = new List<int>();
		
		send_packet.tableInfo = BallMathConverter.ConvertVectListToByteList(tableData);
		send_packet.ballDirInfo = BallMathConverter.ConvertVectListToByteList(dirData);

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}
	}
	public void On_rs_pvp_shot_result(MDPacket Packet)
	{
		// Parses the non-byte-list shot result and forwards it without logging.
		rs_pvp_shot_result rev_packet = new rs_pvp_shot_result();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_shot_result(rev_packet);
	}

	// 샷 결과 처리 결과를 전송 받는다
	public void On_rs_pvp_shot_result_b(MDPacket Packet)
	{
		rs_pvp_shot_result_b rev_packet = new rs_pvp_shot_result_b();
		rev_packet.ProcessPacket(Packet);

		// Logged, unlike most turn-by-turn handlers, so the arrival of each shot-result reply
		// shows up in the log.
		LogFile.Write("Received Packet : RS_PVP_SHOT_RESULT_B");

		Event.Call_rs_pvp_shot_result_b(rev_packet);
	}

	public void On_rs_pvp_my_ball_group(MDPacket Packet)
	{
		rs_pvp_my_ball_group rev_packet = new rs_pvp_my_ball_group();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_my_ball_group(rev_packet);
	}

	/// <summary>
	/// The float version writes the position straight into the request, with no BallMathConverter.
	/// It checks only for a null socket. The _b variant below converts doubles and also handles
	/// replay and connectivity.
	/// </summary>
	public void On_rq_pvp_ball_inhand(float ballPosX, float ballPosY)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		rq_pvp_ball_inhand send_packet = new rq_pvp_ball_inhand();
		MDPacket MsgData = new MDPacket();

		send_packet.ballPosX = ballPosX;
		send_packet.ballPosY = ballPosY;

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}
	}

	public void On_rs_pvp_ball_inhand(MDPacket Packet)
	{
		rs_pvp_ball_inhand rev_packet = new rs_pvp_ball_inhand();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_ball_inhand(rev_packet);
	}

	public void On_rq_pvp_ball_inhand_b(double ballPosX, double ballPosY)
	{
		// In replay mode the ball-in-hand position is not sent. Only the fixed code for this
		// request goes to the replay object, so the coordinates are discarded.
		if (MatchHelper.isGameReplay())
		{
			GameReplay replay = MatchHelper.GetGameReplay();
			
			if(replay != null)
				replay.SendPacket(-6552);
			
			return;
		}
		
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(MatchHelper.isNetSendPossible() == false)
			return;

		if(networkSocket == null)
			return;

		rq_pvp_ball_inhand_b send_packet = new rq_pvp_ball_inhand_b();
		MDPacket MsgData = new MDPacket();

		// X and Y are converted separately into their own byte lists.
		send_packet.ballPosX = BallMathConverter.ConvertDoubleToByteList(ballPosX);
		send_packet.ballPosY = BallMathConverter.ConvertDoubleToByteList(ballPosY);

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}
	}

	public void On_rs_pvp_ball_inhand_b(MDPacket Packet)
	{
		rs_pvp_ball_inhand_b rev_packet = new rs_pvp_ball_inhand_b();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_ball_inhand_b(rev_packet);
	}

	/// <summary>
	/// Sends a message-pack serial and an index into that pack, both unchanged. Only a null socket
	/// stops the send, so it is not redirected during a replay.
	/// </summary>
	public void On_rq_pvp_send_message(long msgPackSerial, int msgIndex)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		rq_pvp_send_message send_packet = new rq_pvp_send_message();
		MDPacket MsgData = new MDPacket();

		send_packet.messagePackSerial = msgPackSerial;
		send_packet.messageIndex = msgIndex;

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}
	}

	public void On_rs_pvp_send_message(MDPacket Packet)
	{
		rs_pvp_send_message rev_packet = new rs_pvp_send_message();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_send_message(rev_packet);
	}

	/// <summary>
	/// The foul-guard request carries no fields. The packet type alone is the message, and a replay
	/// gets its own fixed code instead.
	/// </summary>
	public void On_rq_pvp_foul_guard()
	{
		if (MatchHelper.isGameReplay())
		{
			GameReplay replay = MatchHelper.GetGameReplay();
			
			if(replay != null)
				replay.SendPacket(-6530);
			
			return;
		}
		
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(MatchHelper.isNetSendPossible() == false)
			return;

		if(networkSocket == null)
			return;

		rq_pvp_foul_guard send_packet = new rq_pvp_foul_guard();
		MDPacket MsgData = new MDPacket();

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		// The log text ends with a trailing space, which is part of the written line.
		LogFile.Write("Send Packet : RQ_PVP_FOUL_GUARD ");
	}

	public void On_rs_pvp_result(MDPacket Packet)
	{
		rs_pvp_result rev_packet = new rs_pvp_result();
		rev_packet.ProcessPacket(Packet);

		Event.Call_rs_pvp_result(rev_packet);

        // The event is raised before this log line, so the logged result and winnerSerial are read
        // after every listener has run. A listener that changes rev_packet changes what is logged.
        LogFile.Write("Received Packet : RS_PVP_RESULT " + rev_packet.result + ", " + rev_packet.winnerSerial);
    }

	/// <summary>
	/// Connect and disconnect handlers log before raising the event, so the log shows the packet
	/// even if a listener throws.
	/// </summary>
	public void On_rs_pvp_connect(MDPacket Packet)
	{
		rs_pvp_connect rev_packet = new rs_pvp_connect();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_PVP_CONNECT");

		Event.Call_rs_pvp_connect(rev_packet);
	}

	public void On_rs_pvp_disconnect(MDPacket Packet)
	{
		rs_pvp_disconnect rev_packet = new rs_pvp_disconnect();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_PVP_DISCONNECT");

		Event.Call_rs_pvp_disconnect(rev_packet);
	}

	/// <summary>
	/// Leaving a match checks only for a null socket. It sends during a replay and whatever
	/// isNetSendPossible would report.
	/// </summary>
	public void On_rq_pvp_leave()
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		rq_pvp_leave send_packet = new rq_pvp_leave();
		MDPacket MsgData = new MDPacket();

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		LogFile.Write("Send Packet : RQ_PVP_LEAVE");
	}

	public void On_rs_pvp_leave(MDPacket Packet)
	{
		rs_pvp_leave rev_packet = new rs_pvp_leave();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_PVP_LEAVE");

		Event.Call_rs_pvp_leave(rev_packet);
	}

	public void On_rs_pvp_closed(MDPacket Packet)
	{
		rs_pvp_closed rev_packet = new rs_pvp_closed();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_PVP_CLOSED");

		Event.Call_rs_pvp_closed(rev_packet);
	}

	/// <summary>
	/// The group-match and tournament handlers below all follow the parse, log, raise pattern, with
	/// no extra processing.
	/// </summary>
	public void On_rs_group_match_user_count(MDPacket Packet)
	{
		rs_group_match_user_count rev_packet = new rs_group_match_user_count();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_GROUP_MATCH_USER_COUNT");

		Event.Call_rs_group_match_user_count(rev_packet);
	}

	public void On_rs_group_match_user_info(MDPacket Packet)
	{
		rs_group_match_user_info rev_packet = new rs_group_match_user_info();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_GROUP_MATCH_USER_INFO");

		Event.Call_rs_group_match_user_info(rev_packet);
	}

	public void On_rs_tournament_match_info(MDPacket Packet)
	{
		rs_tournament_match_info rev_packet = new rs_tournament_match_info();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_TOURNAMENT_MATCH_INFO");

		Event.Call_rs_tournament_match_info(rev_packet);
	}

	public void On_rs_sub_tournament_info(MDPacket Packet)
	{
		rs_sub_tournament_info rev_packet = new rs_sub_tournament_info();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_SUB_TOURNAMENT_INFO");

		Event.Call_rs_sub_tournament_info(rev_packet);
	}

	public void On_rs_tournament_result(MDPacket Packet)
	{
		rs_tournament_result rev_packet = new rs_tournament_result();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_TOURNAMENT_RESULT");

		Event.Call_rs_tournament_result(rev_packet);
	}

	/// <summary>
	/// The friend request is made by user serial. The serial goes out unchanged, with no check that
	/// it is positive or differs from the local user.
	/// </summary>
	public void On_rq_invite_friend_serial(long userSerial)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		// 친구초대
		// 유저시리얼 기반 검색으로 사용자를 찾아서 친구신청
		rq_invite_friend_serial send_packet = new rq_invite_friend_serial();
		MDPacket MsgData = new MDPacket();

		send_packet.userSerial = userSerial;

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		LogFile.Write("Send Packet : RQ_INVITE_FRIEND_SERIAL");
	}

	/// <summary>
	/// Friend removal carries the serial the same way as the invite, and its result arrives through
	/// On_rs_remove_friend.
	/// </summary>
	public void On_rq_remove_friend(long userSerial)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		// 친구 삭제
		rq_remove_friend send_packet = new rq_remove_friend();
		MDPacket MsgData = new MDPacket();

		send_packet.userSerial = userSerial;

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		LogFile.Write("Send Packet : RQ_REMOVE_FRIEND");
	}

	/// <summary>
	/// The external friend id is sent as a long, unchanged.
	/// </summary>
	public void On_rq_invite_kakao_friend(long invitedFriendKakaoID)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		// 카카오 친구초대
		rq_invite_kakao_friend send_packet = new rq_invite_kakao_friend();
		MDPacket MsgData = new MDPacket();

		send_packet.invitedFriendKakaoID = invitedFriendKakaoID;

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		LogFile.Write("Send Packet : RQ_INVITE_KAKAO_FRIEND");
	}

	/// <summary>
	/// The friend-list request has no fields. The list arrives through On_rs_friend_list, and its
	/// end is signalled through On_rs_friend_list_end.
	/// </summary>
	public void On_rq_friend_list()
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		// 친구 요청
		rq_friend_list send_packet = new rq_friend_list();
		MDPacket MsgData = new MDPacket();

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		LogFile.Write("Send Packet : RQ_FRIEND_LIST");
	}

	/// <summary>
	/// Requests one page of the external friend list. pageIndex and the userIDList string are sent
	/// as given, so paging and string format are up to the caller.
	/// </summary>
	public void On_rq_kakao_friend_list(int pageIndex, string userIDList)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		// 카카오 친구 요청
		rq_kakao_friend_list send_packet = new rq_kakao_friend_list();
		MDPacket MsgData = new MDPacket();

		send_packet.pageIndex = pageIndex;
		send_packet.userIDList = userIDList;

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		LogFile.Write("Send Packet : RQ_KAKAO_FRIEND_LIST");
	}

	/// <summary>
	/// Tells the server the paged list request is over. noUpdate is an int flag passed through
	/// unchanged.
	/// </summary>
	public void On_rq_kakao_friend_list_end(int noUpdate)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		// 카카오 친구 요청이 끝남을 통보
		rq_kakao_friend_list_end send_packet = new rq_kakao_friend_list_end();
		MDPacket MsgData = new MDPacket();

		send_packet.noUpdate = noUpdate;

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		LogFile.Write("Send Packet : RQ_KAKAO_FRIEND_LIST_END");
	}
		
	/// <summary>
	/// partnerSerial, battleStage and mutedPartner are copied straight into the invite request. The
	/// invited side is notified through On_rs_pvp_invited.
	/// </summary>
	public void On_rq_pvp_invite(long partnerSerial, int battleStage, int mutedPartner)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		// 결투 초대
		rq_pvp_invite send_packet = new rq_pvp_invite();
		MDPacket MsgData = new MDPacket();

		send_packet.partnerSerial = partnerSerial;
		send_packet.battleStage = battleStage;
		send_packet.mutedPartner = mutedPartner;

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		LogFile.Write("Send Packet : RQ_PVP_INVITE");
	}

	/// <summary>
	/// result is passed as an int and is not checked against any set of values here. The reply
	/// arrives through On_rs_pvp_accept.
	/// </summary>
	public void On_rq_pvp_accept(int result, long partnerSerial)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		// 결투 수락/거절
		rq_pvp_accept send_packet = new rq_pvp_accept();
		MDPacket MsgData = new MDPacket();

		send_packet.result = result;
		send_packet.partnerSerial = partnerSerial;

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		LogFile.Write("Send Packet : RQ_PVP_ACCEPT");
	}

	public void On_rs_invite_friend_serial(MDPacket Packet)
	{
		rs_invite_friend_serial rev_packet = new rs_invite_friend_serial();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_INVITE_FRIEND_SERIAL");

		Event.Call_rs_invite_friend_serial(rev_packet);
	}

	/// <summary>
	/// Raised for an incoming friend invitation, as opposed to On_rs_invite_friend_serial, which
	/// answers this client's own request.
	/// </summary>
	public void On_rs_friend_invited(MDPacket Packet)
	{
		rs_friend_invited rev_packet = new rs_friend_invited();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_FRIEND_INVITED");

		Event.Call_rs_friend_invited(rev_packet);
	}

	public void On_rs_remove_friend(MDPacket Packet)
	{
		rs_remove_friend rev_packet = new rs_remove_friend();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_REMOVE_FRIEND");

		Event.Call_rs_remove_friend(rev_packet);
	}
	
	public void On_rs_invite_kakao_friend(MDPacket Packet)
	{
		rs_invite_kakao_friend rev_packet = new rs_invite_kakao_friend();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_INVITE_KAKAO_FRIEND");

		Event.Call_rs_invite_kakao_friend(rev_packet);
	}
		
	/// <summary>
	/// List data and its end marker arrive as separate packets, so listeners can gather entries
	/// until Call_rs_friend_list_end fires.
	/// </summary>
	public void On_rs_friend_list(MDPacket Packet)
	{
		rs_friend_list rev_packet = new rs_friend_list();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_FRIEND_LIST");

		Event.Call_rs_friend_list(rev_packet);
	}


	public void On_rs_friend_list_end(MDPacket Packet)
	{
		rs_friend_list_end rev_packet = new rs_friend_list_end();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_FRIEND_LIST_END");

		Event.Call_rs_friend_list_end(rev_packet);
	}

	public void On_rs_kakao_friend_list(MDPacket Packet)
	{
		rs_kakao_friend_list rev_packet = new rs_kakao_friend_list();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_KAKAO_FRIEND_LIST");

		Event.Call_rs_kakao_friend_list(rev_packet);
	}

	public void On_rs_kakao_friend_list_end(MDPacket Packet)
	{
		rs_kakao_friend_list_end rev_packet = new rs_kakao_friend_list_end();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_KAKAO_FRIEND_LIST_END");

		Event.Call_rs_kakao_friend_list_end(rev_packet);
	}

	public void On_rs_pvp_invite(MDPacket Packet)
	{
		rs_pvp_invite rev_packet = new rs_pvp_invite();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_PVP_INVITE");

		Event.Call_rs_pvp_invite(rev_packet);
	}

	/// <summary>
	/// Raised for a match invitation sent to this client, while On_rs_pvp_invite carries the reply
	/// to an invitation this client sent.
	/// </summary>
	public void On_rs_pvp_invited(MDPacket Packet)
	{
		rs_pvp_invited rev_packet = new rs_pvp_invited();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_PVP_INVITED");

		Event.Call_rs_pvp_invited(rev_packet);
	}

	public void On_rs_pvp_accept(MDPacket Packet)
	{
		rs_pvp_accept rev_packet = new rs_pvp_accept();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_PVP_ACCEPT");

		Event.Call_rs_pvp_accept(rev_packet);
	}

	// 랭킹 리스트 조회
	public void On_rq_rb_ranklist(int rankType, int start, sbyte count)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		// count is an sbyte, so a caller can ask for at most 127 entries per request. start and
		// rankType are passed through unchanged.
		rq_rb_ranklist send_packet = new rq_rb_ranklist();
		MDPacket MsgData = new MDPacket();

		send_packet.rankType = rankType;
		send_packet.start = start;
		send_packet.count = count;

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		LogFile.Write("Send Packet : RQ_RB_RANKLIST");
	}

	public void On_rs_rb_ranklist(MDPacket Packet)
	{
		rs_rb_ranklist rev_packet = new rs_rb_ranklist();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_RB_RANKLIST");

		Event.Call_rs_rb_ranklist(rev_packet);
	}

	public void On_rq_rb_weekresult(int rankType)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		// Only the ranking type is sent. The result arrives through On_rs_rb_weekresult.
		rq_rb_weekresult send_packet = new rq_rb_weekresult();
		MDPacket MsgData = new MDPacket();
		
		send_packet.rankType = rankType;
		
		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		LogFile.Write("Send Packet : RQ_RB_WEEKRESULT");
	}

	public void On_rs_rb_weekresult(MDPacket Packet)
	{
		rs_rb_weekresult rev_packet = new rs_rb_weekresult();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_RB_WEEKRESULT");

		Event.Call_rs_rb_weekresult(rev_packet);
	}

	public void On_rq_create_nickname(string nickName)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		// The nickname string is sent exactly as given, with no length or character check in this
		// method. Acceptance comes back in On_rs_create_nickname.
		rq_create_nickname send_packet = new rq_create_nickname();
		MDPacket MsgData = new MDPacket();

		send_packet.nickName = nickName;

		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		LogFile.Write("Send Packet : RQ_CREATE_NICKNAME");
	}

	public void On_rs_create_nickname(MDPacket Packet)
	{
		rs_create_nickname rev_packet = new rs_create_nickname();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_CREATE_NICKNAME");

		Event.Call_rs_create_nickname(rev_packet);
	}

	public void On_rq_set_location(int location)
	{
		// 인터넷 연결이 끊어진 상태이면 패킷을 Send 하지 않는다.
		if(networkSocket == null)
			return;

		// The location int is copied without validation. The server reply is raised through
		// Call_rs_set_location.
		rq_set_location send_packet = new rq_set_location();
		MDPacket MsgData = new MDPacket();

		send_packet.location = location;
		send_packet.ProcessPacket(MsgData);

		if(networkSocket.Send(MsgData))
		{
		}

		LogFile.Write("Send Packet : RQ_SET_LOCATION");
	}

	public void On_rs_set_location(MDPacket Packet)
	{
		rs_set_location rev_packet = new rs_set_location();
		rev_packet.ProcessPacket(Packet);

		LogFile.Write("Received Packet : RS_SET_LOCATION");

		Event.Call_rs_set_location(rev_packet);
	}

    /// <summary>
    /// Static, so the value is shared across the whole program rather than held per session. Every
    /// get and every set writes a log line, so reading it in a loop fills the log file.
    /// </summary>
    public static float inappCost
    {
		get 
		{
            LogFile.Write("Get Real Cost : " + _inappCost);
			return _inappCost; 
		}
		
		set 
		{
            LogFile.Write ("Set Real Cost : " + value);
			_inappCost = value; 
		}
    }

    /// <summary>
    /// Builds a request for one shop serial, sends it and logs. Unlike the other senders, it is not
    /// preceded by a replay, connectivity or socket check.
    /// </summary>
    public void On_rq_clear_item_sale_data(long shopSerial)
    {
        rq_clear_item_sale_data send_packet = new rq_clear_item_sale_data();
        MDPacket MsgData = new MDPacket();

        send_packet.shopSerial = shopSerial;
        send_packet.ProcessPacket(MsgData);

        if(networkSocket.Send(MsgData))
        {
        }
        
        LogFile.Write("Send Packet : RQ_CLEAR_ITEM_SALE_DATA");
    }

    public void On_rs_clear_item_sale_data(MDPacket Packet)
    {
        rs_clear_item_sale_data rev_packet = new rs_clear_item_sale_data();
        rev_packet.ProcessPacket(Packet);

        LogFile.Write("Received Packet : RS_CLEAR_ITEM_SALE_DATA");

        Event.Call_rs_clear_item_sale_data(rev_packet);
    }

    /// <summary>
    /// Only builds and serializes the purchase request. It then hands MsgData, shopSerial, index
    /// and a final 0 to the four-argument overload of On_rq_purchase_item, and this method itself
    /// never calls Send.
    /// </summary>
    public void On_rq_purchase_item(long shopSerial, int index)
    {
		rq_purchase_item send_packet = new rq_purchase_item();
		MDPacket MsgData = new MDPacket();

		send_packet.shopSerial = shopSerial;
		send_packet.index = index;
		send_packet.ProcessPacket(MsgData);
		
		// Because MsgData is already filled here, the overload receives a finished packet along
		// with the raw values that produced it.
		On_rq_purchase_item(MsgData, shopSerial, index, 0);
		return;
    }

	#endregion
}
}
