/*
 * PvP message pack view; all of its behavior comes from ShopMessageVP.
 */
using UnityEngine;

public class PvPShopMessageVP : ShopMessageVP
{
}
