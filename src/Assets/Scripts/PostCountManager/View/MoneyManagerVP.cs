/*
 * Empty ViewPresentation subclass with no fields or behaviour.
 */
using UnityEngine;

public class MoneyManagerVP : ViewPresentation 
{
}
