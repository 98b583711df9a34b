/*
 * Holds an event page image and detail button; Set changes neither.
 */
using UnityEngine;

public class EventPageCardVP : ViewPresentation
{
	public UITexture PageSprite;
	public UIButtonX DetailButton;

	public void Set()
	{
	}
}
