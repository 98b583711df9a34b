// List<T> 확장 (NetData.GetLastMissionStage 가 쓴다)
using System.Collections.Generic;

public static class ListExtensions
{
	public static T GetLast<T>(this List<T> list)
	{
		return list[list.Count - 1];
	}
}
