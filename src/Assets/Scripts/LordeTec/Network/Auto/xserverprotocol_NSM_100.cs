/*
 * Declares message classes derived from XProtocol. Each one sets a fixed negative id in m_Protocol
 * in its constructor and overrides Sync to hand its fields, by ref, to the inherited Sync
 * overloads between SyncBegin(true) and SyncEnd(true). In every class the Sync calls follow the
 * field declaration order, so the order of those calls decides the order in which fields are
 * processed. Classes prefixed rq_ and rs_ mostly sit in adjacent-id pairs with the rq_ id one
 * lower, and any rs_ class with a result field syncs it first. Fields are int, long, one string,
 * and List<int> or List<long>; lists sit side by side as separate fields, and nothing in these
 * classes compares their lengths.
 */
using System.Collections.Generic;
using LordeTec;

// rs_error(-27135)
public class rs_error : XProtocol
{
	public int		cmd;
	public int				param;
	/// <summary>
	/// This is the only string field among these classes; how Sync handles a null string depends on
	/// XProtocol, not on this class.
	/// </summary>
	public string				message;
	

	public rs_error()
	{
		// This id sits apart from the -14xxx and -92xx values that every other class here uses.
		m_Protocol = -27135;
	}

	public override void Sync()
	{
		// Each field is passed by ref, so the inherited Sync overloads may assign it as well as
		// read it, and this one method can both fill and read the fields.
		SyncBegin(true);
		Sync(ref cmd);
		Sync(ref param);
		Sync(ref message);
		SyncEnd(true);
	}
};

// rq_cue_load(-14323)
public class rq_cue_load : XProtocol
{
	

	public rq_cue_load()
	{
		// This is one below rs_cue_load_old's -14322; with no fields, the id is all that sets this
		// class apart from the other field-less classes.
		m_Protocol = -14323;
	}

	public override void Sync()
	{
		// Nothing runs between SyncBegin and SyncEnd, but the pair still runs, as it does in every
		// field-less class here.
		SyncBegin(true);
		SyncEnd(true);
	}
};

// rs_cue_load_old(-14322)
public class rs_cue_load_old : XProtocol
{
	/// <summary>
	/// The twelve lists are synced whole, one after another; nothing here ties element i of one
	/// list to element i of another or checks that their counts agree.
	/// </summary>
	public List<long>				cueSerial;
	public List<int>				cueIndex;
	public List<int>				cueGrade;
	public List<int>				cueLevel;
	public List<long>				cueExp;
	public List<int>				cueAdvStat1;
	public List<int>				cueAdvStat2;
	public List<int>				cueAdvStat3;
	public List<int>				cueAdvStat4;
	public List<long>				createDate;
	public List<int>				destroyType;
	public List<long>				destroyTime;
	

	public rs_cue_load_old()
	{
		// rs_cue_load (-14268) syncs these same lists in the same order, with pageIndex before
		// them and cueSlot1 to cueSlot3 after them.
		m_Protocol = -14322;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref cueSerial);
		Sync(ref cueIndex);
		Sync(ref cueGrade);
		Sync(ref cueLevel);
		Sync(ref cueExp);
		Sync(ref cueAdvStat1);
		Sync(ref cueAdvStat2);
		Sync(ref cueAdvStat3);
		Sync(ref cueAdvStat4);
		Sync(ref createDate);
		Sync(ref destroyType);
		Sync(ref destroyTime);
		SyncEnd(true);
	}
};

// rq_message_pack_load(-14321)
public class rq_message_pack_load : XProtocol
{
	

	public rq_message_pack_load()
	{
		// This is one below rs_message_pack_load's -14320.
		m_Protocol = -14321;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
};

// rs_message_pack_load(-14320)
public class rs_message_pack_load : XProtocol
{
	/// <summary>
	/// Same serial, index, createDate list shape as rs_billiard_table_load and rs_avatar_load, with
	/// long serials and int indexes.
	/// </summary>
	public List<long>			packSerial;
	public List<int>			packIndex;
	public List<long>					createDate;
	

	public rs_message_pack_load()
	{
		m_Protocol = -14320;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref packSerial);
		Sync(ref packIndex);
		Sync(ref createDate);
		SyncEnd(true);
	}
};

