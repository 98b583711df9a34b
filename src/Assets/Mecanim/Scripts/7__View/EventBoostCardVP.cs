/*
 * Holds a boost card's sprite and labels; Set takes no data and changes none of them.
 */
using UnityEngine;

public class EventBoostCardVP : ViewPresentation
{
	public UISprite BoostSprite;
	public UILabel  BoostItemNameLabel;
	public UILabel  BoostAmountLabel;
	public UILabel  BoostTimeLabel;

	public void Set()
	{
	}
}
