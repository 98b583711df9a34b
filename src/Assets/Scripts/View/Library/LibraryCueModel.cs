/*
 * Builds, once, a dictionary of library cue entries keyed by cue table index. Rows are sorted by
 * Library_Order and each is converted at grade 6 by CueModel.CreateLibraryCueData.
 * LibraryCueController reads LibraryCueDatas to create and refresh its cards.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using LordeTec;

public class LibraryCueModel
{

    private Dictionary<int, CueData> Library6StarCueData = new Dictionary<int, CueData>();
    public Dictionary<int, CueData> LibraryCueDatas = new Dictionary<int, CueData>();

    private BS_CUETABLE[] cueTablesArray;
    private List<BS_CUETABLE> cueTables = new List<BS_CUETABLE>();

    public LibraryCueModel()
    {
        CreateLibraryCueData();
    }

    void CreateLibraryCueData()
    {
        int cueTableListCount = TableUtil.cueTableListCount();

        for (int i = 0; i < cueTableListCount; i++)
        {
            cueTables.Add(TableUtil.cueTableList(i));
        }

        cueTablesArray = cueTables.ToArray();

        Array.Sort(cueTablesArray, delegate (BS_CUETABLE cue1, BS_CUETABLE cue2) { return cue1.Library_Order.CompareTo(cue2.Library_Order); });

        // After this line, LibraryCueDatas and Library6StarCueData are the same dictionary. The
        // one created by the field initializer is dropped.
        LibraryCueDatas = Library6StarCueData;

        for (int i = 0; i < cueTableListCount; ++i)
        {
            BS_CUETABLE curTable = cueTablesArray[i];

            // For a repeated index, the first row in Library_Order is kept.
            if (LibraryCueDatas.ContainsKey(curTable.index))
            {
                continue;
            }


            LibraryCueDatas.Add(curTable.index, CueModel.CreateLibraryCueData(curTable, 6));
        }
    }
}
