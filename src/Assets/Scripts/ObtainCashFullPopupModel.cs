/// <summary>
/// Holds the cash amount that InitData shows as "x" followed by the number.
/// </summary>
public class ObtainCashFullPopupModel
{
    public int CashAmount;
}
