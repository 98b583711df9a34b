/*
 * Declares a class whose only member is a title label field.
 */
using UnityEngine;

public class CueUpgradeFullPopupModel
{
	public UILabel TitleLabel;

}
