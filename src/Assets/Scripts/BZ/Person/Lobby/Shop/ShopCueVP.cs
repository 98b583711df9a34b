/*
 * Cue shop list view that adds the card template ShopCueController clones for each product.
 */
using UnityEngine;

public class ShopCueVP : ListVP
{
    public GameObject CueTemplate;
}
