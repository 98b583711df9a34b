/*
 * Empty view class for the arena shop box animation popup; PopupVP supplies everything.
 */
using UnityEngine;

public class ArenaShopBoxAnimVP : PopupVP
{
}
