/*
 * Reads and writes small text files in a per-platform folder, and reads name-value settings from
 * prop.ini. The static constructor caches Unity's data paths and the platform once. PathForFile
 * builds every file path from them, and the read and write helpers both go through it.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public static class FilesReadWrite
{
    private static string persistentDataPath;
    private static string dataPath;

    private static Platform platform;

    static FilesReadWrite()
    {
        persistentDataPath = Application.persistentDataPath;
        dataPath = Application.dataPath;

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            platform = Platform.IPhone;
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            platform = Platform.Android;
        }
        else
        {
            platform = Platform.Other;
        }
    }

    public static string GetDataPath()
    {
        return dataPath;
    }

    /// <summary>
    /// Only Create (replace) and Append open the file; any other mode leaves file null and the
    /// StreamWriter constructor throws. str is written as one newline-ended line in UTF-8.
    /// </summary>
    public static void WriteStringToFile(string str, string filename, FileMode mode)
    {
        string path = PathForFile(filename);
        FileStream file = null;

        switch (mode)
        {
            case FileMode.Create:
                file = new FileStream(path, FileMode.Create, FileAccess.Write);
                break;

            case FileMode.Append:
                file = new FileStream(path, FileMode.Append, FileAccess.Write);
                break;
        }

        StreamWriter sw = new StreamWriter(file, Encoding.UTF8);

        sw.WriteLine(str);
        sw.Close();
        file.Close();
    }

    /// <summary>
    /// A missing file is created holding one placeholder line and null is returned. The first read
    /// of a new file therefore yields nothing, and later reads see that line.
    /// </summary>
    private static string[] ReadStringFromFile(string filename)
    {
        string path = PathForFile(filename);
        if (File.Exists(path))
        {
            string[] str;
            str = File.ReadAllLines(path);

            return str;
        }
        WriteStringToFile("BattleSword", filename, FileMode.Create);
        return null;
    }

    /// <summary>
    /// Reads lines of the form "name : value;" and returns the value of the first line whose
    /// trimmed name equals valueText, or an empty string. Lines that are empty, start with ';' or
    /// have no ':' are skipped, so the placeholder line gives no entries.
    /// </summary>
    public static String ReadStringFromPropFile(String valueText)
    {
        String[] propStr = ReadStringFromFile("prop.ini");
        if (propStr == null)
        {
            return String.Empty;
        }
        for (int i = 0; i < propStr.Length; i++)
        {
            if (propStr[i].Length == 0) continue;
            if (propStr[i][0].Equals(';')) continue;
            if (propStr[i].LastIndexOf(':') < 0) continue;
            // Splitting at the last colon lets names contain colons but not values; "Volume : 7;"
            // yields name "Volume" and value "7".
            string valueName = propStr[i].Substring(0, propStr[i].LastIndexOf(':'));
            valueName = valueName.Trim();

            if (valueName == valueText)
            {
                string returnStr = propStr[i].Substring(propStr[i].LastIndexOf(':') + 1);
                returnStr = returnStr.Trim();
                if (returnStr.Length > 0 && returnStr[returnStr.Length - 1].Equals(';'))
                {
                    returnStr = returnStr.Substring(0, returnStr.LastIndexOf(';'));
                    returnStr = returnStr.Trim();
                }
                return returnStr;
            }
        }
        return String.Empty;
    }

    /// <summary>
    /// On Android and other platforms the file goes one folder above the Unity path, so
    /// "/x/y/files" becomes "/x/y". In the editor, dataPath's Assets folder gives the project
    /// folder.
    /// </summary>
    public static string PathForFile(string filename)
    {
        if (platform == Platform.IPhone)
        {
            String path = persistentDataPath;
            return Path.Combine(path, filename);
        }
        else if (platform == Platform.Android)
        {
            String path = persistentDataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
        else
        {
            String path = dataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, filename);
        }
    }
}
