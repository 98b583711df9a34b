/// <summary>
/// Holds the saved chat pack order as two parallel arrays, filled from PlayerPrefs by
/// LoadChatOrder. ChatMessage is the per-row record the controller builds from them.
/// </summary>
public class ChatPackOrderModel
{
    public int[] MessageIndex { get; private set; }
    public bool[] MessageHidden { get; private set; }

    public ChatPackOrderModel()
    {
    }

    public void LoadChatOrder()
    {
        MessageIndex = PlayerPrefsX.GetIntArray("MessageOrderIndexs");
        MessageHidden = PlayerPrefsX.GetBoolArray("MessageOrderHidden");
    }
}

public class ChatMessage
{
    public int MessagePackIndex;
    public bool Hidden;

    public bool TempMoveState;
}
