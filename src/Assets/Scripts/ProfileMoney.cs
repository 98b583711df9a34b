/// <summary>
/// Holds a player's currency balances, with coin and match-held coin as long and the rest as int.
/// Every property is a plain read and write with no validation, clamping or change notice.
/// </summary>
public class ProfileMoney
{
	private long coin;

	private int cash;

	private int silverTrophy;

	private int crystal;

	private int goldTrophy;

	public long Coin {
		get {
			return coin;
		}
		set {
			coin = value;
		}
	}

	public int Cash {
		get {
			return cash;
		}
		set {
			cash = value;
		}
	}

	public int SilverTrophy {
		get {
			return silverTrophy;
		}
		set {
			silverTrophy = value;
		}
	}

	public int Crystal {
		get {
			return crystal;
		}
		set {
			crystal = value;
		}
	}

	public int GoldTrophy {
		get {
			return goldTrophy;
		}
		set {
			goldTrophy = value;
		}
	}

	public int EventMask { get; set; }

	public long MatchHavingCoin { get; set; }
}
