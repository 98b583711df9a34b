/*
 * Adds nothing to ChatPackOrderVP; it gives the popup list its own type.
 */
using UnityEngine;

public class MessageOrderVP : ChatPackOrderVP
{

}
