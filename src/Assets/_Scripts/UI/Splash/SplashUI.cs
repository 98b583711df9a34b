/*
 * Checks a remote info record for a game-data patch archive at startup. When the stored copy's CRC
 * differs, it downloads the archive, unpacks it into the temporary cache and loads the asset
 * bundle inside to reload config, localization and document tables. AccessWeb drives this as a
 * coroutine, calling DownloadFile and LoadData in turn, and retries through RestartPatch while
 * remainCount is above zero. The coroutines report through downloadSuccess, reloadSuccess and
 * webDownloadCheckFinish. Once NetData's versionState is 1, Update polls those flags and either
 * reports a patch failure or leaves the splash for the agreement screen or the title scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;

using SimpleJSON;

public class SplashUI : MonoBehaviour
{
    public GameObject Zenveza, AgreementUI;
    public GameObject MainBG;
    public GameObject MessageBar;

    /// <summary>
    /// Attempts left for AccessWeb, and RestartPatch decrements it. At zero, AccessWeb skips the
    /// web check and only marks the check finished. Starting from 3 this allows a first try plus
    /// two retries: 3, then 2, then 1, and the fourth call, at 0, just ends the check.
    /// </summary>
    private int remainCount = 3;
    private bool webDownloadCheckFinish = false;
    private bool isExit = false;
    /// <summary>
    /// downloadSuccess starts false and becomes true only once a patch file is in place.
    /// reloadSuccess starts true and is cleared only when the bundle fails to load, so a run that
    /// never reaches LoadData still counts as reloaded.
    /// </summary>
    private bool downloadSuccess = false;
    private bool reloadSuccess = true;

    private void Awake()
    {
        if (LordeTec.NetworkSession.Verify())
        {
        }
    }

    IEnumerator Start()
    {
        // Nothing else sets webDownloadCheckFinish, so Update's exit branch waits on this
        // coroutine having been started.
        if (LordeTec.NetData.Verify())
            StartCoroutine("AccessWeb");

        yield return null;
    }

    void Update()
    {
        // The exit branch needs both the version check result (versionState 1) and the end of
        // AccessWeb, and isExit latches so it runs once.
        if (LordeTec.NetData.Instant.versionState == 1
            && webDownloadCheckFinish == true && isExit == false)
        {
            // If all attempts ran out without a file, downloadSuccess is still false and the
            // failure handler runs instead of leaving the splash.
            if (downloadSuccess == false || reloadSuccess == false)
                LordeTec.NetData.Instant.PatchDataDownloadFail();
            else
            {
                OnZenvezaSplashFinish();
            }
            isExit = true;
        }
    }

    private void OnDestroy()
    {
        if (LordeTec.NetworkSession.Verify())
        {
        }
    }

    // AccessWeb
    private string GetPatchFilePath()
    {
        // Creates the Patch folder on every call so callers can write the file directly. On
        // Android it sits under persistentDataPath and elsewhere under Configuration's writable
        // path, and the file name is GlobalUtility.pName.
        string path = string.Empty;

        if (Application.platform == RuntimePlatform.Android)
        {
            path = Application.persistentDataPath + "/Patch";
        }
        else
        {
            path = Configuration.GetWritablePath() + "/Patch";
        }

        if (!Directory.Exists(path))
            Directory.CreateDirectory(path);

        return path + "/" + GlobalUtility.pName;
    }

    IEnumerator AccessWeb()
    {
        if (remainCount > 0)
        {
            WWW www = null;

            // iOS builds query a separate gameinfo folder with an -ios suffix, and any server type
            // other than Real adds -test.
            string iOS = Application.platform == RuntimePlatform.IPhonePlayer ? "-ios" : string.Empty;
            string infoUrl = "http://patch-server.example/billiard";
            // MajorVersion 1 and MinorVersion 5 give "1.5", so a Real-server iOS build requests
            // /gameinfo-ios/fileInfo.1.5.php.
            string suffix = string.Format("{0}.{1}", ScriptSingleton<PlayerSetting>.Instant.MajorVersion, ScriptSingleton<PlayerSetting>.Instant.MinorVersion);

            if ((int)ScriptSingleton<PlayerSetting>.Instant.ServerType ==
                (int)PlayerSetting.Server.Real)
            {
                infoUrl += string.Format("/gameinfo{0}/fileInfo.{1}.php", iOS, suffix);
            }
            else
            {
                infoUrl += string.Format("/gameinfo{0}-test/fileInfo.{1}.php", iOS, suffix);
            }

            LogFile.Write(infoUrl);

            // infoFile
            www = new WWW(infoUrl);
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {                
                // The reply is read as JSON with crc, server and filename fields. crc must be a
                // decimal unsigned 32-bit number for UInt32.Parse.
                var result = JSON.Parse(www.text);
                // A stored archive whose CRC matches is reused without downloading. Otherwise
                // DownloadFile runs to completion here before the flags are checked.
                if (!CheckCRCExistPatchFile(UInt32.Parse(result["crc"])))
                {
                    yield return StartCoroutine(DownloadFile(result["server"] + "/" + result["filename"]));
                }
                else
                    downloadSuccess = true;

                // DownloadFile sets downloadSuccess only after opening the file for writing, so a
                // network error lands here and starts another attempt. The yield break leaves the
                // new AccessWeb as the only one running.
                if (downloadSuccess == false)
                {
                    RestartPatch();
                    yield break;
                }
                // Records the server-provided CRC in NetData.
                LordeTec.NetData.Instant.localCrcPatchValue = UInt32.Parse(result["crc"]);
                if (File.Exists(GetPatchFilePath()))
                {
                    yield return StartCoroutine("LoadData");
                }
            }
            else
            {
                LogFile.Write("InfoWeb Download Error");
                RestartPatch();
                yield break;
            }
        }

        webDownloadCheckFinish = true;
    }

    void RestartPatch()
    {
        // The log shows the count after decrementing, e.g. a count of 3 logs "Patch Restart(2)".
        // The flags are reset so the next attempt starts from the same state as the first.
        LogFile.Write("Patch Restart(" + (remainCount - 1) + ")");
        remainCount--;
        downloadSuccess = false;
        reloadSuccess = true;
        StartCoroutine("AccessWeb");
    }

    /// <summary>
    /// Fetches the archive from fileUrl and writes its bytes over the stored patch file. On a
    /// network error it only logs, leaving downloadSuccess false.
    /// </summary>
    IEnumerator DownloadFile(string fileUrl)
    {
        LogFile.Write(fileUrl);
        WWW downFile = new WWW(fileUrl);

        yield return downFile;

        if (string.IsNullOrEmpty(downFile.error))
        {
            if (File.Exists(GetPatchFilePath()))
            {
                LogFile.Write("Delete PatchFile!");
                // File.OpenWrite does not truncate an existing file, so deleting first keeps a
                // shorter download from keeping stale trailing bytes.
                File.Delete(GetPatchFilePath());
                yield return new WaitForSeconds(0.2f);
            }

            FileStream fs = File.OpenWrite(GetPatchFilePath());
            if (fs != null && fs.CanWrite)
            {
                try
                {
                    downloadSuccess = true;
                    fs.Write(downFile.bytes, 0, downFile.bytes.Length);
                    LogFile.Write("PatchData Download!!");
                }
                catch (IOException e)
                {
                    LogFile.Write("PatchData Write Error\n" + e.Message);
                }
            }
            fs.Close();
        }
        else
        {
            LogFile.Write("PatchData Download Error!!");
        }
    }

    /// <summary>
    /// Clears the extract folder, unpacks every file entry of the stored archive into
    /// temporaryCachePath/Patch, then loads the gamedatapatch asset bundle from there and hands its
    /// text assets to config, localization and document tables.
    /// </summary>
    IEnumerator LoadData()
    {
        string extractPath = Application.temporaryCachePath + "/Patch";
        if (Directory.Exists(extractPath))
        {
            LogFile.Write("Delete Cache!");
            // The recursive delete removes files left from an earlier patch before unpacking.
            Directory.Delete(extractPath, true);
            yield return new WaitForSeconds(0.5f);
        }

        try
        {
            FileStream fs = new FileStream(GetPatchFilePath(), FileMode.Open, FileAccess.Read, FileShare.Read);
            ZipInputStream zipStream = new ZipInputStream(fs);
            ZipEntry fileEntry;
            // The trailing separator keeps a sibling folder such as Patch2 from passing the prefix
            // test below.
            string rootFull = Path.GetFullPath(extractPath) + Path.DirectorySeparatorChar;

            while ((fileEntry = zipStream.GetNextEntry()) != null)
            {
                if (!fileEntry.IsDirectory)
                {
                    string fileName = Path.GetFileName(fileEntry.Name);
                    string writePath = Path.Combine(extractPath, Path.GetDirectoryName(fileEntry.Name));
                    string filePath = Path.Combine(writePath, fileName);
                    // Entries whose resolved path falls outside the extract folder, e.g. a name
                    // containing ../ segments, are logged and skipped.
                    if (!Path.GetFullPath(filePath).StartsWith(rootFull, StringComparison.Ordinal))
                    {
                        LogFile.Write("Skip Entry : " + fileEntry.Name);
                        continue;
                    }
                    
                    if (!Directory.Exists(writePath))
                    {
                        Directory.CreateDirectory(writePath);
                    }
                    FileStream writeFile = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Write);
                    byte[] _data = new byte[2048];
                    int size;
                    // Copies the current entry in 2048-byte chunks. Read returns 0 at the end of
                    // the entry.
                    while ((size = zipStream.Read(_data, 0, _data.Length)) > 0)
                    {
                        writeFile.Write(_data, 0, size);
                    }
                    writeFile.Close();
                }
            }
            zipStream.Close();
            fs.Close();
        }
        catch (IOException ioException)
        {
            LogFile.Write("SharpZip File IO Error : " + ioException.Message);
        }
        catch (SharpZipBaseException zipException)
        {
            LogFile.Write("SharpZip Error : " + zipException.Message);
        }

        WWW dataBundle = new WWW("file://" + extractPath + "/gamedatapatch");
        yield return dataBundle;

        if (string.IsNullOrEmpty(dataBundle.error))
        {
            UnityEngine.Object[] objectArray = dataBundle.assetBundle.LoadAllAssets();
            // Unload(false) releases the bundle while keeping the assets already loaded from it
            // usable.
            dataBundle.assetBundle.Unload(false);

            LordeTec.GlobalGameData.Instant.documentPatchDataList = new List<TextAsset>();
            // Each asset is routed by name: BPConfig goes to PAM.ParseConfig, the asset named
            // after the system language goes to Localization, and every other asset joins the list
            // the document table reloads from.
            foreach (System.Object tempObject in objectArray)
            {
                TextAsset tempFile = tempObject as TextAsset;
                LogFile.Write("Loaded : " + tempFile.name);

                if (tempFile.name.Equals("BPConfig"))
                {
                    LordeTec.PAM.Instant.ParseConfig(tempFile);
                }
                else if (tempFile.name.Equals(ScriptSingleton<PlayerSetting>.Instant.GetSystemLanguage()))
                {
                    Localization.Load(tempFile);
                }
                else
                {
                    LordeTec.GlobalGameData.Instant.documentPatchDataList.Add(tempFile);
                }
            }

            LordeTec.Document.Instant.Table.Reload(LordeTec.GlobalGameData.Instant.documentPatchDataList);

            LogFile.Write("ShopProduct ReLoad!");
            // Shop products are re-initialized after the tables reload.
            ScriptSingleton<ShopProducts>.Instant.Initialize();
        }
        else
        {
            reloadSuccess = false;
            LogFile.Write("Load Data Error");
        }
    }

    /// <summary>
    /// Returns false when no patch file exists, so a first run always downloads.
    /// </summary>
    private bool CheckCRCExistPatchFile(uint patchCRC)
    {
        bool result = false;

        if (File.Exists(GetPatchFilePath()))
        {
            uint crc = CheckCrc32(GetPatchFilePath());
            result = (crc == patchCRC);
        }

        return result;
    }

    uint[] crc_table;
    /// <summary>
    /// Builds a 256-entry MSB-first table: each index is placed in the top byte and put through
    /// eight shift steps, XORing with 0x04c11db7 whenever the top bit was set.
    /// </summary>
    private void GenCrcTable()
    {
        uint c;
        uint i, j;
        crc_table = new uint[256];

        for (i = 0; i < 256; i++)
        {
            for (c = i << 24, j = 8; j > 0; --j)
            {
                c = (c & 0x80000000) != 0 ? (c << 1) ^ 0x04c11db7 : (c << 1);
            }
            crc_table[i] = c;
        }
    }

    public uint CalcCrc32(uint crc_accum, byte[] data_blk_ptr, int data_blk_size)
    {
        uint i, j;

        // A built table has a nonzero entry 1, so this only builds the table when it is missing.
        if (crc_table == null || crc_table[1] == 0)
        {
            GenCrcTable();
        }
        for (j = 0; j < data_blk_size; j++)
        {
            // The index is the running value's top byte XORed with the next data byte, then the
            // value shifts left one byte. Passing the previous result back in lets chunks be fed
            // in order with the same outcome as one call.
            i = ((crc_accum >> 24) ^ data_blk_ptr[j]) & 0xff;
            crc_accum = (crc_accum << 8) ^ crc_table[i];
        }
        return crc_accum;
    }

    private uint CheckCrc32(string zipPath)
    {
        FileStream fs = File.Open(zipPath, FileMode.Open);
        if (fs != null && fs.CanRead)
        {
            // Starts at zero and applies no final inversion, so the result matches only a server
            // CRC computed the same way.
            uint crc = 0x00000000;
            int _BufferSize = 1024 * 1024;
            byte[] buffer = new byte[_BufferSize];
            long offset = fs.Length;
            // Reads in 1 MB blocks. A 2.5 MB file reads 1 MB, 1 MB, then 0.5 MB, after which
            // offset is zero and the loop stops.
            int writeSize = (offset) > _BufferSize ? _BufferSize : (int)(offset);
            int readOffset = 0;

            do
            {
                readOffset = fs.Read(buffer, 0, writeSize);
                if (readOffset > 0)
                {
                    crc = CalcCrc32(crc, buffer, readOffset);
                }
                offset = offset - readOffset;
                writeSize = (offset) > _BufferSize ? _BufferSize : (int)(offset);
            } while (readOffset > 0 && offset > 0);

            fs.Close();

            return crc;
        }
        // An unreadable stream yields 0, which then only matches a server CRC of 0.
        return 0x00000000;
    }

    public void SplashUIStatusMessage(bool sw)
    {
        MessageBar.gameObject.SetActive(sw);
    }

    void OnZenvezaSplashFinish()
    {
        Zenveza.SetActive(false);
        MainBG.SetActive(true);

        SplashUIStatusMessage(false);

        Vector3 vScreen = new Vector2(Screen.width, Screen.height);

        // Screens wider than 16:9 scale the background up to keep it filling. At 2400x1080 the
        // ratio is about 2.22, and 720*2.22/1280 gives a scale of 1.25.
        float ratio = vScreen.x / vScreen.y;
        float specificRatio = 1.777777f;

        if (ratio > specificRatio)
        {
            float res = (720 * ratio) / 1280;
            MainBG.transform.localScale = Vector3.one * res;
        }

        // The stored agreement flag decides between going straight to the title scene and showing
        // the agreement panel.
        bool agreement = PlayerPrefsX.GetBool("agreement2", false);

        if (agreement == true)
        {
            //   Loading && Jump TitleScene         //   
            ScriptSingleton<AGSceneManager>.Instant.ChangeScene(AGSceneManager.SceneType.TitleScene);
        }
        else
        {
            AgreementUI.SetActive(true);
        }
    }
}
