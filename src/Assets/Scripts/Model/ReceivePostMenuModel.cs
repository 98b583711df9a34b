/*
 * Holds the mail data and converts server replies into it. ReceivePostData replaces the post list
 * and a serial-to-position map. ReceiveReadPostData and ReceiveReadPostDatas store single or bulk
 * claim results, classify each by post type and item index, and raise events that the controller
 * answers with popups.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PostDatas
{
	public long PostSerial;
	public long FromSerial;
	public string FromNickname;
	public int AvatarIndex;
	public string FromProfileImageUrl;
	public string Message;
	public int Grade;
	public int Lvl;
	public int PostType;
	public int ItemIndex;
	public int ItemAmount;
	public bool Received;
	public long RemainTime;
	public bool GachaTypeIsCharacter;
	public int fromProfileBorder;
	public int fromAvatar;
}

public class ReadPostData
{
	public long PostSerial;
	public int PostType;
	public int ItemIndex;
	public int ItemAmount;
	public int CueGrade;
	public int CueLevel;
}

public class ReceivePostMenuModel
{
	public delegate void _ReceivedPostData();
	public event _ReceivedPostData ReceivedPostData;

	public delegate void _ReadPostData();
	public event _ReadPostData ReadPostData;

	public delegate void _ReadPostDatas();
	public event _ReadPostDatas ReadPostDatas;

	public enum ReceiveItemType
	{
		COIN,
		CASH,
		CRYSTAL,
		SILVER_TROPHY,
		CUE,
		CUEPIECE,
		MATERIAL,
		CHARACTER,
		GACHA,
		TRANSCEND,
		ARENATICKET,
		CUE_COUPON,
		GOLD_TROPHY,
		CUE_FREE_COUPON_ONCE
	}

	public List<PostDatas> PostData = new List<PostDatas> ();
	/// <summary>
	/// Maps PostSerial to position in PostData; it is rebuilt together with the list, so reply
	/// serials can be traced back to their post.
	/// </summary>
	public Dictionary<long, int> PostSerialIndexList = new Dictionary<long, int>();
	/// <summary>
	/// Result of the latest single claim; CurrReceiveItemType holds its parsed type.
	/// </summary>
	public ReadPostData ReadPost;
	public ReceiveItemType CurrReceiveItemType;

	/// <summary>
	/// Successful bulk-claim results. The per-type lists below store the reply's loop index i for
	/// each entry.
	/// </summary>
	public List<ReadPostData> ReadPosts = new List<ReadPostData>();
	public List<int> CueIndexList = new List<int>();
	public List<int> CashIndexList = new List<int>();
	public List<int> CrystalIndexList = new List<int>();
	public List<int> CuePieceIndexList = new List<int>();
	public List<int> MaterialIndexList = new List<int>();
	public List<int> CharacterIndexList = new List<int>();
	public List<int> GachaIndexList = new List<int>();
	public List<int> TranscendIndexList = new List<int>();
	public List<int> ArenaTicketIndexList = new List<int>();
	public List<int> CueCouponIndexList = new List<int>();
	public List<int> CueFreeCouponOnceIndexList = new List<int>();

	/// <summary>
	/// Coin and trophy rewards from a bulk claim are summed here rather than indexed.
	/// </summary>
	public int TotalGoldAmount;
	public int TotalSilverTrophyAmount;
	public int TotalGoldTrophyAmount;

	/// <summary>
	/// Every incoming post starts as not received. Dictionary.Add throws ArgumentException if two
	/// posts share a PostSerial. The event fires only after both collections are rebuilt.
	/// </summary>
	public void ReceivePostData(List<PostDatas> postData)
	{
		this.PostData.Clear ();
		this.PostSerialIndexList.Clear ();

		for (int i = 0; i < postData.Count; i++) 
		{
			postData[i].Received = false;
			this.PostData.Add (postData [i]);
			this.PostSerialIndexList.Add (postData [i].PostSerial, i);
		}

		if (ReceivedPostData != null)
			ReceivedPostData ();
	}

	public void ReceiveReadPostData(rs_read_post Protocol)
	{
		ReadPost = new ReadPostData ();
		
		ReadPost.PostSerial = Protocol.postSerial;
		ReadPost.PostType = Protocol.postType;
		ReadPost.ItemIndex = Protocol.itemIndex;
		// itemParam1 fills both ItemAmount and CueGrade, and consumers read whichever field suits
		// the item type; itemParam2 is the level.
		ReadPost.ItemAmount = Protocol.itemParam1;
		ReadPost.CueGrade = Protocol.itemParam1;
		ReadPost.CueLevel = Protocol.itemParam2;
		
		CurrReceiveItemType = PostItemParase (ReadPost.PostType, ReadPost.ItemIndex);
		
		if (this.ReadPostData != null)
			this.ReadPostData ();
	}

	public void ReceiveReadPostDatas(rs_read_post_list Protocol)
	{
		// Clears all results and totals first, so a new bulk reply never mixes with the previous
		// one.
		ReadPosts.Clear ();
		TotalGoldAmount = 0;
		TotalSilverTrophyAmount = 0;
		TotalGoldTrophyAmount = 0;
		
		this.CashIndexList.Clear ();
		this.CrystalIndexList.Clear ();
		this.CueIndexList.Clear ();
		this.MaterialIndexList.Clear ();
		this.CuePieceIndexList.Clear ();
		this.CharacterIndexList.Clear ();
		this.GachaIndexList.Clear ();
		this.TranscendIndexList.Clear ();
		this.ArenaTicketIndexList.Clear ();
		this.CueCouponIndexList.Clear ();
		this.CueFreeCouponOnceIndexList.Clear ();

		for (int i = 0; i < Protocol.result.Count; i++) 
		{
			// Entries with a nonzero result are skipped and are neither stored nor counted.
			if (Protocol.result [i] != 0)
				continue;
			
			ReadPostData newReadPostData = new ReadPostData ();
			
			newReadPostData.PostSerial = Protocol.postSerial [i];
			newReadPostData.PostType = Protocol.postType [i];
			newReadPostData.ItemIndex = Protocol.itemIndex [i];
			newReadPostData.ItemAmount = Protocol.itemParam1 [i];
			newReadPostData.CueGrade = Protocol.itemParam1 [i];
			newReadPostData.CueLevel = Protocol.itemParam2 [i];
			
			this.ReadPosts.Add (newReadPostData);
			
			switch (PostItemParase(newReadPostData.PostType, newReadPostData.ItemIndex)) 
			{
			case ReceiveItemType.COIN:
				TotalGoldAmount += newReadPostData.ItemAmount;
				break;
			case ReceiveItemType.CRYSTAL:
				CrystalIndexList.Add (i);
				break;
			case ReceiveItemType.SILVER_TROPHY:
				TotalSilverTrophyAmount += newReadPostData.ItemAmount;
				break;
			case ReceiveItemType.GOLD_TROPHY:
				TotalGoldTrophyAmount += newReadPostData.ItemAmount;
				break;
			case ReceiveItemType.CASH:
				CashIndexList.Add (i);
				break;
			case ReceiveItemType.CUE:
				CueIndexList.Add (i);
				break;
			case ReceiveItemType.MATERIAL:
				MaterialIndexList.Add (i);
				break;
			case ReceiveItemType.CUEPIECE:
				CuePieceIndexList.Add (i);
				break;
			case ReceiveItemType.CHARACTER:
				CharacterIndexList.Add (i);
				break;
			case ReceiveItemType.GACHA:
				GachaIndexList.Add (i);
				break;
			case ReceiveItemType.TRANSCEND:
				TranscendIndexList.Add (i);
				break;
			case ReceiveItemType.ARENATICKET:
				ArenaTicketIndexList.Add (i);
				break;
			case ReceiveItemType.CUE_COUPON:
				CueCouponIndexList.Add (i);
				break;
			case ReceiveItemType.CUE_FREE_COUPON_ONCE:
				CueFreeCouponOnceIndexList.Add (i);
				break;
			}
		}
		
		// If no entry succeeded, ReadPostDatas is not raised and no popup chain starts.
		if (ReadPosts.Count <= 0)
			return;
		
		if (ReadPostDatas != null)
			ReadPostDatas ();
	}

	/// <summary>
	/// Maps a post type and item index to an item type. Example: type 6 with index 2410 gives
	/// CUE_FREE_COUPON_ONCE, and type 6 with any unlisted index gives MATERIAL. Type 1 with an
	/// unlisted index breaks out to the COIN fallback, as does any unlisted post type.
	/// </summary>
	public static ReceiveItemType PostItemParase(int postType, int itemIndex)
	{
		switch(postType)
		{
		case 1:	//currency
			switch(itemIndex)
			{
			case 1:		//coins
				return ReceiveItemType.COIN;
			case 2:		//cash
				return ReceiveItemType.CASH;
			case 3:		//crystals
				return ReceiveItemType.CRYSTAL;
			case 5:		//trophies
				return ReceiveItemType.SILVER_TROPHY;
			case 12:	//trophies
				return ReceiveItemType.GOLD_TROPHY;
			}
			break;
		case 2:	//cue
			return ReceiveItemType.CUE;
		case 5:	//cuepiece
			return ReceiveItemType.CUEPIECE;
		case 6:	//material
			switch(itemIndex)
			{
			case 2200:
				return ReceiveItemType.TRANSCEND;
			case 2300:
				return ReceiveItemType.ARENATICKET;
			case 2400:
			case 2420:
			case 2430:
				return ReceiveItemType.CUE_COUPON;
			case 2410:
				return ReceiveItemType.CUE_FREE_COUPON_ONCE;
			default:
				return ReceiveItemType.MATERIAL;
			}
        case 7:	//character
            return ReceiveItemType.CHARACTER;
		case 8:	//gacha
			return ReceiveItemType.GACHA;
		}
		
		return ReceiveItemType.COIN;
	}
}
