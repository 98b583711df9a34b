// protocol 15401
public class rs_clear_item_sale_data : XProtocol
{
    public int result;

    public rs_clear_item_sale_data()
    {
        m_Protocol = 15401;
    }

    /// <summary>
    /// The int result is the only value synced.
    /// </summary>
    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref result);
        SyncEnd(true);
    }
}
