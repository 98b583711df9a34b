/// <summary>
/// Holds no data; its constructor does nothing.
/// </summary>
public class RoomSelectionMenuModel
{
    public RoomSelectionMenuModel()
    {
    }
}
