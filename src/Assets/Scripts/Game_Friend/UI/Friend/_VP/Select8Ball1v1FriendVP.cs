/*
 * Scroll-menu view for the 8-ball friend list; its Init override does nothing.
 */
using UnityEngine;

public class Select8Ball1v1FriendVP : ScrollMenuVP
{
    public override void Init() { }
}
