// BS_DATA의 나머지 중첩 enum (큐 스탯 수, 카드모드 슬롯 수)
namespace LordeTec
{
	public abstract partial class BS_DATA
	{
		public enum CUE_STATUS
		{
			COUNT = 4		// power, aim, spin, time
		}

		public enum CARD_MODE_INFO
		{
			COUNT = 3		// 카드모드 슬롯 3개
		}
	}
}
