/// <summary>
/// Holds no state and has only an empty constructor.
/// </summary>
public class TermsPopupModel
{
    public TermsPopupModel()
    {
    
    }
}
