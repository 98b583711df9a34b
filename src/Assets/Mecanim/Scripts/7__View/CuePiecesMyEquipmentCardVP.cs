/*
 * Piece card that writes collected/required counts, keeps the last data in CurrentCuePieceData and
 * marks completion.
 */
using UnityEngine;
using LordeTec;

public class CuePiecesMyEquipmentCardVP : CueDataVP
{
	public UILabel PieceCountLabel;
	public GameObject Completed;

	public CuePieceData CurrentCuePieceData;

	public void Set(CuePieceData data)
	{
		CurrentCuePieceData = data;

		PieceCountLabel.text = data.CurrAmount + "/" + data.CompleteAmount;

		base.Set(data);

		// Completed shows once the count reaches the requirement, such as 10/10 or 12/10.
		if (data.CurrAmount >= data.CompleteAmount)
		{
			Completed.SetActive(true);
		}
		else
		{
			Completed.SetActive(false);
		}
	}
}
