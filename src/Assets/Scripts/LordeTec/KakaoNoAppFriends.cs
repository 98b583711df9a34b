/*
 * Holds friends as three parallel lists: nickname, user id and profile image URL. Clear empties
 * all three together, so their indexes stay aligned.
 */
using System.Collections.Generic;

namespace LordeTec
{
	public class KakaoNoAppFriends
	{
		public List<string> nickname	=	new List<string>();
		public List<string> userid		=	new List<string>();
		public List<string> profileImageUrl	=	new List<string>();
		
		public void Clear()
		{
			this.nickname.Clear ();
			this.userid.Clear ();
			this.profileImageUrl.Clear ();
		}
	}
}
