/*
 * On Start, writes a small text file under the persistent data path, zips it and schedules its
 * password extraction into an Extracted Files folder. It then logs whether two zip files there
 * have equal CRC32 values. The other methods compare a server version string with PlayerSetting
 * and offer a store link when the server is newer, or reload localization from a patched asset.
 */
using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.Checksum;
using UnityEngine;

public class UpdateScene : MonoBehaviour
{
	private string defaultPath;

	private string directoryPath;

	private string zipPath;

	private Crc32 crc32;

	private void Start()
	{
		crc32 = new Crc32();
		Unzip();
	}

	private void Unzip()
	{
		defaultPath = Application.persistentDataPath + "/";
		string text = defaultPath + "mytextfile.txt";
		File.WriteAllText(text, "kap99");
		directoryPath = defaultPath + "Extracted Files";
		Directory.CreateDirectory(directoryPath);
		zipPath = defaultPath + "Archive.zip";
		using (Ionic.Zip.ZipFile zipFile = new Ionic.Zip.ZipFile())
		{
			zipFile.AddFile(text);
			zipFile.Save(zipPath);
			zipFile.Dispose();
		}
		// ZipUnlock pauses at its first yield and resumes a frame later, so extraction happens
		// after the CRC comparison below.
		StartCoroutine(ZipUnlock());
		if (CRCCheck(defaultPath + "mytextfile_check.zip") == CRCCheck(defaultPath + "mytextfile2.zip"))
		{
			Debug.Log("samefile!");
		}
		else
		{
			Debug.Log("different file!");
		}
	}

	/// <summary>
	/// Reads the whole file into memory, hashes it with CRC32 and returns the four bytes as
	/// lowercase hex in BitConverter's byte order. On little-endian devices 0x12345678 becomes
	/// 78563412. A missing file throws.
	/// </summary>
	private string CRCCheck(string filePath)
	{
		string text = string.Empty;
		using (FileStream inputStream = File.Open(filePath, FileMode.Open))
		{
			MemoryStream memoryStream = new MemoryStream();
			inputStream.CopyTo(memoryStream);
			crc32.Reset();
			crc32.Update(memoryStream.ToArray());
			byte[] array = BitConverter.GetBytes((uint)crc32.Value);
			foreach (byte b in array)
			{
				text += b.ToString("x2").ToLower();
			}
			return text;
		}
	}

	private IEnumerator ZipUnlock()
	{
		// A value that is not a yield instruction makes Unity wait one frame.
		yield return 5;
		using (Ionic.Zip.ZipFile zf = Ionic.Zip.ZipFile.Read(zipPath))
		{
			foreach (Ionic.Zip.ZipEntry e in zf)
			{
				e.ExtractWithPassword(directoryPath, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently, "<zip-password>");
			}
		}
	}

	private void RequestGameServer()
	{
		if (VersionCheck("server app version"))
		{
			string marketUrl = string.Empty;
			marketUrl = "market://details?id=<app-package-id>";
			MonoSingleton<PopupManager>.Instant.AddMsgBoxOk(delegate
			{
				Application.OpenURL(marketUrl);
			}, "앱 업데이트가 필요합니다", "확인", true, true);
		}
	}

	private void RequestWebServer()
	{
		ServiceStatusWebServerCheck();
	}

	private void PatchDownloaded()
	{
		Localization.Load((TextAsset)ScriptSingleton<AssetFiles>.Instant.LoadAsset("localization file"));
	}

	/// <summary>
	/// Skips leading non-digits, drops everything from the first |, and compares the dotted fields
	/// in order with MajorVersion, BuildVersion and MinorVersion. Only a strictly newer server
	/// returns true: 2.5.1|x against local 2.5.0 gives true, and 2.4.9 gives false. A non-numeric
	/// field throws.
	/// </summary>
	private bool VersionCheck(string wwwText)
	{
		string text = null;
		for (int i = 0; i < wwwText.Length; i++)
		{
			char c = wwwText[i];
			if (char.IsNumber(c))
			{
				char[] array = wwwText.ToCharArray();
				text = new string(array, i, array.Length - i);
				break;
			}
		}
		if (!string.IsNullOrEmpty(text))
		{
			string[] array2 = text.Split(new string[1] { "|" }, StringSplitOptions.None);
			if (array2.Length > 0)
			{
				string[] array3 = array2[0].Split(new string[1] { "." }, StringSplitOptions.None);
				if (array3.Length > 0)
				{
					int num = Convert.ToInt32(array3[0]);
					if (num > ScriptSingleton<PlayerSetting>.Instant.MajorVersion)
					{
						return true;
					}
					if (num == ScriptSingleton<PlayerSetting>.Instant.MajorVersion && array3.Length > 1)
					{
						int num2 = Convert.ToInt32(array3[1]);
						if (num2 > ScriptSingleton<PlayerSetting>.Instant.BuildVersion)
						{
							return true;
						}
						if (num2 == ScriptSingleton<PlayerSetting>.Instant.BuildVersion && array3.Length > 2)
						{
							int num3 = Convert.ToInt32(array3[2]);
							if (num3 > ScriptSingleton<PlayerSetting>.Instant.MinorVersion)
							{
								return true;
							}
						}
					}
				}
			}
		}
		return false;
	}

	private void ServiceStatusWebServerCheck()
	{
	}

	private void PatchRequest()
	{
	}
}
