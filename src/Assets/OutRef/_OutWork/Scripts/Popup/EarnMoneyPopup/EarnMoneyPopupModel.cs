/*
 * Stores the last earned amount, its currency type and its source, and raises EarnMoney only after
 * SetEarnMoney writes them, so listeners read the new values.
 */
using UnityEngine;

public class EarnMoneyPopupModel{
	public delegate void _EarnMoney();

	public enum PrizeType{
		Coin,
		Cash,
		FreeSpin,
		None
	}

	public enum MoneySource {
		Roulette,
		Hilo,
		FreeCoin,
		None
	};

	public EarnMoneyPopupModel () {
	}

	/// <summary>
	/// Kept as a string; the controller parses it.
	/// </summary>
	public string MoneyAmount {
		get;
		private set;
	}

	public PrizeType MoneyType{
		get;
		private set;
	}
	
	public MoneySource EarnedMoneySource {
		get;
		private set;
	}

	public event _EarnMoney EarnMoney;
	public void SetEarnMoney(string moneyAmount, PrizeType prizeType, MoneySource source) {
		MoneyAmount = moneyAmount;
		MoneyType = prizeType;
		EarnedMoneySource = source;

		if(EarnMoney != null)
			EarnMoney();


	}
}