// rs_cue_create(-14319)
public class rs_cue_create : XProtocol
{
	/// <summary>
	/// Holds one cue as scalars in the order of the rs_cue_load lists, except that the four
	/// cueAdvStat lists there become the single cueAdvStat list here.
	/// </summary>
	public long			cueSerial;
	public int			cueIndex;
	public int					grade;
	public int					level;
	public long							exp;
	/// <summary>
	/// Synced as one list between exp and createDate; nothing here fixes its length, so it carries
	/// however many entries the list holds.
	/// </summary>
	public List<int>		cueAdvStat;
	public long					createDate;
	public int					destroyType;
	public long							destroyTime;
	public int							cueSlot1;
	public int							cueSlot2;
	public int							cueSlot3;
	

	public rs_cue_create()
	{
		m_Protocol = -14319;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref cueSerial);
		Sync(ref cueIndex);
		Sync(ref grade);
		Sync(ref level);
		Sync(ref exp);
		Sync(ref cueAdvStat);
		Sync(ref createDate);
		Sync(ref destroyType);
		Sync(ref destroyTime);
		Sync(ref cueSlot1);
		Sync(ref cueSlot2);
		Sync(ref cueSlot3);
		SyncEnd(true);
	}
};

// rs_message_pack_create(-14318)
public class rs_message_pack_create : XProtocol
{
	public long				packSerial;
	public int				packIndex;
	/// <summary>
	/// Named createTime here, where rs_message_pack_load uses createDate; both are long.
	/// </summary>
	public long					createTime;
	

	public rs_message_pack_create()
	{
		m_Protocol = -14318;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref packSerial);
		Sync(ref packIndex);
		Sync(ref createTime);
		SyncEnd(true);
	}
};

// rs_billiard_table_create(-14317)
public class rs_billiard_table_create : XProtocol
{
	/// <summary>
	/// Same serial, index, createTime shape as rs_message_pack_create.
	/// </summary>
	public long		billiardTableSerial;
	public int		billiardTableIndex;
	public long				createTime;
	

	public rs_billiard_table_create()
	{
		m_Protocol = -14317;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref billiardTableSerial);
		Sync(ref billiardTableIndex);
		Sync(ref createTime);
		SyncEnd(true);
	}
};

// rq_piece_complete(-14316)
public class rq_piece_complete : XProtocol
{
	/// <summary>
	/// This is the only field; the next id up, -14315, belongs to rs_piece_complete.
	/// </summary>
	public long				pieceSerial;
	

	public rq_piece_complete()
	{
		m_Protocol = -14316;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref pieceSerial);
		SyncEnd(true);
	}
};

// rs_piece_complete(-14315)
public class rs_piece_complete : XProtocol
{
	/// <summary>
	/// Unlike the other piece classes, the fields after result name an item (itemSerial, itemType)
	/// rather than a piece.
	/// </summary>
	public int				result;
	public long				itemSerial;
	public int				itemType;
	

	public rs_piece_complete()
	{
		m_Protocol = -14315;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref itemSerial);
		Sync(ref itemType);
		SyncEnd(true);
	}
};

// rs_cue_update(-14314)
public class rs_cue_update : XProtocol
{
	/// <summary>
	/// Same first six fields in the same order as rs_cue_create, with cue-prefixed names for grade,
	/// level and exp, and no date, destroy or slot fields.
	/// </summary>
	public long			cueSerial;
	public int			cueIndex;
	public int					cueGrade;
	public int					cueLevel;
	public long							cueExp;
	public List<int>		cueAdvStat;
	

	public rs_cue_update()
	{
		m_Protocol = -14314;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref cueSerial);
		Sync(ref cueIndex);
		Sync(ref cueGrade);
		Sync(ref cueLevel);
		Sync(ref cueExp);
		Sync(ref cueAdvStat);
		SyncEnd(true);
	}
};

// rs_piece_update(-14313)
public class rs_piece_update : XProtocol
{
	/// <summary>
	/// Serial and amount only, the same two-field shape as rs_material_update.
	/// </summary>
	public long			pieceSerial;
	public int			pieceAmount;
	

	public rs_piece_update()
	{
		m_Protocol = -14313;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref pieceSerial);
		Sync(ref pieceAmount);
		SyncEnd(true);
	}
};

// rs_material_update(-14312)
public class rs_material_update : XProtocol
{
	public long				materialSerial;
	public int				materialAmount;
	

	public rs_material_update()
	{
		m_Protocol = -14312;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref materialSerial);
		Sync(ref materialAmount);
		SyncEnd(true);
	}
};

// rq_billiard_table_load(-14311)
public class rq_billiard_table_load : XProtocol
{
	

