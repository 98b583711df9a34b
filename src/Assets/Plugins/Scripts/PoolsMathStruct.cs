using System;
using System.Collections.Generic;

/// <summary>
/// One ball's physical state plus its game flags. Index 0 is the cue ball and 1..nballs are the
/// other balls, as the mass comment says.
/// </summary>
[Serializable]
public class BallType
{
	public double m;      /**< mass of ball [0] is cue ball [1..nballs] is red ball*/
	public double I;      /**< moment of inertia of ball */
	
	public double d;      /**< diameter of ball*/
	public Vect r;      /**< position of ball*/
	public Vect v;      /**< speed of ball */
	public Vect w;      /**< spin of ball */
	public Vect[] b = new Vect[3];      /**< natural frame of ball */
	
	public int nr;      /**< ball counter */
	
	public Vect w2;
	/// <summary>
	/// 게임에 참여했는지
	/// </summary>
	public bool in_game = false;
	/// <summary>
	/// 화면에 보이는지 공의 위치와 뷰포트 위치에 따라 계산
	/// </summary>
	public int in_fov;              /**< is ball the view of the camera - temporaly use only */
	public int in_hole;             /**< is ball in hole */
	public int in_hole_store;       /**< is ball in hole - used when ball is pulled out of hole*/
	public int in_outlet;           /**< is ball in outlet - used when ball is pulled out of hole*/
	public int pathsize;            /**< size of ball trajectory path */
	public int pathcnt;             /**< counter to loop through ball trajectory path */
	public int ballcollicnt;        /**< helper used in ballcolli */
	public int wallcnt;             /**<  counter to avoid loop on wall border */
	
	/// <summary>
	/// 마지막 충돌 벽 인덱스
	/// </summary>
	public int final_wall_id = 0;
	public double final_wall_deltatime = 0f;
	
	/// <summary>
	/// shallow copy
	/// </summary>
	/// <param name="ball">Ball.</param>
	public void Copy(BallType ball)
	{
		// final_wall_id and final_wall_deltatime are not copied, so the target keeps its own
		// values for them.
		m = ball.m;
		I = ball.I;
		d = ball.d;
		r = ball.r;
		v = ball.v;
		w = ball.w;
		w2 = ball.w2;
		
		// The bound comes from the source array but writes go into this ball's own b. The target
		// must hold at least ball.b.Length entries; the initializer gives it 3.
		for (int i = 0; i < ball.b.Length; i++)
		{
			b[i] = ball.b[i];
		}
		nr = ball.nr;
		in_game = ball.in_game;
		in_fov = ball.in_fov;
		in_hole = ball.in_hole;
		in_hole_store = ball.in_hole_store;
		in_outlet = ball.in_outlet;
		pathsize = ball.pathsize;
		pathcnt = ball.pathcnt;
		ballcollicnt = ball.ballcollicnt;
		wallcnt = ball.wallcnt;
	}
};

[Serializable]
public class BorderType
{
	public int nr;         /**<wall counter */
	public int pnr;        /**<wall counter */
	public Vect r1;      /**<local wall position */
    public Vect r2;      /**<local wall position */
    public Vect r3;      /**<local wall position */
	public Vect n;     /**< wall normal */
	public double mu;        /**< wall friction */
	public double loss0;     /**< minimum energy loss due to contact with wall */
	public double loss_max;  /**< maximum energy loss due to contact with wall */
	public double loss_wspeed;   /**< energy loss per unit wall speed */
        
}

[Serializable]
public class HoleType
{

    public Vect pos;       /**< hole pos */
		
    public Vect open_dir;    /**< hole pointguide */
		
    public Vect aim;       /**< hole catch spot */
		
    public double r;          /**< radius hole */
    
}

[Serializable]
public class BordersType
{
  public int nr;         /**< number of walls and holes */
	public BorderType[] border;       /**< pointer to array of walls */
		
  public int holenr;
	public HoleType[] hole;          /**< pointer to array of holes */
}

[Serializable]
public class BallsType
{
  public int nr;         /**< number of balls on table */
	public PhysicGameType gametype;      /**< active ball 0 and #ball colors */
	public BallType[] ball;           /**< pointer to array of balls */
}

