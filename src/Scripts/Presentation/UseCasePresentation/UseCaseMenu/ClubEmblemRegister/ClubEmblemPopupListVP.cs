/*
 * Exposes the emblem card template and the change button, whose ID carries the current selection.
 */
using UnityEngine;

public class ClubEmblemPopupListVP : ListVP
{
    [Header("ListVP")]
    public GameObject EmblemTemplate;
    public UIButtonX ChangeEmblemButton;
}