	public rq_billiard_table_load()
	{
		// This is one below rs_billiard_table_load's -14310.
		m_Protocol = -14311;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
};

// rs_billiard_table_load(-14310)
public class rs_billiard_table_load : XProtocol
{
	/// <summary>
	/// The three lists are synced whole and in turn; their entry counts are not compared here.
	/// </summary>
	public List<long>		billiardTableSerial;
	public List<int>		billiardTableIndex;
	public List<long>				createDate;
	

	public rs_billiard_table_load()
	{
		m_Protocol = -14310;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref billiardTableSerial);
		Sync(ref billiardTableIndex);
		Sync(ref createDate);
		SyncEnd(true);
	}
};

// rq_piece_load(-14309)
public class rq_piece_load : XProtocol
{
	

	public rq_piece_load()
	{
		// This is one below rs_piece_load's -14308.
		m_Protocol = -14309;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
};

// rs_piece_load(-14308)
public class rs_piece_load : XProtocol
{
	/// <summary>
	/// Four lists; rs_material_load syncs the same serial, index, amount, createDate order.
	/// </summary>
	public List<long>			pieceSerial;
	public List<int>			pieceIndex;
	public List<int>			pieceAmount;
	public List<long>					createDate;
	

	public rs_piece_load()
	{
		m_Protocol = -14308;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref pieceSerial);
		Sync(ref pieceIndex);
		Sync(ref pieceAmount);
		Sync(ref createDate);
		SyncEnd(true);
	}
};

// rq_material_load(-14307)
public class rq_material_load : XProtocol
{
	

	public rq_material_load()
	{
		// This is one below rs_material_load's -14306.
		m_Protocol = -14307;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
};

// rs_material_load(-14306)
public class rs_material_load : XProtocol
{
	/// <summary>
	/// Each list is passed to Sync as it stands; this class does not check for an empty or null
	/// list.
	/// </summary>
	public List<long>		materialSerial;
	public List<int>		materialIndex;
	public List<int>		materialAmount;
	public List<long>				createDate;
	

	public rs_material_load()
	{
		m_Protocol = -14306;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref materialSerial);
		Sync(ref materialIndex);
		Sync(ref materialAmount);
		Sync(ref createDate);
		SyncEnd(true);
	}
};

// rq_cue_deconstruct(-14305)
public class rq_cue_deconstruct : XProtocol
{
	/// <summary>
	/// A single cue serial, whereas rq_char_deconstruct carries a list of character serials.
	/// </summary>
	public long			cueSerial;
	

	public rq_cue_deconstruct()
	{
		m_Protocol = -14305;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref cueSerial);
		SyncEnd(true);
	}
};

// rs_cue_deconstruct(-14304)
public class rs_cue_deconstruct : XProtocol
{
	public int				result;
	public long			cueSerial;
	/// <summary>
	/// materialSerial and materialAmount are separate lists synced back to back, and nothing here
	/// checks that they are the same length.
	/// </summary>
	public List<int>		materialSerial;
	public List<int>		materialAmount;
	/// <summary>
	/// Synced last, after both lists.
	/// </summary>
	public int				gainCrystal;
	

	public rs_cue_deconstruct()
	{
		m_Protocol = -14304;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref cueSerial);
		Sync(ref materialSerial);
		Sync(ref materialAmount);
		Sync(ref gainCrystal);
		SyncEnd(true);
	}
};

// rq_cue_enhance(-14303)
public class rq_cue_enhance : XProtocol
{
	public long			cueSerial;
	/// <summary>
	/// Two lists follow the single cueSerial; their lengths are not compared here.
	/// </summary>
	public List<long>	materialSerial;
	public List<int>	materialAmount;
	

	public rq_cue_enhance()
	{
		m_Protocol = -14303;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref cueSerial);
		Sync(ref materialSerial);
		Sync(ref materialAmount);
		SyncEnd(true);
	}
};

// rs_cue_enhance(-14302)
public class rs_cue_enhance : XProtocol
{
	/// <summary>
	/// Holds the level and exp pair after result and serial; rs_char_enhance has the same shape for
	/// a character.
	/// </summary>
	public int				result;
	public long			cueSerial;
	public int				cueLevel;
	public long						cueExp;
	

	public rs_cue_enhance()
	{
		m_Protocol = -14302;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref cueSerial);
		Sync(ref cueLevel);
		Sync(ref cueExp);
		SyncEnd(true);
	}
};

// rq_cue_advstat_enhance(-14301)
public class rq_cue_advstat_enhance : XProtocol
{
	public long			cueSerial;
	/// <summary>
	/// statType follows cueSerial; rq_cue_advstat_enhance_auto uses the same two fields in the same
	/// order.
	/// </summary>
	public int			statType;
	

