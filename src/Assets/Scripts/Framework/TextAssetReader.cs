using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// 표 파일(Table/*.bytes) 읽기.
// 형식: UTF-8 텍스트, 한 줄이 한 행, 칸은 탭으로 나눈다. 빈 줄과 '#' 로 시작하는 줄(열 이름 설명)은 건너뛴다.
// Read* 는 현재 행의 다음 칸을 읽는다 (정수/실수는 invariant 형식, 문자열은 그대로). 행 끝에 없는 칸은 0 / 빈 문자열.
// IsReadable() 은 읽기 시작한 행이 있으면 다음 행으로 넘어가고, 남은 행이 있는지 돌려준다.
public class TextAssetReader
{
    List<string[]> rows = new List<string[]>();
    int maxString;
    int row = 0;
    int cell = 0;

    public TextAssetReader(TextAsset asset, int maxString)
    {
        this.maxString = maxString;

        foreach (string line in asset.text.Split('\n'))
        {
            string text = line.TrimEnd('\r');
            if (text.Length == 0 || text[0] == '#')
                continue;

            rows.Add(text.Split('\t'));
        }
    }

    public bool IsReadable()
    {
        if (cell > 0)
        {
            row++;
            cell = 0;
        }
        return row < rows.Count;
    }

    string ReadCell()
    {
        string[] cells = rows[row];
        string text = (cell < cells.Length) ? cells[cell] : string.Empty;
        cell++;
        return text;
    }

    public int ReadInt32()
    {
        string text = ReadCell();
        return text.Length == 0 ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
    }

    public long ReadInt64()
    {
        string text = ReadCell();
        return text.Length == 0 ? 0L : long.Parse(text, CultureInfo.InvariantCulture);
    }

    public float ReadFloat()
    {
        string text = ReadCell();
        return text.Length == 0 ? 0f : float.Parse(text, CultureInfo.InvariantCulture);
    }

    public string ReadString()
    {
        string text = ReadCell();
        return text.Length > maxString ? text.Substring(0, maxString) : text;
    }
}
