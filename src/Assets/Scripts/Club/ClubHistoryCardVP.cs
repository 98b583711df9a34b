/*
 * Club history line: Set shows the entry's date and turns its numeric Type into a localized
 * message, formatting the entry's string or integer parameter into it.
 */
using UnityEngine;

public class ClubHistoryCardVP : ViewPresentation
{
	public UILabel DateLabel;
	public UILabel MessageLabel;
	/// <summary>
	/// Kept as a field, so a Type matching no case leaves the previous Set's message on the label,
	/// or an empty one on first use.
	/// </summary>
	private string Message = string.Empty;
	
	public void Set(ClubHistoryData data)
	{
		DateLabel.text = data.Date;

		// Level changes and battle results format IntParam, the main-stage entry takes no
		// parameter, and every other case formats StringParam.
		switch((ClubHistoryDataType)data.Type)
		{
		case ClubHistoryDataType.ClubPointBoosting:
			Message = string.Format(Localization.Get("22000580"), data.StringParam);
			break;
		case ClubHistoryDataType.ClubJoin:
			Message = string.Format(Localization.Get("22000581"), data.StringParam);
			break;
		case ClubHistoryDataType.ClubLeave:
			Message = string.Format(Localization.Get("22000582"), data.StringParam);
			break;
		case ClubHistoryDataType.ClubKick:
			Message = string.Format(Localization.Get("22000583"), data.StringParam);
			break;
		case ClubHistoryDataType.ClubLevelChange:
			Message = string.Format(Localization.Get("22000584"), data.IntParam);
			break;
		case ClubHistoryDataType.ClubBattleMainStage:
			Message = Localization.Get("22000585");
			break;
		case ClubHistoryDataType.ClubBattleResult:
			Message = string.Format(Localization.Get("22000586"), data.IntParam);
			break;
		case ClubHistoryDataType.ClubLeaderChange:
			Message = string.Format(Localization.Get("22000587"), data.StringParam);
			break;
		case ClubHistoryDataType.ClubSetAgent:
			Message = string.Format(Localization.Get("22000512"), data.StringParam);
			break;
		case ClubHistoryDataType.GUILD_SET_CLUBTM_MEMBER:
			Message = string.Format(Localization.Get("22001008"), data.StringParam);
			break;
		case ClubHistoryDataType.GUILD_DEL_CLUBTM_MEMBER:
			Message = string.Format(Localization.Get("22001009"), data.StringParam);
			break;
		}
		
		MessageLabel.text = Message;
	}
}