	public rq_cue_advstat_enhance()
	{
		m_Protocol = -14301;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref cueSerial);
		Sync(ref statType);
		SyncEnd(true);
	}
};

// rs_cue_advstat_enhance(-14300)
public class rs_cue_advstat_enhance : XProtocol
{
	public int				result;
	public long			cueSerial;
	/// <summary>
	/// Type comes before level, after result and cueSerial; rs_cue_advstat_enhance_auto has the
	/// identical layout.
	/// </summary>
	public int					cueAdvStatType;
	public int					cueAdvStatLevel;
	

	public rs_cue_advstat_enhance()
	{
		m_Protocol = -14300;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref cueSerial);
		Sync(ref cueAdvStatType);
		Sync(ref cueAdvStatLevel);
		SyncEnd(true);
	}
};

// rq_cue_upgrade(-14299)
public class rq_cue_upgrade : XProtocol
{
	public long				cueSerial;
	/// <summary>
	/// A list of cue serials, where rq_cue_enhance takes material serials and amounts.
	/// </summary>
	public List<long>		materialCueSerial;
	

	public rq_cue_upgrade()
	{
		m_Protocol = -14299;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref cueSerial);
		Sync(ref materialCueSerial);
		SyncEnd(true);
	}
};

// rs_cue_upgrade(-14298)
public class rs_cue_upgrade : XProtocol
{
	/// <summary>
	/// Same result, serial, grade shape as rs_cue_transcend, rs_char_upgrade and rs_char_transcend.
	/// </summary>
	public int				result;
	public long				cueSerial;
	public int				cueGrade;
	

	public rs_cue_upgrade()
	{
		m_Protocol = -14298;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref cueSerial);
		Sync(ref cueGrade);
		SyncEnd(true);
	}
};

// rs_material_create(-14297)
public class rs_material_create : XProtocol
{
	/// <summary>
	/// Same serial, index, amount, createDate order as one entry of rs_material_load's lists.
	/// </summary>
	public long					materialSerial;
	public int					materialIndex;
	public int					materialAmount;
	public long					createDate;
	

	public rs_material_create()
	{
		m_Protocol = -14297;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref materialSerial);
		Sync(ref materialIndex);
		Sync(ref materialAmount);
		Sync(ref createDate);
		SyncEnd(true);
	}
};

// rs_piece_create(-14296)
public class rs_piece_create : XProtocol
{
	/// <summary>
	/// Same order as one entry of rs_piece_load's lists.
	/// </summary>
	public long			pieceSerial;
	public int			pieceIndex;
	public int					pieceAmount;
	public long					createDate;
	

	public rs_piece_create()
	{
		m_Protocol = -14296;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref pieceSerial);
		Sync(ref pieceIndex);
		Sync(ref pieceAmount);
		Sync(ref createDate);
		SyncEnd(true);
	}
};

// rq_user_update(-14295)
public class rq_user_update : XProtocol
{
	

	public rq_user_update()
	{
		// No fields; the id is one below rs_user_update's -14294.
		m_Protocol = -14295;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
};

// rs_user_update(-14294)
public class rs_user_update : XProtocol
{
	/// <summary>
	/// Ten scalars synced in declaration order; coin is the only long, and changing any field's
	/// type changes which Sync overload is called for it.
	/// </summary>
	public int			cash;
	public long			coin;
	public int			crystal;
	public int			battleCoin;
	public int			grade;
	public int						lv;
	public int					exp;
	public int				goldTrophy;
	public int				profileBorder;
	public int				avatar;
	

	public rs_user_update()
	{
		m_Protocol = -14294;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref cash);
		Sync(ref coin);
		Sync(ref crystal);
		Sync(ref battleCoin);
		Sync(ref grade);
		Sync(ref lv);
		Sync(ref exp);
		Sync(ref goldTrophy);
		Sync(ref profileBorder);
		Sync(ref avatar);
		SyncEnd(true);
	}
};

// rq_alive(-14293)
public class rq_alive : XProtocol
{
	

	public rq_alive()
	{
		// Field-less, like rs_alive at the next id up.
		m_Protocol = -14293;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
};

// rs_alive(-14292)
public class rs_alive : XProtocol
{
	

	public rs_alive()
	{
		m_Protocol = -14292;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
};

// rs_level_up(-14291)
public class rs_level_up : XProtocol
{
	/// <summary>
	/// This is the only field; no serial accompanies it.
	/// </summary>
	public int				level;
	

