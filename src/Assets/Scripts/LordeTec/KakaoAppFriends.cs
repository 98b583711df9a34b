/*
 * Stores friends column-wise in the same way as the game friend list: one list per attribute, with
 * one friend at the same index in each. It adds four public lists for an ID, a message-blocked
 * flag, a last battle time and an elapsed present time. The lists are independent of each other,
 * so every list must be appended to together or the indexes drift apart. The properties return the
 * live lists, not copies, and their setters replace the list reference.
 */
using System.Collections.Generic;

namespace LordeTec
{
	public class KakaoAppFriends : FriendTypes
	{
		public  KakaoAppFriends ()
		{
		}
		
		private List<long> userserial	=	new List<long>();
		private List<string> nickname	=	new List<string>();
		private List<string> profileimage	=	new List<string>();
		private List<int> locations	=	new List<int>();
		private List<int> grades		=	new List<int>();
		private List<int> lvls			=	new List<int>();
		private List<long> scores		=	new List<long>();
		private List<int> avatarindex	=	new List<int>();
		private List<int> profileborder	=	new List<int>();
		
		public List<long> userSerial {
			get { return userserial; }
			set { userserial = value; }
		}
		public List<string> nickName {
			get { return this.nickname; }
			set { this.nickname = value; }
		}
		public List<string> profileImageUrl {
			get { return this.profileimage; }
			set { this.profileimage = value; }
		}
		public List<int> location {
			get { return this.locations; }
			set { this.locations = value; }
		}
		public List<int> grade {
			get { return this.grades; }
			set { this.grades = value; }
		}
		public List<int> lvl {
			get { return this.lvls; }
			set { this.lvls = value; }
		}
		public List<long> score {
			get { return this.scores; }
			set { this.scores = value; }
		}
		public List<int> avatar {
			get { return this.avatarindex; }
			set { this.avatarindex = value; }
		}
		public List<int> profileBorder {
			get { return this.profileborder; }
			set { this.profileborder = value; }
		}
		
		/// <summary>
		/// Indexed like the property-backed lists even though it is a plain field.
		/// </summary>
		public List<long> kakaoID = new List<long>();
		
		public List<bool> messageBlocked	=	new List<bool>();
		
		public List<long> lastBattleTime	=	new List<long>();
		
		public List<long> elapsePresentTime = new List<long>();
	}
}
