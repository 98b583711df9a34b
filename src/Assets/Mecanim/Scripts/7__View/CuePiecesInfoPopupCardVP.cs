/*
 * Shows a cue piece's collected and required counts, such as 3/10, then fills the shared card.
 */
using UnityEngine;
using LordeTec;

public class CuePiecesInfoPopupCardVP : CueDataVP
{
	public UILabel PieceCountLabel;

	public void Set(CuePieceData data)
	{
		PieceCountLabel.text = data.CurrAmount + "/" + data.CompleteAmount;

		base.Set(data);
	}
}