	public rs_level_up()
	{
		m_Protocol = -14291;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref level);
		SyncEnd(true);
	}
};

// rs_cue_destroy(-14290)
public class rs_cue_destroy : XProtocol
{
	/// <summary>
	/// Only the serial; rs_char_destroy has the same single-long shape.
	/// </summary>
	public long			cueSerial;
	

	public rs_cue_destroy()
	{
		m_Protocol = -14290;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref cueSerial);
		SyncEnd(true);
	}
};

// rq_set_event(-14288)
public class rq_set_event : XProtocol
{
	/// <summary>
	/// A single int; rs_set_event at -14287 has result and eventMask.
	/// </summary>
	public int				eventId;
	

	public rq_set_event()
	{
		m_Protocol = -14288;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref eventId);
		SyncEnd(true);
	}
};

// rs_set_event(-14287)
public class rs_set_event : XProtocol
{
	public int			result;
	public int				eventMask;
	

	public rs_set_event()
	{
		m_Protocol = -14287;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref eventMask);
		SyncEnd(true);
	}
};

// rq_cue_advstat_enhance_auto(-14286)
public class rq_cue_advstat_enhance_auto : XProtocol
{
	/// <summary>
	/// Same fields and order as rq_cue_advstat_enhance; only the id set in the constructor differs.
	/// </summary>
	public long			cueSerial;
	public int			statType;
	

	public rq_cue_advstat_enhance_auto()
	{
		m_Protocol = -14286;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref cueSerial);
		Sync(ref statType);
		SyncEnd(true);
	}
};

// rs_cue_advstat_enhance_auto(-14285)
public class rs_cue_advstat_enhance_auto : XProtocol
{
	/// <summary>
	/// Same layout as rs_cue_advstat_enhance; only the id differs.
	/// </summary>
	public int				result;
	public long			cueSerial;
	public int					cueAdvStatType;
	public int					cueAdvStatLevel;
	

	public rs_cue_advstat_enhance_auto()
	{
		m_Protocol = -14285;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref cueSerial);
		Sync(ref cueAdvStatType);
		Sync(ref cueAdvStatLevel);
		SyncEnd(true);
	}
};

// rq_char_load(-14284)
public class rq_char_load : XProtocol
{
	

	public rq_char_load()
	{
		// This is one below rs_char_load_old's -14283.
		m_Protocol = -14284;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
};

// rs_char_load_old(-14283)
public class rs_char_load_old : XProtocol
{
	/// <summary>
	/// The six lists are synced whole in turn; rs_char_load (-14266) adds pageIndex before the same
	/// lists.
	/// </summary>
	public List<long>				charSerial;
	public List<int>				charIndex;
	public List<int>				charGrade;
	public List<int>				charLevel;
	public List<long>				charExp;
	public List<long>				createDate;
	

	public rs_char_load_old()
	{
		m_Protocol = -14283;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref charSerial);
		Sync(ref charIndex);
		Sync(ref charGrade);
		Sync(ref charLevel);
		Sync(ref charExp);
		Sync(ref createDate);
		SyncEnd(true);
	}
};

// rs_char_create(-14282)
public class rs_char_create : XProtocol
{
	/// <summary>
	/// Holds one character as scalars, in the order of the rs_char_load_old lists.
	/// </summary>
	public long		charSerial;
	public int		charIndex;
	public int				grade;
	public int				level;
	public long						exp;
	public long				createDate;
	

	public rs_char_create()
	{
		m_Protocol = -14282;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref charSerial);
		Sync(ref charIndex);
		Sync(ref grade);
		Sync(ref level);
		Sync(ref exp);
		Sync(ref createDate);
		SyncEnd(true);
	}
};

// rq_char_deconstruct(-14281)
public class rq_char_deconstruct : XProtocol
{
	/// <summary>
	/// A list of serials, so one message can name several characters; an empty list is still
	/// synced.
	/// </summary>
	public List<long>			charSerial;
	

	public rq_char_deconstruct()
	{
		m_Protocol = -14281;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref charSerial);
		SyncEnd(true);
	}
};

// rs_char_deconstruct(-14280)
public class rs_char_deconstruct : XProtocol
{
	public int				result;
	public List<long>		charSerial;
	/// <summary>
	/// Named materialIndex here, where rs_cue_deconstruct uses materialSerial; both are
	/// List&lt;int&gt;.
	/// </summary>
	public List<int>		materialIndex;
	public List<int>		materialAmount;
	

