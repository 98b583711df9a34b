/*
 * One saved shot clip as the list shows it: serial number, share and save counters, name, date and
 * screenshot. The screenshot path setter keeps isScreenReady in step with the path.
 */
using LordeTec;
using UnityEngine;

public class ShotMetaData
{
    /// <summary>
    /// Users can save up to 10 files and file number is from 0 to 9.
    /// </summary>
    public int serialNum;

    public int naverCount;
    public int facebookCount;
    public int lacalSaveCount;

    public string shotName;
    public string shotDate;

    private string _screenShotPath;
    public string screenShotPath
    {
        get { return _screenShotPath; }
        // Null or empty stores null and clears isScreenReady; any other value is stored and sets
        // it true.
        set { if (string.IsNullOrEmpty(value)) { _screenShotPath = null; isScreenReady = false; } else { _screenShotPath = value; isScreenReady = true; } }
    }

    private bool _isScreenReady;
    /// <summary>
    /// Only the path setter changes it; UpdateData skips reloading the screenshot for entries where
    /// it is true.
    /// </summary>
    public bool isScreenReady
    {
        get { return _isScreenReady; }
        private set { _isScreenReady = value; }
    }

    public Texture2D screenShot;

}
