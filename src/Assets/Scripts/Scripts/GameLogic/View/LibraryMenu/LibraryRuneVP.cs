/*
 * Builds the library's rune page from the material table. Start first groups every material row of
 * type 500 by Material_Name into one RuneInfo each, collecting one Param2 per grade. It then
 * destroys the grid's children and spawns one template per rune, filling the image, name, notice
 * and four grade labels from S down to C. Finally it repositions the grid and resets the scroll
 * view.
 */
using System.Collections.Generic;
using UnityEngine;

public class LibraryRuneVP : ListVP
{

    [Header("Template")]
    public GameObject LibraryRuneTemplate;

    /// <summary>
    /// The material table's Grade value is cast directly, so 4 is S down to 1 for C.
    /// </summary>
    public enum Grade
    {
        Grade_S = 4,
        Grade_A = 3,
        Grade_B = 2,
        Grade_C = 1
    }

    public class RuneInfo
    {
        public string ItemName;
        public string ItemNotice;
        public string ItemImageName;
        public int ItemType;
        /// <summary>
        /// Holds one value per grade; the page reads all four grades, so a rune missing any of them
        /// makes that lookup throw KeyNotFoundException.
        /// </summary>
        public Dictionary<Grade, short> ItemParam = new Dictionary<Grade, short>();
    }

    /// <summary>
    /// Keyed by Material_Name; card order follows Dictionary enumeration, which is not guaranteed.
    /// </summary>
    private Dictionary<int, RuneInfo> RuneList = new Dictionary<int, RuneInfo>();

    void Start()
    {
        Get_RuneInfos();
        Setting_RunePage();
    }

    public override void Show()
    {
        base.Show();
           
    }

    private void Get_RuneInfos()
    {
        List<LordeTec.BS_MATERIAL> MaterialTable = MonoSingleton<LordeTec.Document>.Instant.Table.FindList<LordeTec.BS_MATERIAL>();
        for (int i = 0; i < MaterialTable.Count; i++)
        {
            if (MaterialTable[i].Material_Type == 500)
            {
                // The first row for a name sets name, notice, icon and type. Later rows with that
                // name only add grades not yet present, and a repeated grade keeps the first row's
                // value.
                if (!RuneList.ContainsKey(MaterialTable[i].Material_Name))
                {
                    RuneInfo NewInfo = new RuneInfo();
                    NewInfo.ItemName = Localization.Get(MaterialTable[i].Material_Name.ToString());
                    // The notice text key is the name number plus 1000, e.g. name 120 looks up key
                    // "1120".
                    NewInfo.ItemNotice = Localization.Get((MaterialTable[i].Material_Name + 1000).ToString());
                    NewInfo.ItemImageName = MaterialTable[i].Icon_Name;
                    NewInfo.ItemType = MaterialTable[i].Param1;
                    if (!NewInfo.ItemParam.ContainsKey((Grade)MaterialTable[i].Grade))
                        NewInfo.ItemParam.Add((Grade)MaterialTable[i].Grade, (short)MaterialTable[i].Param2);
                    RuneList.Add(MaterialTable[i].Material_Name, NewInfo);
                }
                else if (!RuneList[MaterialTable[i].Material_Name].ItemParam.ContainsKey((Grade)MaterialTable[i].Grade))
                    RuneList[MaterialTable[i].Material_Name].ItemParam.Add((Grade)MaterialTable[i].Grade, (short)MaterialTable[i].Param2);
            }
        }
    }

    private void Setting_RunePage()
    {
        // Earlier cards are removed so the page is rebuilt from scratch.
        NGUITools.DestroyChildren(GridTransform);
        foreach (KeyValuePair<int, RuneInfo> PickItem in RuneList)
        {
            Transform TempTemplate = ((GameObject)Instantiate(LibraryRuneTemplate)).transform;
            TempTemplate.gameObject.SetActive(true);
            TempTemplate.parent = GridTransform;
            TempTemplate.localScale = Vector3.one;

            TempTemplate.Find("ItemImage").GetComponent<UISprite>().spriteName = RuneList[PickItem.Key].ItemImageName;
            TempTemplate.Find("ItemName").GetComponent<UILabel>().text = RuneList[PickItem.Key].ItemName;
            TempTemplate.Find("ItemNotice").GetComponent<UILabel>().text = RuneList[PickItem.Key].ItemNotice;

            string ItemParamText;
            // Param1 picks the format: type 4, types 5 and 6, and every other type each use a
            // different localized string.
            if (RuneList[PickItem.Key].ItemType == 4)
                ItemParamText = Localization.Get("22030104");
            else if (RuneList[PickItem.Key].ItemType == 5 || RuneList[PickItem.Key].ItemType == 6)
                ItemParamText = Localization.Get("22030105");
            else
                ItemParamText = Localization.Get("22030106");

            if (RuneList[PickItem.Key].ItemType == 4)
            {
                // For type 4 the value is scaled by 10 then divided by 1000 in integer arithmetic,
                // e.g. 250 gives 2500 / 1000 = 2, with the fraction dropped.
                TempTemplate.Find("GradeParamGrid").GetChild(0).GetComponent<UILabel>().text =
                    string.Format(ItemParamText, 10 * RuneList[PickItem.Key].ItemParam[Grade.Grade_S] / 1000);
                TempTemplate.Find("GradeParamGrid").GetChild(1).GetComponent<UILabel>().text =
                    string.Format(ItemParamText, 10 * RuneList[PickItem.Key].ItemParam[Grade.Grade_A] / 1000);
                TempTemplate.Find("GradeParamGrid").GetChild(2).GetComponent<UILabel>().text =
                    string.Format(ItemParamText, 10 * RuneList[PickItem.Key].ItemParam[Grade.Grade_B] / 1000);
                TempTemplate.Find("GradeParamGrid").GetChild(3).GetComponent<UILabel>().text =
                    string.Format(ItemParamText, 10 * RuneList[PickItem.Key].ItemParam[Grade.Grade_C] / 1000);
            }
            else
            {
                // Other types show the stored short value unchanged.
                TempTemplate.Find("GradeParamGrid").GetChild(0).GetComponent<UILabel>().text =
                    string.Format(ItemParamText, RuneList[PickItem.Key].ItemParam[Grade.Grade_S]);
                TempTemplate.Find("GradeParamGrid").GetChild(1).GetComponent<UILabel>().text =
                    string.Format(ItemParamText, RuneList[PickItem.Key].ItemParam[Grade.Grade_A]);
                TempTemplate.Find("GradeParamGrid").GetChild(2).GetComponent<UILabel>().text =
                    string.Format(ItemParamText, RuneList[PickItem.Key].ItemParam[Grade.Grade_B]);
                TempTemplate.Find("GradeParamGrid").GetChild(3).GetComponent<UILabel>().text =
                    string.Format(ItemParamText, RuneList[PickItem.Key].ItemParam[Grade.Grade_C]);
            }
        }
        // Runs after every card is added, so the grid is laid out once.
        Grid.Reposition();
        ScrollView.ResetPosition();
    }
}