	public rs_char_deconstruct()
	{
		m_Protocol = -14280;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref charSerial);
		Sync(ref materialIndex);
		Sync(ref materialAmount);
		SyncEnd(true);
	}
};

// rq_char_enhance(-14279)
public class rq_char_enhance : XProtocol
{
	public long			charSerial;
	/// <summary>
	/// Three lists follow charSerial: material character serials, then material serials and
	/// amounts.
	/// </summary>
	public List<long>		materialCharSerial;
	public List<long>	materialSerial;
	public List<int>	materialAmount;
	

	public rq_char_enhance()
	{
		m_Protocol = -14279;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref charSerial);
		Sync(ref materialCharSerial);
		Sync(ref materialSerial);
		Sync(ref materialAmount);
		SyncEnd(true);
	}
};

// rs_char_enhance(-14278)
public class rs_char_enhance : XProtocol
{
	public int				result;
	public long			charSerial;
	public int				charLevel;
	public long						charExp;
	

	public rs_char_enhance()
	{
		m_Protocol = -14278;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref charSerial);
		Sync(ref charLevel);
		Sync(ref charExp);
		SyncEnd(true);
	}
};

// rq_char_upgrade(-14277)
public class rq_char_upgrade : XProtocol
{
	public long				charSerial;
	/// <summary>
	/// Same serial-plus-list shape as rq_cue_upgrade.
	/// </summary>
	public List<long>		materialCharSerial;
	

	public rq_char_upgrade()
	{
		m_Protocol = -14277;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref charSerial);
		Sync(ref materialCharSerial);
		SyncEnd(true);
	}
};

// rs_char_upgrade(-14276)
public class rs_char_upgrade : XProtocol
{
	public int				result;
	public long				charSerial;
	public int				charGrade;
	

	public rs_char_upgrade()
	{
		m_Protocol = -14276;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref charSerial);
		Sync(ref charGrade);
		SyncEnd(true);
	}
};

// rs_char_destroy(-14275)
public class rs_char_destroy : XProtocol
{
	public long		charSerial;
	

	public rs_char_destroy()
	{
		m_Protocol = -14275;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref charSerial);
		SyncEnd(true);
	}
};

// rq_char_equip(-14274)
public class rq_char_equip : XProtocol
{
	/// <summary>
	/// equipSlot comes before charSerial, and rs_char_equip keeps that order after result.
	/// </summary>
	public int		equipSlot;
	public long		charSerial;
	

	public rq_char_equip()
	{
		m_Protocol = -14274;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref equipSlot);
		Sync(ref charSerial);
		SyncEnd(true);
	}
};

// rs_char_equip(-14273)
public class rs_char_equip : XProtocol
{
	public int				result;
	public int				equipSlot;
	public long				charSerial;
	

	public rs_char_equip()
	{
		m_Protocol = -14273;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref equipSlot);
		Sync(ref charSerial);
		SyncEnd(true);
	}
};

// rs_equip_info(-14272)
public class rs_equip_info : XProtocol
{
	public long			cueSerial;
	/// <summary>
	/// One cue serial followed by a list of character serials.
	/// </summary>
	public List<long>	charSerial;
	

	public rs_equip_info()
	{
		m_Protocol = -14272;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref cueSerial);
		Sync(ref charSerial);
		SyncEnd(true);
	}
};

// rs_char_skill_use_count(-14271)
public class rs_char_skill_use_count : XProtocol
{
	/// <summary>
	/// Two parallel int lists; nothing here checks that charIndex and useCount have equal counts.
	/// </summary>
	public List<int>	charIndex;
	public List<int>	useCount;
	

	public rs_char_skill_use_count()
	{
		m_Protocol = -14271;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref charIndex);
		Sync(ref useCount);
		SyncEnd(true);
	}
};

// rq_char_exchange_equip(-14270)
public class rq_char_exchange_equip : XProtocol
{
	/// <summary>
	/// Two single serials rather than a list.
	/// </summary>
	public long		charSerial01;
	public long		charSerial02;
	

	public rq_char_exchange_equip()
	{
		m_Protocol = -14270;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref charSerial01);
		Sync(ref charSerial02);
		SyncEnd(true);
	}
};

// rs_char_exchange_equip(-14269)
public class rs_char_exchange_equip : XProtocol
{
	public int				result;
	/// <summary>
	/// A list of serials after result, where rq_char_exchange_equip carries two single fields.
	/// </summary>
	public List<long>		charSerial;
	

