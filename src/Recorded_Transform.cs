using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;


[AddComponentMenu("NGUI/Recorded_Transform")]
public class Recorded_Transform : MonoBehaviour
{
    /// <summary>
    /// 위젯 데코레이터의 번호.
    /// </summary>
    [SerializeField]
    public int RecordedNumber;

    /// <summary>
    /// 레코드 동작 중인지?
    /// </summary>
    private bool during_restore = false;

    /// <summary>
    /// 연결된 Transform 컴포넌트.
    /// </summary>
    private Transform attachedTransform;

    /// <summary>
    /// 기본 정보 백업용 문자열 버퍼.
    /// </summary>
    private StringBuilder sb_backup;

    /// <summary>
    /// 레코드 된 전체 Transform의 개수.
    /// </summary>
    private static int RecordedCount = 0;

    /// <summary>
    /// Transform의 기본 정보들을 백업하는 정적 Dictionary 변수.
    /// Resources 폴더의 .txt 파일에서 읽어들인 정보들을 저장한다.
    /// </summary>
    private static Dictionary<string, List<string>> BackupDict;

    /// <summary>
    /// 연결된 오브젝트의 계층적 경로.
    /// </summary>
    private string hierarchypath = string.Empty;

    void Awake()
    {
        hierarchypath = CalcHierarchyPath(transform);
        attachedTransform = transform;

        // Zero or less means no number is assigned yet. The counter is static, so all instances
        // share it.
        if (RecordedNumber <= 0)
        {
            // 번호를 0보다 크게.
            RecordedNumber = ++RecordedCount;
        }
    }

    void OnDisable()
    {
        // Write is called only in play mode.
        if (Application.isPlaying)
            Write();
    }

    void OnDestroy()
    {
        if (Application.isPlaying)
            Write();
    }

    private void Write()
    {
    }

    public void Restore()
    {
        // This does nothing until ReadAllData has run.
        if (BackupDict != null)
        {
            during_restore = true;

            string filename = string.Format("RecordNo_{0}", RecordedNumber);
            // The key must equal the file or asset name without its extension, e.g. RecordNo_3.
            if (BackupDict.ContainsKey(filename) == true)
            {
                List<string> proplist = BackupDict[filename];
                
                // The record needs at least four values; indexes 2 and 3 are its third and fourth
                // values.
                transform.localPosition = String2Vector3(proplist[2]);
                transform.localScale = String2Vector3(proplist[3]);
            }
            during_restore = false;
        }
    }

    /// <summary>
    /// 부모의 관계까지 계산된 경로문자열을 얻는다.
    /// </summary>
    private string CalcHierarchyPath(Transform target)
    {
        string path = target.name;
        // Builds the path recursively: "Btn" under "Panel" under "UI" gives "UI/Panel/Btn".
        if (target.parent != null)
            path = CalcHierarchyPath(target.parent) + "/" + path;
        return path;
    }

    /// <summary>
    /// 문자열을 Vector3 형식으로 변환.
    /// </summary>
    private Vector3 String2Vector3(string text)
    {
        text = text.Trim();
        // Strips the surrounding brackets, so " (1.5, 2, 0) " becomes "1.5, 2, 0" and parses to
        // (1.5, 2, 0). Empty text throws here.
        text = text.Remove(0, 1);
        text = text.Remove(text.Length - 1, 1);
        string[] split = text.Split(',');
        return new Vector3(float.Parse(split[0].Trim()), float.Parse(split[1].Trim()), float.Parse(split[2].Trim()));
    }

    /// <summary>
    /// 문자열을 Vector2 형식으로 변환.
    /// </summary>
    private Vector2 String2Vector2(string text)
    {
        text = text.Trim();
        text = text.Remove(0, 1);
        text = text.Remove(text.Length-1, 1);
        string[] split = text.Split(',');
        return new Vector2(float.Parse(split[0].Trim()), float.Parse(split[1].Trim()));
    }

    /// <summary>
    /// Transform과 연결된 Resource를 읽어서 내용을 Dictionary에 저장한다.
    /// Restore 이전에 호출되어야 한다.
    /// </summary>
    public static void ReadAllData()
    {
        // The dictionary is rebuilt on every call, so earlier records are dropped. Two records
        // with the same name make Add throw.
        BackupDict = new Dictionary<string, List<string>>();

        string foldername = string.Format("{0}/Resources/Recorded_Transform", Application.dataPath);

        // When the folder exists on disk, the loose .txt files are read. Otherwise the same
        // records are loaded through Resources.
        if (Directory.Exists(foldername) == true)
        {
            string[] files = Directory.GetFiles(foldername, "*.txt");
            for (int i = 0; i < files.Length; ++i)
            {
                StreamReader r = File.OpenText(files[i]);
                string _info = r.ReadToEnd();
                string filename = Path.GetFileNameWithoutExtension(files[i]);

                // 줄바꿈이나 콜론으로 나누기.
                string[] proplist = _info.Split('\n', ':');
                List<string> proplist2 = new List<string>();
                // 짝수 번째는 키이므로 1번부터 값만 취한다.
                for (int j = 1; j < proplist.Length; j += 2)
                {
                    // 공백 제거.
                    proplist2.Add(proplist[j].TrimEnd());
                }
                // For example, "a:1\nb:2" splits into [a, 1, b, 2], which keeps [1, 2]. A value
                // that contains its own ':' shifts every later pair. TrimEnd also drops a trailing
                // '\r'.
                BackupDict.Add(filename, proplist2);

                r.Dispose();
                r.Close();
            }
            // New components numbered in Awake continue after this count. For example, with 5
            // record files, the next unnumbered component gets 6.
            RecordedCount = files.Length;
        }
        else
        {
            TextAsset[] assets = Resources.LoadAll<TextAsset>("Recorded_Transform");
            for (int i = 0; i < assets.Length; ++i)
            {
                // 줄바꿈이나 콜론으로 나누기.
                string[] proplist = assets[i].text.Split('\n', ':');
                List<string> proplist2 = new List<string>();
                // 짝수 번째는 키이므로 1번부터 값만 취한다.
                for (int j = 1; j < proplist.Length; j += 2)
                {
                    // 공백 제거.
                    proplist2.Add(proplist[j].TrimEnd());
                }
                BackupDict.Add(assets[i].name, proplist2);
            }
            RecordedCount = assets.Length;
        }
    }
}
