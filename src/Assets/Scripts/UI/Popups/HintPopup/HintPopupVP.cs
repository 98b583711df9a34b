/*
 * View for the hint popup: three hint image frames (one big, two small) and a text label.
 * HintIndex names the frames and indexes CaromHintSprites. ShowCaromHint toggles a frame and
 * SetHintText sets the label.
 */
using UnityEngine;

public class HintPopupVP : PopupVP
{
  /// <summary>
  /// The values 0, 1 and 2 are the positions in the CaromHintImages array.
  /// </summary>
  public enum HintIndex
  {
    HINT_BIG = 0,
    HINT_SMALL1,
    HINT_SMALL2
  };

  [SerializeField]
  public GameObject CaromHintBig;
  [SerializeField]
  public GameObject CaromHintSmall1;
  [SerializeField]
  public GameObject CaromHintSmall2;

  [SerializeField]
  public UILabel HintText;

  /// <summary>
  /// Filled on the first call to CaromHintSprites and reused afterwards.
  /// </summary>
  private UITexture[] CaromHintImages;

  public UITexture[] CaromHintSprites()
  {
    // Looks up each frame's "hint_image" child once; a frame without that child throws here.
    if (CaromHintImages == null)
    {
      CaromHintImages = new UITexture[3];
      CaromHintImages[(int)HintIndex.HINT_BIG] = CaromHintBig.transform.FindChild("hint_image").GetComponent<UITexture>() as UITexture;
      CaromHintImages[(int)HintIndex.HINT_SMALL1] = CaromHintSmall1.transform.FindChild("hint_image").GetComponent<UITexture>() as UITexture;
      CaromHintImages[(int)HintIndex.HINT_SMALL2] = CaromHintSmall2.transform.FindChild("hint_image").GetComponent<UITexture>() as UITexture;
    }
    return CaromHintImages;
  }

  /// <summary>
  /// An index outside the three enum values is ignored.
  /// </summary>
  public void ShowCaromHint(HintIndex index, bool v)
  {
    switch (index)
    {
      case HintIndex.HINT_BIG: CaromHintBig.SetActive(v); break;
      case HintIndex.HINT_SMALL1: CaromHintSmall1.SetActive(v); break;
      case HintIndex.HINT_SMALL2: CaromHintSmall2.SetActive(v); break;
    }
  }

  public void SetHintText(string text)
  {
    HintText.text = text;
  }
}
