/*
 * Shows the club season info image in a popup. Show starts a coroutine that downloads the image
 * from a URL supplied by PAM. The image file is cached under persistentDataPath, and its name is
 * stored in PlayerPrefsX under a key. When the cached name matches and the file exists, the local
 * file is loaded instead of the URL.
 */
using System.Collections;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;
using System;
using LordeTec;

public class ClubSeasonCampInfoVP : PopupVP
{
    public UITexture InfoTexture;

    private Texture2D infoBackImg;

    public override void Show()
    {
        base.Show();

        if (LordeTec.NetData.Verify())
        {
            // The coroutine runs on NetData's MonoBehaviour, not on this popup's. It is started
            // only when NetData.Verify() passes.
            NetData.Instant.StartCoroutine(LoadBackgroundImg(PAM.Instant.GetClubSeasonCampInfoURL(), "ClubSeasonCampInfo", infoBackImg, InfoTexture));
        }
    }

    public override void Hide()
    {
        base.Hide();
    }

    private IEnumerator LoadBackgroundImg(string url, string key, Texture2D backgroundImg, UITexture target)
    {
        // The loading runs only when the texture passed in is null; the method assigns it to its
        // own parameter and then to target.
        if (backgroundImg == null)
        {
            string savedFileName = PlayerPrefsX.GetString(key, string.Empty);
            // The cache file name is the string hash of the URL's file name without its extension,
            // so a different file name on the server gives a different cache file.
            string newFileName = Path.GetFileNameWithoutExtension(url).GetHashCode().ToString();

            bool isSame = savedFileName.Equals(newFileName);

            if (isSame)
            {
                string path = Application.persistentDataPath + "/" + savedFileName;

                if (File.Exists(path))
                {
                    url = "file:///" + path;
                }
                else
                {
                    // The stored name points to a missing file, so the key is deleted and the
                    // image is downloaded again as if nothing were cached.
                    isSame = false;
                    savedFileName = string.Empty;
                    PlayerPrefsX.DeleteKey(key);
                }
            }

            int tryCount = 0;
            WWW www = null;

            // Makes up to 10 attempts with a 0.5 second wait after each failure. If all 10 fail,
            // www ends as null, nothing is saved, and target receives a null texture.
            do
            {
                www = new WWW(url);
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    backgroundImg = www.texture;
                    break;
                }
                else
                {
                    tryCount++;
                    www.Dispose();
                    www = null;

                    yield return new WaitForSeconds(.5f);
                }
            }
            while (tryCount < 10);


            // Only a fresh download is saved. The new name is stored first and the key is removed
            // again if the PNG write fails, so a half-written file is not treated as cached. After
            // that, the previous cache file is deleted.
            if (!isSame && www != null && www.texture != null)
            {
                string newPath = Application.persistentDataPath + "/" + newFileName;
                string oldPath = Application.persistentDataPath + "/" + savedFileName;

                PlayerPrefsX.SetString(key, newFileName);

                try { File.WriteAllBytes(newPath, www.texture.EncodeToPNG()); }
                catch (IOException e) { PlayerPrefsX.DeleteKey(key); Debug.Log(e.StackTrace); }

                try { if (File.Exists(oldPath)) File.Delete(oldPath); }
                catch (IOException e) { Debug.Log(e.StackTrace); }
            }

            target.mainTexture = backgroundImg;
        }
    }
}