[Serializable]
public class SimulBallData
{
	public bool wall_colli;     /**<is ball colliding with a wall*/
	public Vect r;            /**<position of ball*/
}
/// <summary>
/// Every conversion shares the static scratch buffers below. Initialize must run before the
/// Vector2, Vector3 and Vect readers, or those buffers are null. Calls must not overlap, because
/// one call's bytes would overwrite another's.
/// </summary>
public class BallMathConverter{
	
	private static int endianDiff1;
	private static int endianDiff2;
	private static byte[] byteBlock;
	private static byte[] byteBlockX;
	private static byte[] byteBlockY;
	private static byte[] byteBlockZ;
	private static byte[] byteBlockVector3;
	
	private static byte[] byteDoubleBlock;
	private static byte[] byteDoubleBlockX;
	private static byte[] byteDoubleBlockY;
	private static byte[] byteDoubleBlockZ;
	private static byte[] byteDoubleBlockVect;

	public  BallMathConverter()
	{}
	public static void Initialize() 
	{
		// We want to reverse the byte order if the current platform is not what we want.
		// Set up the bitmasks so we can zero out bytes when we shift
		if (BitConverter.IsLittleEndian) 
		{
			endianDiff1 = 0;
			endianDiff2 = 0;
		} 
		else 
		{
			// Bit shift the byte block
			endianDiff1 = 3;
			// On a big-endian platform the offsets 3 and 1 make the index maps 0->3, 1->2, 2->1
			// and 3->0, which reverses the bytes. On little-endian both offsets are 0 and the
			// order is kept. Either way, float bytes are always exchanged in little-endian order.
			endianDiff2 = 1;
		}
		
		// Create the byte blocks
		if (byteBlock == null) 
		{
			// These buffers are only created once; later calls only refresh the endian offsets.
			byteBlock = new byte[4];
			byteBlockX = new byte[4];
			byteBlockY = new byte[4];
			byteBlockZ = new byte[4];
			byteBlockVector3 = new byte[12];
			byteDoubleBlock = new byte[8];
			byteDoubleBlockX = new byte[8];
			byteDoubleBlockY = new byte[8];
			byteDoubleBlockZ = new byte[8];
			byteDoubleBlockVect = new byte[24];
		}
	}
	
	/// <summary>
	/// Reads byteBlock, which must already hold the platform-order bytes of a float.
	/// </summary>
	private static void ConvertTo4Bytes(byte[] bytes)
	{
		bytes[0] = byteBlock[ endianDiff1        ];
		bytes[1] = byteBlock[1 + endianDiff2 ];
		bytes[2] = byteBlock[2 - endianDiff2 ];
		bytes[3] = byteBlock[3 - endianDiff1 ];
	}
	
	
	
	private static void ConvertFrom4Bytes(byte[] bytes)
	{
		byteBlock[ endianDiff1        ] = bytes[0];
		byteBlock[1 + endianDiff2 ] = bytes[1];
		byteBlock[2 - endianDiff2 ] = bytes[2];
		byteBlock[3 - endianDiff1 ] = bytes[3];
	}
	
	/// <summary>
	/// Returns a fresh array on each call, so the caller may keep it.
	/// </summary>
	public static byte[] ConvertFloatToBytes(float f)
	{
		byte[] floatbytes = new byte[4];
		ConvertFloatToBytes(f , floatbytes);
		
		return floatbytes;
	}	
	
	/// <summary>
	/// Doubles use platform byte order with no reordering, unlike floats.
	/// </summary>
	public static byte[] ConvertDoubleToBytes(double d)
	{
		byte[] bytes = BitConverter.GetBytes(d);
		return bytes;
	}
	
	public static List<byte> ConvertBytesToList(byte[] byteArray)
	{
		List<byte> byteList = new List<byte>();
		foreach(byte onebyte in byteArray)
		{
			byteList.Add(onebyte);
		}
		return byteList;
	}
	
	public static List<byte> ConvertFloatToByteList(float f)
	{
		return ConvertBytesToList(ConvertFloatToBytes(f));
	}
	
	public static List<byte> ConvertDoubleToByteList(double d)
	{
		byte[] bytes = ConvertDoubleToBytes(d);
		List<byte> byteList= new List<byte>();
		
		foreach(byte onebyte in bytes)
		{
			byteList.Add(onebyte);
		}
		return byteList;
	}
	
