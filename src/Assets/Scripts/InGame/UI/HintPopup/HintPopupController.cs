/*
 * Runs the in-game hint popup, fed by the current mission wave. The constructor hooks ShowView to
 * ReferenceManager.OpenHintPopup, and Unsubscribe removes that hook. ShowView opens nothing while
 * UI input is blocked or in tutorial mode. InitData runs the base step and then
 * UpdateSingleMissionHint. That method splits the wave's comma-separated hint names, maps each
 * through the shared GetHintImage table to a texture under Resources/Icon/Book/, and sets the hint
 * text.
 */
using System.Collections.Generic;

using LordeTec;

public class HintPopupController : PopupController
{
  /// <summary>
  /// Hides the base VP with the typed view, so ShowCaromHint and CaromHintSprites can be called
  /// directly; it is assigned in the constructor.
  /// </summary>
  new private HintPopupVP VP;

  /// <summary>
  /// Static table shared by every instance, mapping a shot pattern name to a book image name;
  /// GetHintImage fills it on its first call.
  /// </summary>
  static Dictionary<string, string> ms_patternHintDict = new Dictionary<string, string>();

  public HintPopupController(HintPopupVP vp) : base(vp)
  {
    ReferenceManager.OpenHintPopup += ShowView;
    VP = vp;
  }

  public override void Unsubscribe()
  {
    ReferenceManager.OpenHintPopup -= ShowView;
    base.Unsubscribe();
  }

  public override void ShowView()
  {
    if (!MatchHelper.isUIInputPossible())
    {
      return;
    }

    if (MatchHelper.isTutorialMode())
    {
      return;
    }

    base.ShowView();
  }

  public override void HideView()
  {
    base.HideView();
  }

  protected override void InitData()
  {
    base.InitData();
    UpdateSingleMissionHint();
  }

  protected override void ResetData()
  {
    base.ResetData();
  }

  public static string GetHintImage(string pattern)
  {
    // Fills the table only while it is empty, so the entries are added once per process.
    if (ms_patternHintDict.Count == 0)
    {
      ms_patternHintDict.Add("direct", "pool_book_img1");
      ms_patternHintDict.Add("1cushion", "pool_book_img2");
      ms_patternHintDict.Add("2cushion", "pool_book_img3");
      ms_patternHintDict.Add("kissshot", "pool_book_img4");
      ms_patternHintDict.Add("drawshot", "pool_book_img5");
      ms_patternHintDict.Add("followshot", "pool_book_img6");
      ms_patternHintDict.Add("inlong", "pool_book_img7");
      ms_patternHintDict.Add("outlong", "pool_book_img8");
      ms_patternHintDict.Add("outshort", "pool_book_img9");
      ms_patternHintDict.Add("cut", "pool_book_img10");
      ms_patternHintDict.Add("ticky", "pool_book_img11");
      ms_patternHintDict.Add("railbank", "pool_book_img12");
      ms_patternHintDict.Add("reverse", "pool_book_img13");
      ms_patternHintDict.Add("double", "pool_book_img14");
      ms_patternHintDict.Add("grand", "pool_book_img15");
      ms_patternHintDict.Add("plate", "pool_book_img16");
      ms_patternHintDict.Add("3bank", "pool_book_img17");
      ms_patternHintDict.Add("kissshot3cushion", "pool_book_img18");
      ms_patternHintDict.Add("cutlong", "pool_book_img19");
    }

    // A pattern that is not in the table returns string.Empty instead of throwing.
    if (ms_patternHintDict.ContainsKey(pattern))
    {
      return ms_patternHintDict[pattern];
    }

    return string.Empty;
  }


  protected void UpdateSingleMissionHint()
  {
    // Each missing link (match, stage or wave) returns early and leaves the view as it was.
    if (MissionStageMatch.Instant == null)
    {
      return;
    }

    MissionStageData stage = MissionStageMatch.Instant.GetStageData();
    if (stage == null)
    {
      return;
    }

    MissionStageWaveData wave = stage.CurrentWave;
    if (wave == null)
    {
      return;
    }
    
    string strHints = wave.GetHintName();
    // Example: "direct,cut" gives two hints, so bOne is false, the big slot hides and both small
    // slots show. "direct" alone shows only the big slot.
    string[] hints = strHints.Split(',');
    bool bOne = (hints.Length == 1);

    VP.ShowCaromHint(HintPopupVP.HintIndex.HINT_BIG, (bOne == true));
    VP.ShowCaromHint(HintPopupVP.HintIndex.HINT_SMALL1, (bOne == false));
    VP.ShowCaromHint(HintPopupVP.HintIndex.HINT_SMALL2, (bOne == false));

    for (int i = 0; i < hints.Length; ++i)
    {
      string imageName = GetHintImage(hints[i]);
      // One hint goes to slot 0 (big); with several hints, hint i goes to slot 1 + i, so
      // "direct,cut" loads into slots 1 and 2.
      int index = bOne ? i : 1 + i; // Big, small1, small2
      VP.CaromHintSprites()[index].mainTexture = UnityEngine.Resources.Load<UnityEngine.Texture2D>("Icon/Book/" + imageName);
    }

    // An empty wave hint falls back to the stage description.
    string hintText = wave.GetHint();
    if (hintText.Length == 0)
    {
      hintText = stage.GetDesc();
    }

    VP.SetHintText(hintText);
  }

}
