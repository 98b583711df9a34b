/*
 * Scroll-menu view for the 3-cushion friend list; its Init override does nothing.
 */
using UnityEngine;

public class Select3Cushion1v1FriendVP : ScrollMenuVP
{
    public override void Init() { }
}