	public static List<byte> ConvertVector3ToByteList(UnityEngine.Vector3 v)
	{
		byte[] bytesblockx = ConvertFloatToBytes(v.x);
		byte[] bytesblocky = ConvertFloatToBytes(v.y);
		byte[] bytesblockz = ConvertFloatToBytes(v.z);
		List<byte> byteList = new List<byte>();
		foreach(byte onebyte in bytesblockx)
		{
			byteList.Add(onebyte);
		}
		foreach(byte onebyte in bytesblocky)
		{
			byteList.Add(onebyte);
		}
		foreach(byte onebyte in bytesblockz)
		{
			byteList.Add(onebyte);
		}
		return byteList;
	}
	
	public static List<byte> ConvertVectToByteList(Vect v)
	{
		byte[] bytesblockx = ConvertDoubleToBytes(v.x);
		byte[] bytesblocky = ConvertDoubleToBytes(v.y);
		byte[] bytesblockz = ConvertDoubleToBytes(v.z);
		List<byte> byteList = new List<byte>();
		foreach(byte onebyte in bytesblockx)
		{
			byteList.Add(onebyte);
		}
		foreach(byte onebyte in bytesblocky)
		{
			byteList.Add(onebyte);
		}
		foreach(byte onebyte in bytesblockz)
		{
			byteList.Add(onebyte);
		}
		return byteList;
	}
	
	public static List<byte> ConvertVector3ListToByteList(List<UnityEngine.Vector3> vecList)
	{
		List<byte> byteList = new List<byte>();
		
		foreach(UnityEngine.Vector3 v in vecList)
		{
			byte[] bytesblockx = ConvertFloatToBytes(v.x);
			byte[] bytesblocky = ConvertFloatToBytes(v.y);
			byte[] bytesblockz = ConvertFloatToBytes(v.z);
			
			foreach(byte onebyte in bytesblockx)
			{
				byteList.Add(onebyte);
			}
			foreach(byte onebyte in bytesblocky)
			{
				byteList.Add(onebyte);
			}
			foreach(byte onebyte in bytesblockz)
			{
				byteList.Add(onebyte);
			}
		}
		return byteList;
	}
	
	public static List<byte> ConvertVectListToByteList(List<Vect> vecList)
	{
		List<byte> byteList = new List<byte>();
		
		foreach(Vect v in vecList)
		{
			byte[] bytesblockx = ConvertDoubleToBytes(v.x);
			byte[] bytesblocky = ConvertDoubleToBytes(v.y);
			byte[] bytesblockz = ConvertDoubleToBytes(v.z);
			
			foreach(byte onebyte in bytesblockx)
			{
				byteList.Add(onebyte);
			}
			foreach(byte onebyte in bytesblocky)
			{
				byteList.Add(onebyte);
			}
			foreach(byte onebyte in bytesblockz)
			{
				byteList.Add(onebyte);
			}
		}
		return byteList;
	}
	
#region convert bytes
	
	public static void ConvertFloatToBytes(float f,byte[] bytes)
	{
		// This replaces the Initialize buffer with the new 4-byte array from GetBytes. Later reads
		// through byteBlock reuse that array.
		byteBlock =BitConverter.GetBytes(f);
		ConvertTo4Bytes(bytes);
	}
	
	/// <summary>
	/// Expects at least 4 bytes in little-endian order. Only the first 4 are read.
	/// </summary>
	public static float ConvertBytesToFloat(byte[] bytes)
	{
		ConvertFrom4Bytes(bytes);
		return BitConverter.ToSingle(byteBlock, 0);
	}
	
	
	
