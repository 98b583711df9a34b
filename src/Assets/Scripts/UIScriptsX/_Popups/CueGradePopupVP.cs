/*
 * Inspector references for the grade popup: the card scroll, the step buttons, the labels and the
 * required-material display.
 */
using UnityEngine;

public class CueGradePopupVP : PopupVP
{
    [Header("ViewPresentation")]
    public CueEvolutionVP ScrollVP;

    [Header("Buttons")]
    public UIButtonX LowerGradeButton;
    public UIButtonX UpperGradeButton;

    [Header("Label")]
    public UILabel EvolutionTitleLabel;
    public UILabel InfoLabel;

    [Header("RequiredMaterial")]
    public GameObject RequiredMaterial;
    public UITexture MaterialCueImage;
    public UILabel MaterialCueGradeLabel;
    public UILabel MaterialCueNameCountLabel;
    public Transform MaterialCueGradeTransform;
}
