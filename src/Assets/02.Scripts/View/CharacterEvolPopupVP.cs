/// <summary>
/// Popup view for character evolution. CallInvoke runs one callback after a delay, and calling it
/// again before the delay ends replaces the pending callback.
/// </summary>
public class CharacterEvolPopupVP : PopupVP {
    public UILabel ExplainLabel;
    public UIButtonX EvolButton;

    public CharacterCardVP LeftCard;
    public CharacterCardVP RightCard;

    public TweenPosition DirectionTween;

    private EventDelegate.Callback invokeCallback;

    public void CallInvoke(EventDelegate.Callback invokeCallback, float time) {
        this.invokeCallback = invokeCallback;
        Invoke("CalledInvoke", time);
    }

    private void CalledInvoke() {
        if (invokeCallback != null) {
            invokeCallback();
        }
    }
}
