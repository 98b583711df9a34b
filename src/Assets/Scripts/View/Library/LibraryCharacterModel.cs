/*
 * Builds four lookup tables of library character entries, one per star grade from 3 to 6, each
 * keyed by character table index. It does this once, when the object is constructed. Rows from the
 * character table are copied into a list and sorted by Display_Order. Each row is then turned into
 * a CharacterData for every grade through CharacterModel.CreateLibraryCharacterData.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LordeTec;

public class LibraryCharacterModel
{

    private Dictionary<int, CharacterData> Library6StarChracterData = new Dictionary<int, CharacterData>();
    private Dictionary<int, CharacterData> Library5StarChracterData = new Dictionary<int, CharacterData>();
    private Dictionary<int, CharacterData> Library4StarChracterData = new Dictionary<int, CharacterData>();
    private Dictionary<int, CharacterData> Library3StarChracterData = new Dictionary<int, CharacterData>();

    /// <summary>
    /// Slot j holds grade j + 3, so slot 0 is the 3-star table and slot 3 the 6-star table.
    /// </summary>
    public Dictionary<int, CharacterData>[] LibraryCharDatas = new Dictionary<int, CharacterData>[4];

    private BS_CHAR[] charTablesArray;
    private List<BS_CHAR> charTables = new List<BS_CHAR>();

    public LibraryCharacterModel()
    {
        CreateLibraryCharacterData();
    }

    void CreateLibraryCharacterData()
    {
        int charTableListCount = TableUtil.CharacterTableListCount();

        for (int i = 0; i < charTableListCount; i++)
        {
            charTables.Add(TableUtil.CharTableList(i));
        }

        charTablesArray = charTables.ToArray();

        // Array.Sort is not stable, so rows with equal Display_Order may end up in any order
        // relative to each other.
        Array.Sort(charTablesArray, delegate (BS_CHAR cue1, BS_CHAR cue2) { return cue1.Display_Order.CompareTo(cue2.Display_Order); });
        LibraryCharDatas[0] = Library3StarChracterData;
        LibraryCharDatas[1] = Library4StarChracterData;
        LibraryCharDatas[2] = Library5StarChracterData;
        LibraryCharDatas[3] = Library6StarChracterData;

        for (int i = 0; i < charTableListCount; ++i)
        {
            BS_CHAR curTable = charTablesArray[i];

            for (int j = 0; j < LibraryCharDatas.Length; ++j)
            {
                // When an index appears more than once, the first row in sorted order is kept and
                // later rows are skipped instead of making Add throw.
                if (LibraryCharDatas[j].ContainsKey(curTable.index))
                {
                    continue;
                }

                // The grade passed is j + 3; for example, j = 2 builds a 5-star entry.
                LibraryCharDatas[j].Add(curTable.index, CharacterModel.CreateLibraryCharacterData(curTable, j + 3));
            }

        }

    }

}
