/*
 * Cue shop view with an extra grid for gold-trophy cue cards.
 */
using UnityEngine;

public class PvPShopCuePiecesVP : ShopCueVP
{
    [Header("Trophy Grids")]
    public UIGrid GoldTrophyGrid;
}
