/*
 * Holds internal and external storage totals and free amounts, either parsed from a
 * slash-separated message or passed in directly.
 */
using UnityEngine;

public struct DeviceCapacity
{
    public long internalTotal;
    public long internalFree;
    public long externalTotal;
    public long externalFree;

    public DeviceCapacity(string message)
    {
        // A message like "100/40/200/80" fills the four fields in that order, and any field with
        // no matching part becomes -1. Each present part must be a whole number or Convert.ToInt64
        // throws; an empty message gives one empty part and throws as well.
        string[] messageData = message.Split(new string[] { "/" }, System.StringSplitOptions.None);

        internalTotal = messageData.Length > 0 ? System.Convert.ToInt64(messageData[0]) : -1;
        internalFree = messageData.Length > 1 ? System.Convert.ToInt64(messageData[1]) : -1;
        externalTotal = messageData.Length > 2 ? System.Convert.ToInt64(messageData[2]) : -1;
        externalFree = messageData.Length > 3 ? System.Convert.ToInt64(messageData[3]) : -1;
    }

    public DeviceCapacity(long internalTotal, long internalFree, long externalTotal, long externalFree)
    {
        this.internalTotal = internalTotal;
        this.internalFree = internalFree;
        this.externalTotal = externalTotal;
        this.externalFree = externalFree;
    }
}
