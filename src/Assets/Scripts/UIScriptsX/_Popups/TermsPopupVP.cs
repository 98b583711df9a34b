/*
 * Inspector references for the terms popup, with one matching set per document: active marker, tab
 * button, detail button, simple and detail objects, label and scroll view. The controller shown
 * uses only the markers, tabs and labels.
 */
using UnityEngine;

public class TermsPopupVP : PopupVP
{
    [Header("Active Buttons")]
    public GameObject SAActive;
    public GameObject PPActive;
    public GameObject LOActive;

    [Header("Tab Buttons")]
    public UIButtonX SATabButton;
    public UIButtonX PPTabButton;
    public UIButtonX LOTabButton;

    [Header("Detail Buttons")]
    public UIButtonX SADetailButton;
    public UIButtonX PPDetailButton;
    public UIButtonX LODetailButton;

    [Header("Simple&Detail")]
    public GameObject SADetail;
    public GameObject SASimple;
    public GameObject PPDetail;
    public GameObject PPSimple;
    public GameObject LODetail;
    public GameObject LOSimple;

    [Header("Labels")]
    public UILabel SALabel;
    public UILabel PALabel;
    public UILabel LOLabel;

    [Header("ScrollView")]
    public UIScrollView SAScrollView;
    public UIScrollView PPScrollView;
    public UIScrollView LOScrollView;
}
