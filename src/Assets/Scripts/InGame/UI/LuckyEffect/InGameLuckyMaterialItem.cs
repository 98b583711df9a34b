/*
 * Reveals reward material icons one after another. Show turns each material entry (item type 7)
 * into an ItemUnit with a staggered delay and a slot position centred on zero. Update shows each
 * slot when its delay expires, restarts its scale tween, fills its type sprite, icon and count
 * label, and plays a sound. OnEnable and Show both hide every slot first.
 */
using UnityEngine;
using System.Collections.Generic;
using LordeTec;

public class InGameLuckyMaterialItem : MonoBehaviour
{
  public class ItemUnit
  {
    public float currTime;
    public float delayTime;

    public GameObject objItem;
    public Vector3 pos;

    public string charTypeName;
    public string matName;
    public int amount;
  };

  [SerializeField] public GameObject[] objArrayItem;
  List<ItemUnit> listUnits = new List<ItemUnit>();

  void Start()
  {

  }
  
  void Update()
  {
    // Walks backwards so RemoveAt(i) does not skip the next unit.
    for (int i = listUnits.Count - 1; i >= 0; --i)
    {
      listUnits[i].currTime += Time.deltaTime;

      if (listUnits[i].currTime >= listUnits[i].delayTime)
      {
        GameObject item = listUnits[i].objItem;
        item.SetActive(true);
        item.transform.localPosition = listUnits[i].pos;

        TweenScale scale = item.GetComponent<TweenScale>();
        scale.enabled = true;
        scale.ResetToBeginning();

        // Each child is optional; a slot missing ItemType, ItemIcon or ItemCount simply leaves
        // that part unchanged.
        Transform objSub = item.transform.FindChild("ItemType");
        if (objSub != null)
        {
          objSub.GetComponent<UISprite>().spriteName = listUnits[i].charTypeName;
        }

        objSub = item.transform.FindChild("ItemIcon");
        if (objSub != null)
        {
          objSub.GetComponent<UISprite>().spriteName = listUnits[i].matName;
        }

        objSub = item.transform.FindChild("ItemCount");
        if (objSub != null)
        {
          objSub.GetComponent<UILabel>().text = "x" + listUnits[i].amount.ToString();
        }

        listUnits.RemoveAt(i);

        MonoSingleton<JukeBox>.Instant.Play("POOL_REWARD_ITEM_CELL", false);
      }
    }
  }

  void OnEnable()
  {
    foreach (var item in objArrayItem)
    {
      item.SetActive(false);
    }
  }

  public void Show(List<int> itemType, List<int> itemIndex, List<int> itemAmount, float delayTime, bool actionSkillHide)
  {
    // Drops any reveals still pending from an earlier call.
    listUnits.Clear();

    foreach (var item in objArrayItem)
    {
      item.SetActive(false);
    }

    // A skipped entry keeps its index, so slot, delay and x position still follow its place in the
    // input list. objArrayItem needs at least itemType.Count entries.
    for (int i = 0; i < itemType.Count; ++i)
    {
      if (itemType[i] != 7)
        continue;

      BS_MATERIAL matTable = TableUtil.materialTable(itemIndex[i]);
      if (matTable == null)
        continue;
      
      ItemUnit unit = new ItemUnit();
      unit.currTime = 0.0f;
      // Example with delayTime 1.1: entry 0 appears at 1.1 s, entry 1 at 1.25 s, entry 2 at 1.4 s.
      unit.delayTime = delayTime + i * 0.15f;
      unit.objItem = objArrayItem[i];
      unit.pos = objArrayItem[i].transform.localPosition;
      // Centres the row with 90 units between slots. With three entries, x is -90, 0 and 90. The
      // count includes skipped entries.
      unit.pos.x = -45 * (itemType.Count - 1) + i * 90;

      unit.matName = matTable.Icon_Name;

      // Material types 101 and 102 pick their own type icons; any other type uses icon_pure.
      if (matTable.Material_Type == 101)
      {
        unit.charTypeName = "icon_sexy";
      }
      else if (matTable.Material_Type == 102)
      {
        unit.charTypeName = "icon_cute";
      }
      else
      {
        unit.charTypeName = "icon_pure";
      }

      unit.amount = itemAmount[i];

      listUnits.Add(unit);
    }
  }
}
