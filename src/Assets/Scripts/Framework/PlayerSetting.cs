/*
 * Holds client settings: the version numbers, the OS code, the server type, and device and
 * location details. Platform code stores these details through setters and other code reads them
 * back. The server address is read fresh on every call, so it needs no initialising, and a changed
 * variable takes effect on the next read. The device and geo fields only store values; they start
 * empty or zero and nothing here checks them.
 */
using System;
using UnityEngine;

// 클라이언트 버전, 단말 정보, 서버 주소.
// 서버 주소: 환경 변수 BILLIARDS_SERVER_IP / BILLIARDS_SERVER_PORT (기본 127.0.0.1:17000).
public class PlayerSetting : ScriptSingleton<PlayerSetting>
{
    public enum Server
    {
        Dev,
        Test,
        Real
    }

    /// <summary>
    /// This enum has the same members as Server. The ServerType field uses this one.
    /// </summary>
    public enum E_SERVER_TYPE
    {
        Dev,
        Test,
        Real
    }

    const string DefaultServerIp = "127.0.0.1";
    const short DefaultServerPort = 17000;

    /// <summary>
    /// Together these give client version 1.4.20, build 20.
    /// </summary>
    public int MajorVersion = 1;
    public int MinorVersion = 4;
    public int RevisionVersion = 20;
    public int BuildVersion = 20;

    // 0 : Android, 1 : iOS
    public int OperatingSystem = (Application.platform == RuntimePlatform.IPhonePlayer) ? 1 : 0;

    public E_SERVER_TYPE ServerType = E_SERVER_TYPE.Test;

    string mailAddress = string.Empty;
    string phoneNumber = string.Empty;
    string languageCodeShort = string.Empty;
    string isoCountryCode = string.Empty;
    string deviceCapacity = string.Empty;
    double geoLatitude = 0;
    double geoLongitude = 0;
    string geoCountryName = string.Empty;
    string geoAdminArea = string.Empty;
    string geoAddress = string.Empty;

    public string GetServerIp()
    {
        string ip = Environment.GetEnvironmentVariable("BILLIARDS_SERVER_IP");
        // An unset or empty variable falls back to the default. Any other text is returned as it
        // is, without checking that it is an address.
        return string.IsNullOrEmpty(ip) ? DefaultServerIp : ip;
    }

    public short GetServerPort()
    {
        // 포트는 0~65535 : short 로 넘기면 MDSocket 이 (ushort) 로 되돌린다.
        ushort port;
        // Unset, non-numeric or out-of-range text such as "70000" fails the parse and falls back
        // to 17000. Ports above 32767 turn negative: 40000 becomes -25536, and the unsigned cast
        // turns it back into 40000.
        if (ushort.TryParse(Environment.GetEnvironmentVariable("BILLIARDS_SERVER_PORT"), out port))
            return (short)port;
        return DefaultServerPort;
    }

    public string GetSystemLanguage()
    {
        // This always returns "Korean", whatever the device language is.
        return "Korean";
    }

    public string GetDeviceModel()
    {
        return SystemInfo.deviceModel;
    }

    public string GetMarketUrl()
    {
        // Builds an Android market link from the app's bundle identifier.
        return "market://details?id=" + Application.bundleIdentifier;
    }

    public string GetMailAddress() { return mailAddress; }
    public void SetMailAddress(string address) { mailAddress = address; }

    public string GetPhoneNumber() { return phoneNumber; }
    public void SetPhoneNumber(string number) { phoneNumber = number; }

    public void SetLanguageCodeShort(string code) { languageCodeShort = code; }
    public void SetISOCountryCode(string code) { isoCountryCode = code; }
    public void SetDeviceCapacity(string capacity) { deviceCapacity = capacity; }

    /// <summary>
    /// The coordinates are stored as given, with no range check.
    /// </summary>
    public void SetGeoPosition(double latitude, double longitude)
    {
        geoLatitude = latitude;
        geoLongitude = longitude;
    }

    public double GetGeoLatitude() { return geoLatitude; }
    public double GetGeoLongitude() { return geoLongitude; }

    public void SetGeoAddress(string country, string adminArea, string address)
    {
        geoCountryName = country;
        geoAdminArea = adminArea;
        geoAddress = address;
    }

    public string GetGeoCountryName() { return geoCountryName; }
    public string GetGeoAddress() { return geoAddress; }
}
