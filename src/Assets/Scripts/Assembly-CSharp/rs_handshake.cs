/*
 * Carries one list of unsigned 16-bit values, key, which Sync may read or replace through its ref
 * parameter.
 */
using System.Collections.Generic;

// protocol 25611
public class rs_handshake : XProtocol
{
    public List<ushort> key;

    public rs_handshake()
    {
        m_Protocol = 25611;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref key);
        SyncEnd(true);
    }
}
