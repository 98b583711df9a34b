// protocol 15400
public class rq_clear_item_sale_data : XProtocol
{
    public long shopSerial;

    public rq_clear_item_sale_data()
    {
        m_Protocol = 15400;
    }

    public override void Sync()
    {
        SyncBegin(true);
        // shopSerial, a long, is the only field synced between SyncBegin and SyncEnd.
        Sync(ref shopSerial);
        SyncEnd(true);
    }
}
