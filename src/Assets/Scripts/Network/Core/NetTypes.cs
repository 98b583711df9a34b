// Small data carried between the game and the network session.
public class msgPackSet
{
	public long packSerail;
	public int packIndex;
}

// a ball that touched a cushion in a shot (0 = the cue ball first)
public class NetCushionData
{
	public int ballId;
}

// a ball that fell into a hole in a shot
public class NetHoleInData
{
	public int holeInBallId;
	public int holdId;
}
