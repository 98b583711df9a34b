/// <summary>
/// Empty model type for the all-in money popup, with no members.
/// </summary>
public class EventAllInMoneyPopupModel
{
}
