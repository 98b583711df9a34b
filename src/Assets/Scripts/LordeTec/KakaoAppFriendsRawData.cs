/*
 * Parallel lists pairing each user id string with its message-blocked flag.
 */
using System.Collections.Generic;

namespace LordeTec
{
	public class KakaoAppFriendsRawData
	{
		public List<string> userid	=	new List<string>();
		public List<bool> messageBlocked	=	new List<bool>();
	}
}
