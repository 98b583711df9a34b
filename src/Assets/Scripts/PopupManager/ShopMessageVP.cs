/*
 * Supplies the card template that ShopMessageController clones per pack.
 */
using UnityEngine;

public class ShopMessageVP : ListVP
{
	public GameObject MessageTemplate;
}
