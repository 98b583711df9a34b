/*
 * Groups the lobby logging names. Each nested class pairs an EventName string with a Name enum
 * listing the entries filed under that event. Shop also carries fixed label strings. Everything is
 * static data, with no shared state and no required call order.
 */
using UnityEngine;

/// <summary>
/// LOBBY is static and serves only as a container. Its nested classes are ordinary classes whose
/// members are all static.
/// </summary>
public static class LOBBY
{
	/// <summary>
	/// Enum members here and in every nested class take implicit values from zero in declaration
	/// order. Inserting or reordering entries therefore changes the number of each later entry.
	/// </summary>
	public class Event
	{
		public static string EventName = "Event";

		public enum Name
		{
			Event,
			Event_Event,
			Event_Package,
			Event_Package_Buy,
			Event_Attention,
			Event_Attention_Add,
			Event_Roulet,
			Event_Roulet_Run,
			Event_Mission
		}
	}

	public class Mystatus
	{
		public static string EventName = "MyStatus";

		public enum Name
		{
			Mystatus,
			Mystatus_Nickname,
			Mystatus_Avatar,
			Mystatus_Avatar_Buy,
			Mystatus_Avata_BuyGoldTrophy
		}
	}

	public class Club
	{
		public static string EventName = "Club";

		public enum Name
		{
			Club,
			Club_Recommend_Join,
			Club_Attention,
			Club_Shop
		}
	}

	public class Cafe
	{
		public static string EventName = "Cafe";

		public enum Name
		{
			Cafe
		}
	}

	public class Setting
	{
		public static string EventName = "Setting";

		public enum Name
		{
			Setting,
			Setting_Push,
			Setting_Question,
			Setting_DropOut,
			Setting_Chatting,
			Setting_Coupon,
			Setting_Coupon_Register
		}
	}

	/// <summary>
	/// The enum entries begin with Rank rather than WeekRanking, so entry names cannot be built by
	/// prefixing this class's EventName.
	/// </summary>
	public class WeekRanking
	{
		public static string EventName = "WeekRanking";

		public enum Name
		{
			Rank,
			Rank_Category
		}
	}

	public class RewardAD
	{
		public static string EventName = "RewardAD";

		public enum Name
		{
			RewardAD,
			RewardAD_Success,
		}
	}

	public class Video
	{
		public static string EventName = "Video";

		public enum Name
		{
			Video
		}
	}

	public class Friend
	{
		public static string EventName = "Friend";

		public enum Name
		{
			Friend,
			Friend_Invite,
			Friend_Invite_Success,
			Friend_Gift,
			Friend_VS,
			Friend_VS_Mode
		}
	}

	public class MyEquipment
	{
		public static string EventName = "MyEquipment";

		public enum Name
		{
			MyEquipment,
			ChangeQue,
			MyEquipment_ChangeQueStar,
			MyEquipment_ChangeQueLevel,
			MyEquipment_Transcendence
		}
	}

	public class Transcend
	{
		public static string EventName = "Transcend";

		public enum Name
		{
			Transcend,
			Transcend_Buy,
			Transcend_Que_Run,
			Transcend_Character_Run,
			Transcend_MovementShop
		}
	}

	public class Shop
	{
		public static string EventName = "Shop";

		/// <summary>
		/// Fixed Korean label strings kept as static fields of Shop, separate from its Name enum.
		/// Editing one changes that text everywhere the field is read.
		/// </summary>
		public static string pay = "과금유저";

		public static string nopay = "무과금유저";

		public static string free = "무료";

		public static string coin = "골드";

		public static string cash = "다이아";

		public static string crystal = "크리스탈";

		public static string coupon = "쿠폰";

		public static string coupon50 = "50%쿠폰";

		public enum Name
		{
			Shop,
			Gacha_Que_Small,
			Gacha_Que_Large_Once,
			Gacha_Que_Large_Multi,
			Gacha_Char_Small_Once,
			Gacha_Char_Small_Multi,
			Gacha_Char_Large_Once,
			Gacha_char_Large_Multi,
			RecommendQue,
			RecommendQue_Rare,
			RecommendQue_Normal,
			RecommendQue_Experience,
			Daily,
			Daily_Buy_Normal,
			Daily_Buy_Option,
			Daily_Refresh,
			Firstbuypopup
		}
	}

	public class SpecialShop
	{
		public static string EventName = "SpecialShop";

		public enum Name
		{
			SpecialShop,
			SpecialShop_Myth,
			SpecialShop_Gold,
			SpecialShop_Silver,
			SpecialShop_Blue
		}
	}

	public class CashShop
	{
		public static string EventName = "CashShop";

		public enum Name
		{
			DiaShop,
			DiaShop_Buy,
			GoldShop,
			GoldShop_Buy,
			MonthlySpecial,
			MonthlySpecial_Buy
		}
	}
}
