using System.Collections.Generic;

// protocol 30217
public class rq_send_post : XProtocol
{
	public long toUserSerial;

	public rq_send_post()
	{
		m_Protocol = 30217;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref toUserSerial);
		SyncEnd(true);
	}
}

// protocol 30218
public class rs_send_post : XProtocol
{
	public int presentFriendCount;

	public rs_send_post()
	{
		m_Protocol = 30218;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref presentFriendCount);
		SyncEnd(true);
	}
}

// protocol 30219
public class rq_send_post_all : XProtocol
{
	public rq_send_post_all()
	{
		m_Protocol = 30219;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
}

// protocol 30220
public class rs_send_post_all : XProtocol
{
	public List<long> toUserSerial;
	public List<long> elapsePresentTime;

	public rs_send_post_all()
	{
		m_Protocol = 30220;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref toUserSerial);
		Sync(ref elapsePresentTime);
		SyncEnd(true);
	}
}
