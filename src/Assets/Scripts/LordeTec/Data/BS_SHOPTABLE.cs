/*
 * Holds one shop row read from a TextAssetReader. Read calls the base Load, then reads a memo,
 * descriptors, one shared item index, parameter and value ints, daily-buy settings, a payment type
 * and cost, and finally a pack image name. That order is fixed and must match the data. Any
 * exception is logged and reported as false.
 */
using System;
using UnityEngine;

namespace LordeTec
{
	public class BS_SHOPTABLE : BS_BASE_DATA
	{
		public string shop_Memo { get; private set; }

		public int shop_Desc { get; private set; }

		public BS_DATA.ESHOP_SHOP_GROUP shop_Group { get; private set; }

		public BS_DATA.ESHOP_SHOP_TYPE shop_Type { get; private set; }

		public int shop_OSType { get; private set; }

		public int shop_TabName { get; private set; }

		public int shop_TabOrder { get; private set; }

		/// <summary>
		/// One stored index exposed under the five names below. All five getters return this same
		/// number, so the name a caller picks makes no difference to the value.
		/// </summary>
		private int shop_ItemIndex { get; set; }

		public int shop_CueIndex
		{
			get
			{
				return this.shop_ItemIndex;
			}
		}

		public int shop_MaterialIndex
		{
			get
			{
				return this.shop_ItemIndex;
			}
		}

		public int shop_CuePieceIndex
		{
			get
			{
				return this.shop_ItemIndex;
			}
		}

		public int shop_MessagePackIndex
		{
			get
			{
				return this.shop_ItemIndex;
			}
		}

		public int shop_AvatarIndex
		{
			get
			{
				return this.shop_ItemIndex;
			}
		}

		public int shop_Param_1 { get; private set; }

		public int shop_Param_2 { get; private set; }

		public int shop_SpinValue { get; private set; }

		public int shop_GoldValue { get; private set; }

		public int shop_GemValue { get; private set; }

		public int shop_CrystalValue { get; private set; }

		public int shop_AdditionalValue { get; private set; }

		public int DailyBuyType { get; private set; }

		public int shop_DailyBuy { get; private set; }

		public int shop_DailyBuyCost { get; private set; }

		public BS_DATA.ESHOP_PAYMENT_TYPE shop_PaymentType { get; private set; }

		/// <summary>
		/// Read from the data as a 32-bit int and converted to float, so after loading it never
		/// holds a fraction.
		/// </summary>
		public float shop_PaymentCost { get; private set; }

		public string shop_PackImage { get; private set; }

		public BS_SHOPTABLE()
		{
		}

		public override bool Read(TextAssetReader reader)
		{
			bool result;
			try
			{
				this.Load(reader);
				this.shop_Memo = reader.ReadString();
				this.shop_Desc = reader.ReadInt32();
				this.shop_Group = (BS_DATA.ESHOP_SHOP_GROUP)reader.ReadInt32();
				this.shop_Type = (BS_DATA.ESHOP_SHOP_TYPE)reader.ReadInt32();
				this.shop_OSType = reader.ReadInt32();
				this.shop_TabName = reader.ReadInt32();
				this.shop_TabOrder = reader.ReadInt32();
				// A single column feeds every index getter, and the shop type does not change how
				// it is read.
				this.shop_ItemIndex = reader.ReadInt32();
				this.shop_Param_1 = reader.ReadInt32();
				this.shop_Param_2 = reader.ReadInt32();
				this.shop_SpinValue = reader.ReadInt32();
				this.shop_GoldValue = reader.ReadInt32();
				this.shop_GemValue = reader.ReadInt32();
				this.shop_CrystalValue = reader.ReadInt32();
				this.shop_AdditionalValue = reader.ReadInt32();
				// DailyBuyType lacks the shop_ prefix but sits between shop_AdditionalValue and
				// shop_DailyBuy in the data order.
				this.DailyBuyType = reader.ReadInt32();
				this.shop_DailyBuy = reader.ReadInt32();
				this.shop_DailyBuyCost = reader.ReadInt32();
				this.shop_PaymentType = (BS_DATA.ESHOP_PAYMENT_TYPE)reader.ReadInt32();
				if ((Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor) && this.shop_PaymentType == BS_DATA.ESHOP_PAYMENT_TYPE.REALMONEY && this.shop_OSType == 1)
				{
					this.shop_PaymentCost = (float)reader.ReadInt32();
				}
				else
				{
					this.shop_PaymentCost = (float)reader.ReadInt32();
				}
				this.shop_PackImage = reader.ReadString();
			}
			catch (Exception ex)
			{
				LogFile.Write(" Read Error cause : " + ex);
				result = false;
				return result;
			}
			result = true;
			return result;
		}
	}
}
