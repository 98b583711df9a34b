/*
 * Shows the player's cues as a grid of cards during a match. ShowView applies its guards and opens
 * the view. The first opening builds one card per cue in CueModel.MyCueData. Later openings
 * reconcile: existing cards refresh, new cues get cards, and cards whose serial is no longer in
 * MyCueSerials are destroyed. Each card's buttons carry the cue serial as ID, which the click
 * handlers use to look up the cue. An equip request goes to NetworkSession, and the CueChangeData
 * event refreshes the cards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LordeTec;

public class MyCuesPopupController : PopupController
{
  new private MyCuesPopupVP VP;
  /// <summary>
  /// Set to false by CreateCues, so the full build runs only once per controller.
  /// </summary>
  private bool firstCreation = true;
  /// <summary>
  /// Cards keyed by cue serial; UpdateCues adds, refreshes and removes cards through this map.
  /// </summary>
  private Dictionary<long, IngameMyCueCardVP> cueCards = new Dictionary<long, IngameMyCueCardVP>();

  public MyCuesPopupController(MyCuesPopupVP vp) : base(vp)
  {
    ReferenceManager.OpenMyCueMenu += ShowView;
    ReferenceManager.CueChangeData += UpdateEquippedCue;
    VP = vp;
  }

  public override void Unsubscribe()
  {
    ReferenceManager.OpenMyCueMenu -= ShowView;
    ReferenceManager.CueChangeData -= UpdateEquippedCue;
    base.Unsubscribe();
  }

  public override void ShowView()
  {
    if (!MatchHelper.isUIInputPossible())
    {
      return;
    }

    if (GlobalGameData.Instant.localGamePlay)
    {
      return;
    }

    if (MatchHelper.isTutorialMode())
    {
      return;
    }

    base.ShowView();

    if (firstCreation)
    {
      CreateCues();
    }
    else
    {
      UpdateCues();
    }

    if (ScriptSingleton<AGSceneManager>.Instant.CurrScene == AGSceneManager.SceneType.GameScene)
    {
      // The match state text is sent as the third argument to both the Flurry and the Firebase
      // events.
      string userId = MatchHelper.GetMatchState().ToString();
      FlurryEvent.SendFlurryEvent(IN_GAME.EventName, IN_GAME.Name.MyEquipment.ToString(), userId);
      ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(IN_GAME.EventName, IN_GAME.Name.MyEquipment.ToString(), userId);
    }
  }

  public override void HideView()
  {
    // Resets the game manager's simulation before hiding.
    GameManager.Instant.ResetSimulation();
    base.HideView();
  }
  
  protected override void InitData()
  {
    base.InitData();
  }

  protected override void ResetData()
  {
    base.ResetData();
  }

  void CreateCues()
  {
    firstCreation = false;
    foreach (CueData data in CueModel.MyCueData.Values)
    {
      CreateCueCard(data);
    }
    VP.GridVP.SoftReset();
  }

  void UpdateCues()
  {
    foreach (CueData data in CueModel.MyCueData.Values)
    {
      if (cueCards.ContainsKey(data.Serial))
      {
        cueCards[data.Serial].Set(data);
        // Recomputes the object name because the cue's data may have changed since the card was
        // made.
        cueCards[data.Serial].transform.name = CueUtils.CueOrderSort(data);
      }
      else
      {
        CreateCueCard(data);
      }
    }

    // Copies the keys first; removing from the dictionary while enumerating it would throw.
    List<long> keys = new List<long>(cueCards.Keys);
    for (int i = 0; i < keys.Count; ++i)
    {
      long key = keys[i];
      if (!CueModel.MyCueSerials.Contains(key))
      {
        // Deactivates the card before handing it to the destroyer so it disappears immediately.
        cueCards[key].gameObject.SetActive(false);
        MonoSingleton<NetData>.Instant.Destroyer(cueCards[key].gameObject);
        cueCards.Remove(key);
      }
    }
    VP.GridVP.FullReset();
  }

  void CreateCueCard(CueData data)
  {
    GameObject instance = MonoSingleton<NetData>.Instant.Instantiater(VP.GridVP.CueTemplate);
    Transform instanceTransform = instance.transform;
    instanceTransform.parent = VP.GridVP.GridTransform;
    instanceTransform.localScale = Vector3.one;
    instanceTransform.localPosition = Vector3.zero;

    IngameMyCueCardVP vp = instance.GetComponent<IngameMyCueCardVP>();
    // Dictionary.Add throws on a duplicate serial; callers only create cards for serials not yet
    // in the map.
    cueCards.Add(data.Serial, vp);
    vp.Set(data);
    vp.UseButton.Clicked += OnClickCueChange;
    vp.CueInfoButton.Clicked += OnClickCueInfo;
    vp.UseButton.ID = data.Serial;
    vp.CueInfoButton.ID = data.Serial;
    instance.name = CueUtils.CueOrderSort(data);
  }

  /// <summary>
  /// Refreshes only cards that already exist; cues without a card are ignored until the next
  /// ShowView.
  /// </summary>
  void UpdateEquippedCue()
  {
    foreach (CueData data in CueModel.MyCueData.Values)
    {
      if (cueCards.ContainsKey(data.Serial))
      {
        cueCards[data.Serial].Set(data);
      }
    }
  }

  void OnClickCueChange()
  {
    // The clicked button's ID is the cue serial set in CreateCueCard. The indexer throws if that
    // cue has left MyCueData.
    CueData data = CueModel.MyCueData[((UIButtonX)UIButton.current).ID];
    // Clicking the cue that is already equipped sends no request.
    if (CueModel.IsMyEquippedCue(data.Serial))
    {
      return;
    }
    MonoSingleton<NetworkSession>.Instant.On_rq_cue_change(data.Serial);
  }

  void OnClickCueInfo()
  {
    ReferenceManager.ShowCueDetaiFromCueData(CueModel.MyCueData[((UIButtonX)UIButton.current).ID]);
  }
}
