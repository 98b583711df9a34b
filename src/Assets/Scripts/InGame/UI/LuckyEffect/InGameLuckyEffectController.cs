/*
 * Plays the lucky skill effects during a match. ActiveCount sets how many character slots the next
 * Show fills. Show queues one timed unit per character. Update counts each unit's delay down and,
 * when it expires, loads that character into its InGameLuckyEffect slot and activates the slot.
 * ShowLuckyFail shows the failure panel with the current turn player's portrait instead.
 * ShowLuckyItem hands reward items to InGameLuckyMaterialItem with a delay measured from the last
 * Show or ShowLuckyFail, tracked in waitLuckyItemTime. DirectionFinish destroys the slot
 * characters and hides this object.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public class InGameLuckyEffectController : MonoBehaviour
{
  /// <summary>
  /// A pending reveal: how long to wait, time waited so far, the objLuckyEff slot it targets, and
  /// the character data to load there.
  /// </summary>
  public class LuckyEffUnit
  {
    public float delayTime = 0.0f;
    public float currTime = 0.0f;
    public int arrayIndex = 0;
    public string animName;

    public int charIndex = 0;
    public int charGrade = 0;
    public int charLevel = 0;
  };

  [SerializeField] public GameObject objMaterialItem;
  [SerializeField] public GameObject[] objLuckyEff;
  [SerializeField] public GameObject[] objChar;
  [SerializeField] public GameObject[] objMoneyIcon;

  [Header("LuckySkillFail")]
  [SerializeField] public GameObject objLuckySkillFail;
  public GameObject objLuckySkillPortrait;

  /// <summary>
  /// Seconds since the last Show or ShowLuckyFail; ShowLuckyItem subtracts it from its base delay.
  /// </summary>
  private float waitLuckyItemTime = 0.0f;
  /// <summary>
  /// Slot count for the next Show: 1, 2, or any other value meaning three characters.
  /// </summary>
  private int activeCount = 1;

  List<LuckyEffUnit> effUnits = new List<LuckyEffUnit>();


  void Start()
  {

  }
  
  void Update()
  {
    float delta = Time.deltaTime;
    if (effUnits.Count > 0)
    {
      // Walks backwards so RemoveAt(i) does not shift a unit that has not been visited yet.
      for (int i = effUnits.Count - 1; i >= 0; --i)
      {
        LuckyEffUnit unit = effUnits[i];
        unit.currTime += delta;

        if (unit.currTime >= unit.delayTime)
        {
          InGameLuckyEffect luckyEffect = objLuckyEff[unit.arrayIndex].GetComponent<InGameLuckyEffect>();

          luckyEffect.SetCharPrefab(unit.animName, unit.charIndex, unit.charGrade, unit.charLevel);
          luckyEffect.Reset();

          objLuckyEff[unit.arrayIndex].SetActive(true);

          effUnits.RemoveAt(i);
        }
      }
    }

    // Counts up every frame, even with no units pending, so the item delay stays relative to the
    // last Show.
    waitLuckyItemTime += delta;
  }

  void OnEnable()
  {

  }

  /// <summary>
  /// Calls CharacterDestroy on every slot, then hides the whole controller object.
  /// </summary>
  public void DirectionFinish()
  {
    foreach (var luckyEff in objLuckyEff)
    {
      InGameLuckyEffect luckyEffect = luckyEff.GetComponent<InGameLuckyEffect>();
      luckyEffect.CharacterDestroy();
    }

    gameObject.SetActive(false);
  }

  public void ActiveCount(int count)
  {
    activeCount = count;
  }

  /// <summary>
  /// The lists must hold at least as many entries as the layout reads: 1, 2, or 3 when activeCount
  /// is any other value. effUnits is not cleared here, so units still pending from an earlier call
  /// also fire.
  /// </summary>
  public void Show(List<int> charIndex, List<int> charGrade, List<int> charLevel)
  {
    // Hides every slot first so Update can reveal them one by one.
    foreach (var luckyEff in objLuckyEff)
    {
      luckyEff.SetActive(false);
    }

    objLuckySkillFail.SetActive(false);

    LuckyEffUnit unit = null;
    BS_CHAR_EVOLUTION charTable;

    // Stagger: the first character goes to slot 1 at once, the second to slot 0 after 0.5 s, and
    // the third to slot 2 after 0.8 s.
    if (activeCount == 1)
    {
      unit = new LuckyEffUnit();
      unit.delayTime = 0.0f;
      unit.currTime = 0.0f;
      unit.arrayIndex = 1;

      charTable = TableUtil.CharEvolutionTable(charIndex[0], charGrade[0]);
      unit.animName = charTable.Char_Anim;      
      unit.charIndex = charIndex[0];
      unit.charGrade = charGrade[0];
      unit.charLevel = charLevel[0];

      effUnits.Add(unit);
    }
    else if (activeCount == 2)
    {
      unit = new LuckyEffUnit();
      unit.delayTime = 0.0f;
      unit.currTime = 0.0f;
      unit.arrayIndex = 1;

      charTable = TableUtil.CharEvolutionTable(charIndex[0], charGrade[0]);
      unit.animName = charTable.Char_Anim;
      unit.charIndex = charIndex[0];
      unit.charGrade = charGrade[0];
      unit.charLevel = charLevel[0];

      effUnits.Add(unit);

      unit = new LuckyEffUnit();
      unit.delayTime = 0.5f;
      unit.currTime = 0.0f;
      unit.arrayIndex = 0;

      charTable = TableUtil.CharEvolutionTable(charIndex[1], charGrade[1]);
      unit.animName = charTable.Char_Anim;
      unit.charIndex = charIndex[1];
      unit.charGrade = charGrade[1];
      unit.charLevel = charLevel[1];

      effUnits.Add(unit);
    }
    else
    {
      unit = new LuckyEffUnit();
      unit.delayTime = 0.0f;
      unit.currTime = 0.0f;
      unit.arrayIndex = 1;

      charTable = TableUtil.CharEvolutionTable(charIndex[0], charGrade[0]);
      unit.animName = charTable.Char_Anim;
      unit.charIndex = charIndex[0];
      unit.charGrade = charGrade[0];
      unit.charLevel = charLevel[0];

      effUnits.Add(unit);

      unit = new LuckyEffUnit();
      unit.delayTime = 0.5f;
      unit.currTime = 0.0f;
      unit.arrayIndex = 0;

      charTable = TableUtil.CharEvolutionTable(charIndex[1], charGrade[1]);
      unit.animName = charTable.Char_Anim;
      unit.charIndex = charIndex[1];
      unit.charGrade = charGrade[1];
      unit.charLevel = charLevel[1];

      effUnits.Add(unit);

      unit = new LuckyEffUnit();
      unit.delayTime = 0.8f;
      unit.currTime = 0.0f;
      unit.arrayIndex = 2;

      charTable = TableUtil.CharEvolutionTable(charIndex[2], charGrade[2]);
      unit.animName = charTable.Char_Anim;
      unit.charIndex = charIndex[2];
      unit.charGrade = charGrade[2];
      unit.charLevel = charLevel[2];

      effUnits.Add(unit);
    }

    // Moves back to the origin and restarts the slide tween from its first frame.
    transform.localPosition = Vector3.zero;

    TweenPosition pos = gameObject.GetComponent<TweenPosition>();
    if (pos != null)
    {
      pos.enabled = true;
      pos.ResetToBeginning();
    }

    // Restarts the item timer, so ShowLuckyItem's delay counts from this Show.
    waitLuckyItemTime = 0.0f;
  }

  /// <summary>
  /// Hides all character slots, restarts every alpha, position and scale tween on the fail panel,
  /// shows the current turn player's portrait, and plays an alarm sound.
  /// </summary>
  public void ShowLuckyFail()
  {
    foreach (var luckyEff in objLuckyEff)
    {
      luckyEff.SetActive(false);
    }

    objLuckySkillFail.SetActive(true);

    TweenAlpha[] alpha = objLuckySkillFail.GetComponents<TweenAlpha>();
    TweenPosition[] position = objLuckySkillFail.GetComponents<TweenPosition>();
    TweenScale[] scale = objLuckySkillFail.GetComponents<TweenScale>();

    for (int i = 0; i < alpha.Length; ++i)
    {
      alpha[i].enabled = true;
      alpha[i].ResetToBeginning();
    }

    for (int i = 0; i < position.Length; ++i)
    {
      position[i].enabled = true;
      position[i].ResetToBeginning();
    }

    for (int i = 0; i < scale.Length; ++i)
    {
      scale[i].enabled = true;
      scale[i].ResetToBeginning();
    }

    // The portrait comes from the PlayerUI matching the current turn player's arrayIndex.
    Player player = MatchHelper.GetCurrTurnPlayer();
    PlayerUI playerui = InGameUI.Instant.GetPlayerUIComponent(player.arrayIndex);

    UITexture portrait = objLuckySkillPortrait.transform.GetComponent<UITexture>();
    portrait.mainTexture = playerui.GetCharacterPicture();
    portrait.material.SetTexture("_MainTex", portrait.mainTexture);

    transform.localPosition = Vector3.zero;

    // Unlike Show, this restarts every TweenPosition on the object, not just the first one.
    TweenPosition[] pos = gameObject.GetComponents<TweenPosition>();

    for (int i = 0; i < pos.Length; ++i)
    {
      pos[i].enabled = true;
      pos[i].ResetToBeginning();
    }

    waitLuckyItemTime = 0.0f;

    MonoSingleton<JukeBox>.Instant.Play("POOL_MSG_ALARM", false);
  }

  /// <summary>
  /// Base delay is 1.5 s minus the time since the last Show. Example: called 0.4 s after Show, the
  /// items start after 1.1 s. After more than 1.5 s the delay is negative, so the first item
  /// appears on the next Update.
  /// </summary>
  public void ShowLuckyItem(List<int> itemType, List<int> itemIndex, List<int> itemAmount, bool actionSkillHide)
  {
    float delayTime = 1.5f;

    if (actionSkillHide)
    {
      foreach (var luckyEff in objLuckyEff)
      {
        luckyEff.SetActive(false);
      }

      delayTime = 1.5f;
    }

    objMaterialItem.SetActive(true);
    objMaterialItem.GetComponent<InGameLuckyMaterialItem>().Show(itemType, itemIndex, itemAmount, delayTime - waitLuckyItemTime, actionSkillHide);
  }
}
