/*
 * Exposes the inner send-mail view that the animated popup controller drives.
 */
using UnityEngine;

public class SendPostMenuAniVP : PopupVP
{
	[Header ("ViewPresentation")] public SendPostMenuVP SendPostMenuVP;
}
