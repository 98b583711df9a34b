/*
 * List-based view for the consumables shop that adds no members of its own.
 */
using UnityEngine;
public class ShopConsumablesVP : ListVP
{
}