	public rs_char_exchange_equip()
	{
		m_Protocol = -14269;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref charSerial);
		SyncEnd(true);
	}
};

// rs_cue_load(-14268)
public class rs_cue_load : XProtocol
{
	/// <summary>
	/// pageIndex is synced before every list, so it is handled first; the lists after it match
	/// rs_cue_load_old plus the three cueSlot lists.
	/// </summary>
	public int					pageIndex;
	public List<long>				cueSerial;
	public List<int>				cueIndex;
	public List<int>				cueGrade;
	public List<int>				cueLevel;
	public List<long>				cueExp;
	public List<int>				cueAdvStat1;
	public List<int>				cueAdvStat2;
	public List<int>				cueAdvStat3;
	public List<int>				cueAdvStat4;
	public List<long>				createDate;
	public List<int>				destroyType;
	public List<long>				destroyTime;
	public List<int>				cueSlot1;
	public List<int>				cueSlot2;
	public List<int>				cueSlot3;
	

	public rs_cue_load()
	{
		m_Protocol = -14268;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref pageIndex);
		Sync(ref cueSerial);
		Sync(ref cueIndex);
		Sync(ref cueGrade);
		Sync(ref cueLevel);
		Sync(ref cueExp);
		Sync(ref cueAdvStat1);
		Sync(ref cueAdvStat2);
		Sync(ref cueAdvStat3);
		Sync(ref cueAdvStat4);
		Sync(ref createDate);
		Sync(ref destroyType);
		Sync(ref destroyTime);
		Sync(ref cueSlot1);
		Sync(ref cueSlot2);
		Sync(ref cueSlot3);
		SyncEnd(true);
	}
};

// rs_cue_load_end(-14267)
public class rs_cue_load_end : XProtocol
{
	

	public rs_cue_load_end()
	{
		// Field-less, and one above rs_cue_load's -14268.
		m_Protocol = -14267;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
};

// rs_char_load(-14266)
public class rs_char_load : XProtocol
{
	/// <summary>
	/// Like rs_char_load_old, with pageIndex synced first.
	/// </summary>
	public int					pageIndex;
	public List<long>				charSerial;
	public List<int>				charIndex;
	public List<int>				charGrade;
	public List<int>				charLevel;
	public List<long>				charExp;
	public List<long>				createDate;
	

	public rs_char_load()
	{
		m_Protocol = -14266;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref pageIndex);
		Sync(ref charSerial);
		Sync(ref charIndex);
		Sync(ref charGrade);
		Sync(ref charLevel);
		Sync(ref charExp);
		Sync(ref createDate);
		SyncEnd(true);
	}
};

// rs_char_load_end(-14265)
public class rs_char_load_end : XProtocol
{
	

	public rs_char_load_end()
	{
		// Field-less, and one above rs_char_load's -14266.
		m_Protocol = -14265;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
};

// rq_cue_transcend(-14264)
public class rq_cue_transcend : XProtocol
{
	/// <summary>
	/// Only the serial, unlike rq_cue_upgrade, which also lists material cues.
	/// </summary>
	public long				cueSerial;
	

	public rq_cue_transcend()
	{
		m_Protocol = -14264;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref cueSerial);
		SyncEnd(true);
	}
};

// rs_cue_transcend(-14263)
public class rs_cue_transcend : XProtocol
{
	public int				result;
	public long				cueSerial;
	public int				cueGrade;
	

	public rs_cue_transcend()
	{
		m_Protocol = -14263;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref cueSerial);
		Sync(ref cueGrade);
		SyncEnd(true);
	}
};

// rq_char_transcend(-14262)
public class rq_char_transcend : XProtocol
{
	public long			charSerial;
	

	public rq_char_transcend()
	{
		m_Protocol = -14262;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref charSerial);
		SyncEnd(true);
	}
};

// rs_char_transcend(-14261)
public class rs_char_transcend : XProtocol
{
	public int				result;
	public long				charSerial;
	public int				charGrade;
	

	public rs_char_transcend()
	{
		m_Protocol = -14261;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref charSerial);
		Sync(ref charGrade);
		SyncEnd(true);
	}
};

// rq_cue_slot_open(-14260)
public class rq_cue_slot_open : XProtocol
{
	public long			cueSerial;
	/// <summary>
	/// cueSlotNum is synced after cueSerial; rs_cue_slot_open repeats both after result.
	/// </summary>
	public int			cueSlotNum;
	