	/// <summary>
	/// Reads the first 8 bytes in platform order, which matches ConvertDoubleToBytes on the same
	/// platform.
	/// </summary>
	public static double ConvertBytesToDouble(byte[] bytes)
	{
		return BitConverter.ToDouble(bytes, 0);
	}
	
	
	/// <summary>
	/// Layout is x then y, 4 bytes each, so at least 8 bytes are needed.
	/// </summary>
	public static UnityEngine.Vector2 ConvertBytesToVector2(byte[] bytes)
	{
		for(int i=0;i<4;i++)
		{
			byteBlockX[i] = bytes[i];
			byteBlockY[i] = bytes[i+4];
		}
		
		UnityEngine.Vector2 v = new UnityEngine.Vector2();
		v.x = ConvertBytesToFloat(byteBlockX);
		v.y = ConvertBytesToFloat(byteBlockY);
		
		return v;
	}
	
	
	/// <summary>
	/// Layout is x, y, z at offsets 0, 4 and 8, so at least 12 bytes are needed.
	/// </summary>
	public static UnityEngine.Vector3 ConvertBytesToVector3(byte[] bytes)
	{
		for(int i=0;i<4;i++)
		{
			byteBlockX[i] = bytes[i];
			byteBlockY[i] = bytes[i+4];
			byteBlockZ[i] = bytes[i+8];
		}
		
		UnityEngine.Vector3 v = new UnityEngine.Vector3();
		v.x = ConvertBytesToFloat(byteBlockX);
		v.y = ConvertBytesToFloat(byteBlockY);
		v.z = ConvertBytesToFloat(byteBlockZ);
		
		return v;
	}
	
	/// <summary>
	/// Layout is x, y, z doubles at offsets 0, 8 and 16, so at least 24 bytes are needed.
	/// </summary>
	public static Vect ConvertBytesToVect(byte[] bytes)
	{
		for(int i=0;i<8;i++)
		{
			byteDoubleBlockX[i] = bytes[i];
			byteDoubleBlockY[i] = bytes[i+8];
			byteDoubleBlockZ[i] = bytes[i+16];
		}
		
		Vect v = new Vect();
		v.x = ConvertBytesToDouble(byteDoubleBlockX);
		v.y = ConvertBytesToDouble(byteDoubleBlockY);
		v.z = ConvertBytesToDouble(byteDoubleBlockZ);
		
		return v;
	}
	
	
	public static float ConvertByteListToFloat(List<byte> byteList)
	{
		return ConvertBytesToFloat(byteList.ToArray());
	}
	
	public static double ConvertByteListToDouble(List<byte> byteList)
	{
		return ConvertBytesToDouble(byteList.ToArray());
	}
	
	public static UnityEngine.Vector2 ConvertByteListToVector2(List<byte> byteList)
	{
		return ConvertBytesToVector2(byteList.ToArray());
	}
	
	public static UnityEngine.Vector3 ConvertByteListToVector3(List<byte> byteList)
	{
		return ConvertBytesToVector3(byteList.ToArray());
	}
	
	public static Vect ConvertByteListToVect(List<byte> byteList)
	{
		return ConvertBytesToVect (byteList.ToArray());
	}
	
	public static List<UnityEngine.Vector3> ConvertByteListToVector3List(List<byte> byteList)
	{
		// An empty or null list gives null, not an empty list.
		if(byteList == null || byteList.Count == 0)
			return null;
		
		List<UnityEngine.Vector3> vecList = new List<UnityEngine.Vector3>();
		int oneunitsize = 12;
		// Trailing bytes that do not fill a whole vector are ignored. For example, 30 bytes give 2
		// vectors and the last 6 bytes are dropped.
		int size = byteList.Count / oneunitsize;
		for(int j = 0 ; j < size ; j++)
		{
			for(int i = 0 ; i < oneunitsize ; i++)
			{
				byteBlockVector3[i] = byteList[j*oneunitsize+i];
			}
			UnityEngine.Vector3 v = ConvertBytesToVector3(byteBlockVector3);
			vecList.Add(v);
		}
		return vecList;
	}
	
	
	public static List<Vect> ConvertByteListToVectList(List<byte> byteList)
	{
		if(byteList == null || byteList.Count == 0)
			return null;
		
		List<Vect> vecList = new List<Vect>();
		int oneunitsize = 24;
		// Each vector is 24 bytes. Any remainder, such as the last 10 of 58 bytes, is dropped.
		int size = byteList.Count / oneunitsize;
		for(int j = 0 ; j < size ; j++)
		{
			for(int i = 0 ; i < oneunitsize ; i++)
			{
				byteDoubleBlockVect[i] = byteList[j*oneunitsize+i];
			}
			Vect v = ConvertBytesToVect(byteDoubleBlockVect);
			vecList.Add(v);
		}
		return vecList;
	}
	
	#endregion
}
