/*
 * Shows the equipped characters in three slots each time the popup opens. Tapping a slot requests
 * equipping the stored serial into that slot, and the equip response closes the popup if it is
 * active.
 */
using UnityEngine;
using LordeTec;

public class CharacterEquipPopupVP : PopupVP
{
#region UI Elements
	[Header("Equip Group")]
	[SerializeField]
	public Transform[] EquipChars = new Transform[3];
#endregion

#region Member Variable
	long SelectSerial;
#endregion

	public override void Show()
	{
		base.Show();

		InitPage();
	}

	public void Set_SelectCharSerial(long serial)
	{
		SelectSerial = serial;
	}

	void InitPage()
	{
		for (int i = 0; i < EquipChars.Length; i++)
		{
			var _CharModel = UIModelManager.CharModel;
			CharacterData _data = null;
			// A serial of 0 marks an empty slot; a serial missing from the model list also leaves
			// the slot hidden.
			if (NetData.Instant.AccountProfile.account.equippedcharSerial[i] != 0)
			{
				_data = _CharModel.currMyCharacterData.Find(f=>
				    f.charSerial == NetData.Instant.AccountProfile.account.equippedcharSerial[i]);
			}

			EquipChars[i].gameObject.SetActive(_data != null);

			if (_data != null)
			{
				EquipChars[i].GetComponent<CharacterCardVP>().Set(_data);
			}

			// The card's own collider and its SubObject child are switched off in every slot,
			// whether the slot is shown or not.
			if(EquipChars[i].GetComponent<BoxCollider2D>() != null)
			{
				EquipChars[i].GetComponent<BoxCollider2D>().enabled = false;
			}

			if(EquipChars[i].Find("SubObject")!= null)
			{
				EquipChars[i].Find("SubObject").gameObject.SetActive(false);
			}
		}
	}

	public void OnClick_EquipChar(Transform target)
	{
		UIControllerManager.Instant.MyCharacterVP.RQ_ACT = MyCharacterVP.RQ_ACTION.RQ_EQUIP;
		// The slot index is the target's position among its siblings, so slot order in the
		// hierarchy must match equippedcharSerial.
		NetworkSession.Instant.On_rq_char_equip(target.GetSiblingIndex(), SelectSerial);
	}

	public void NET_RS_CHAR_EQUIP(rs_char_equip Protocol)
	{
		if(!IsActive) return;

		UIControllerManager.Instant.CharacterEquipController.HideView();
	}
}
