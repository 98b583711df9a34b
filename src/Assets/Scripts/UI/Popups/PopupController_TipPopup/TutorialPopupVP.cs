/// <summary>
/// View for the tutorial popup; adds nothing to PopupVP.
/// </summary>
public class TutorialPopupVP : PopupVP
{

}
