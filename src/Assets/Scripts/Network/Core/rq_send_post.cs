/*
 * Defines the request and response messages for the RQ_SEND_POST and RQ_SEND_POST_ALL exchanges.
 * Each constructor sets the protocol id, and Sync lists the fields in packet order, so reordering
 * Sync calls changes the wire layout.
 */
using System.Collections.Generic;

public class rq_send_post : XProtocol
{
	public long toUserSerial;

	public rq_send_post()
	{
		m_Protocol = PROTOCOL.RQ_SEND_POST;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref toUserSerial);
		SyncEnd(true);
	}
}

public class rs_send_post : XProtocol
{
	public int presentFriendCount;

	public rs_send_post()
	{
		m_Protocol = PROTOCOL.RS_SEND_POST;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref presentFriendCount);
		SyncEnd(true);
	}
}

public class rq_send_post_all : XProtocol
{
	public rq_send_post_all()
	{
		m_Protocol = PROTOCOL.RQ_SEND_POST_ALL;
	}

	public override void Sync()
	{
		// No fields are listed, so this request carries only its command id.
		SyncBegin(true);
		SyncEnd(true);
	}
}

public class rs_send_post_all : XProtocol
{
	public List<long> toUserSerial;
	public List<long> elapsePresentTime;

	public rs_send_post_all()
	{
		m_Protocol = PROTOCOL.RS_SEND_POST_ALL;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref toUserSerial);
		Sync(ref elapsePresentTime);
		SyncEnd(true);
	}
}