	public rq_cue_slot_open()
	{
		m_Protocol = -14260;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref cueSerial);
		Sync(ref cueSlotNum);
		SyncEnd(true);
	}
};

// rs_cue_slot_open(-14259)
public class rs_cue_slot_open : XProtocol
{
	public int				result;
	public long			cueSerial;
	public int				cueSlotNum;
	

	public rs_cue_slot_open()
	{
		m_Protocol = -14259;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref cueSerial);
		Sync(ref cueSlotNum);
		SyncEnd(true);
	}
};

// rq_cue_slot_set(-14258)
public class rq_cue_slot_set : XProtocol
{
	/// <summary>
	/// Three fields; rs_cue_slot_set repeats all of them, in this order, after result.
	/// </summary>
	public long			cueSerial;
	public int			cueSlotNum;
	public int			itemIndex;
	

	public rq_cue_slot_set()
	{
		m_Protocol = -14258;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref cueSerial);
		Sync(ref cueSlotNum);
		Sync(ref itemIndex);
		SyncEnd(true);
	}
};

// rs_cue_slot_set(-14257)
public class rs_cue_slot_set : XProtocol
{
	public int				result;
	public long			cueSerial;
	public int				cueSlotNum;
	public int				itemIndex;
	

	public rs_cue_slot_set()
	{
		m_Protocol = -14257;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref cueSerial);
		Sync(ref cueSlotNum);
		Sync(ref itemIndex);
		SyncEnd(true);
	}
};

// rq_avatar_load(-14256)
public class rq_avatar_load : XProtocol
{
	

	public rq_avatar_load()
	{
		// This is one below rs_avatar_load's -14255.
		m_Protocol = -14256;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
};

// rs_avatar_load(-14255)
public class rs_avatar_load : XProtocol
{
	/// <summary>
	/// Same three-list shape as rs_billiard_table_load.
	/// </summary>
	public List<long>		avatarSerial;
	public List<int>		avatarIndex;
	public List<long>				createDate;
	

	public rs_avatar_load()
	{
		m_Protocol = -14255;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref avatarSerial);
		Sync(ref avatarIndex);
		Sync(ref createDate);
		SyncEnd(true);
	}
};

// rs_avatar_create(-14254)
public class rs_avatar_create : XProtocol
{
	/// <summary>
	/// Holds one avatar as scalars, in the order of rs_avatar_load's lists.
	/// </summary>
	public long			avatarSerial;
	public int			avatarIndex;
	public long					createDate;
	

	public rs_avatar_create()
	{
		m_Protocol = -14254;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref avatarSerial);
		Sync(ref avatarIndex);
		Sync(ref createDate);
		SyncEnd(true);
	}
};

// rq_avatar_set(-14253)
public class rq_avatar_set : XProtocol
{
	/// <summary>
	/// Chooses by avatarIndex, not avatarSerial; rs_avatar_set has the index after result.
	/// </summary>
	public int			avatarIndex;
	

	public rq_avatar_set()
	{
		m_Protocol = -14253;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref avatarIndex);
		SyncEnd(true);
	}
};

// rs_avatar_set(-14252)
public class rs_avatar_set : XProtocol
{
	public int				result;
	public int				avatarIndex;
	

	public rs_avatar_set()
	{
		m_Protocol = -14252;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref result);
		Sync(ref avatarIndex);
		SyncEnd(true);
	}
};

// rq_update_timer(-9207)
public class rq_update_timer : XProtocol
{
	public int		type;
	

	public rq_update_timer()
	{
		// From here on the ids are in the -92xx range instead of -14xxx.
		m_Protocol = -9207;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref type);
		SyncEnd(true);
	}
};

// rs_update_timer(-9206)
public class rs_update_timer : XProtocol
{
	/// <summary>
	/// type comes first, as in rq_update_timer, followed by the long time and an int typeValue.
	/// </summary>
	public int					type;
	public long				time;
	public int						typeValue;
	

	public rs_update_timer()
	{
		m_Protocol = -9206;
	}

	public override void Sync()
	{
		SyncBegin(true);
		Sync(ref type);
		Sync(ref time);
		Sync(ref typeValue);
		SyncEnd(true);
	}
};

// rq_friend_list(-9205)
public class rq_friend_list : XProtocol
{
	

	public rq_friend_list()
	{
		// Field-less like the other load classes; -9205 is the last id here.
		m_Protocol = -9205;
	}

	public override void Sync()
	{
		SyncBegin(true);
		SyncEnd(true);
	}
};
