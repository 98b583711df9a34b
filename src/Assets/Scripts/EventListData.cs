/// <summary>
/// Data for one event period; nothing here keeps beginDate before endDate.
/// </summary>
public class EventListData
{
	//!< イベント開催開始時間
	public long beginDate;
	//!< イベント開催終了時間
	public long endDate;
}
