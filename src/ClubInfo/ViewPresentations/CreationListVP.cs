/*
 * Holds the emblem card template and the button whose ID carries the chosen emblem.
 */
using UnityEngine;
using LordeTec;

public class CreationListVP : ListVP
{
	[Header("ListVP")]
	public GameObject EmblemTemplate;
	public UIButtonX ChangeEmblemButton;
}
