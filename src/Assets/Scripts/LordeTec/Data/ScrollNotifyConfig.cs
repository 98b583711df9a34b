/*
 * Holds three integer timing values with field defaults of 5, 5 and 10; Copy overwrites them in
 * place.
 */
namespace LordeTec
{
	public class ScrollNotifyConfig
	{
		public int AllMsgTime = 5;

		public int AllLoopCount = 5;

		public int AllLoopTime = 10;

		public ScrollNotifyConfig()
		{
		}

		public void Copy(ScrollNotifyConfig con)
		{
			this.AllMsgTime = con.AllMsgTime;
			this.AllLoopCount = con.AllLoopCount;
			this.AllLoopTime = con.AllLoopTime;
		}
	}
}
