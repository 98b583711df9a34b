/*
 * Shows a paged starter pack popup when a starter pack list arrives, limited by three PlayerPrefs
 * counters, and lets the player buy the shown pack or step through the pages. Each page's image
 * comes from LoadBackgroundImg. It uses a cached PNG under persistentDataPath when it can, and
 * otherwise downloads and caches the image. pageShopSerial holds the page most recently requested,
 * so a late load for an earlier page does not overwrite a newer one. Closing, Escape and a
 * purchase while showing all advance to the next page, and the popup hides after the last one.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using LordeTec;
using static LordeTec.BS_DATA;

public class ShopEventPopupVP : PopupVP
{
	public UITexture InfoTexture;
	private int MaxPageCount;
	private int NowPageCount;
	private long pageShopSerial;
	private rs_starterpack_list saveProtocol;

	protected override void UnityUpdate()
	{
		base.UnityUpdate();
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			this.OnClick_CloseShopEventPopup();
		}
	}

	public void NET_RS_STARTERPACK_LIST(rs_starterpack_list Protocol)
	{
		// On an error or an empty title list nothing changes, so saveProtocol keeps the previous
		// list.
		if (Protocol.result != 0 || Protocol.titles.Count == 0)
		{
			return;
		}
		if (Protocol.result == 0)
		{
			// ShopEventPopupTerm holds a day number counted from the Unix epoch, and the popup is
			// considered only once today reaches it. On first run it reads 0 and is set to today,
			// but the local value stays 0, so this call still passes.
			int @int = PlayerPrefsX.GetInt("ShopEventPopupTerm");
			if (@int == 0)
			{
				PlayerPrefsX.SetInt("ShopEventPopupTerm", (int)Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays));
			}
			int num = (int)Math.Round((DateTime.Now - new DateTime(1970, 1, 1)).TotalDays);
			if (@int <= num)
			{
				int num2 = PlayerPrefsX.GetInt("ShopEventPopupEnter");
				int[] shopEventPageParam = PAM.Instant.GetShopEventPageParam();
				// With shopEventPageParam[1] = 3 the popup is considered on entries 0, 3, 6 and so
				// on; other entries only increment the counter.
				if (num2 % shopEventPageParam[1] == 0)
				{
					int num3 = PlayerPrefsX.GetInt("ShopEventPopupCount", 0);
					PlayerPrefsX.SetInt("ShopEventPopupEnter", ++num2);
					// shopEventPageParam[2] caps how many times it shows per term. Once that is
					// reached, the next term starts shopEventPageParam[0] days after today and
					// both counters reset. For example, today 20000 with [0] = 7 gives 20007.
					if (num3 < shopEventPageParam[2])
					{
						PlayerPrefsX.SetInt("ShopEventPopupCount", ++num3);
						ReferenceManager.ShowShopEventPopup();
						// saveProtocol must be set before Setting_ShopEventPage, which reads
						// param1, msgs and param2 at the page index.
						saveProtocol = Protocol;
						MaxPageCount = Protocol.titles.Count;
						NowPageCount = 0;
						Setting_ShopEventPage(NowPageCount);
						FlurryEvent.SendFlurryEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Firstbuypopup.ToString(), "Click");
						ScriptSingleton<FirebaseManager>.Instant.Get().SendLogEvent(LOBBY.Shop.EventName, LOBBY.Shop.Name.Firstbuypopup.ToString(), "Click");
					}
					else
					{
						PlayerPrefsX.SetInt("ShopEventPopupTerm", num + shopEventPageParam[0]);
						PlayerPrefsX.SetInt("ShopEventPopupCount", 0);
						PlayerPrefsX.SetInt("ShopEventPopupEnter", 0);
					}
				}
				else
				{
					PlayerPrefsX.SetInt("ShopEventPopupEnter", ++num2);
				}
			}
		}
	}

	public void NET_RS_PURCHASE_ITEM(rs_purchase_item Protocol)
	{
		// Ignored unless the popup is showing, so purchases made elsewhere do not advance pages.
		if (!base.IsActive)
		{
			return;
		}
		this.OnClick_CloseShopEventPopup();
		MonoSingleton<PopupManager>.Instant.AddToastMsg(null, Localization.Get("22000105"));
	}

	private void Setting_ShopEventPage(int count)
	{
		// Set before the coroutine starts, so only the load for the latest page writes
		// InfoTexture.
		this.pageShopSerial = this.saveProtocol.param1[count];
		base.StartCoroutine(this.LoadBackgroundImg(this.saveProtocol.msgs[count], this.saveProtocol.param2[count].ToString(), this.InfoTexture.mainTexture as Texture2D, this.saveProtocol.param1[count]));
	}

	public void OnClick_CloseShopEventPopup()
	{
		// On the last page (index MaxPageCount - 1) the popup hides; otherwise the next page
		// loads. With three titles, pages 0 and 1 advance and page 2 hides.
		if (this.NowPageCount >= this.MaxPageCount - 1)
		{
			UIControllerManager.Instant.ShopEventPopupController.HideView();
			return;
		}
		this.Setting_ShopEventPage(++this.NowPageCount);
	}

	public void OnClick_PurchasePakage()
	{
		MonoSingleton<NetworkSession>.Instant.On_rq_purchase_item(this.saveProtocol.param1[this.NowPageCount], this.saveProtocol.param2[this.NowPageCount]);
	}

	private IEnumerator LoadBackgroundImg(string url, string key, Texture2D backgroundImg, long shopSerial)
	{
		// key is the page's param2 as text. Its PlayerPrefs value is the cached file name, which
		// is the hash of the URL's file name without extension.
		string savedFileName = PlayerPrefsX.GetString(key, string.Empty);
		string newFileName = Path.GetFileNameWithoutExtension(url).GetHashCode().ToString();
		bool isSame = savedFileName.Equals(newFileName);
		if (isSame)
		{
			string savedPath = Application.persistentDataPath + "/" + savedFileName;
			if (File.Exists(savedPath))
			{
				url = "file:///" + savedPath;
			}
			else
			{
				// The record points to a missing file, so it is dropped and the image is
				// downloaded again.
				isSame = false;
				savedFileName = string.Empty;
				PlayerPrefsX.DeleteKey(key);
			}
		}
		// Makes up to 10 attempts 0.5 seconds apart. If every attempt fails, www ends null, which
		// skips the caching below and leaves backgroundImg as the current texture.
		int tryCount = 0;
		WWW www;
		do
		{
			www = new WWW(url);
			yield return www;
			if (string.IsNullOrEmpty(www.error))
			{
				backgroundImg = www.texture;
				break;
			}
			tryCount++;
			www.Dispose();
			www = null;
			yield return new WaitForSeconds(0.5f);
		}
		while (tryCount < 10);
		// Only newly downloaded images are written. The new name is stored first and removed again
		// if the write fails; the old cached file is deleted afterwards.
		if (!isSame && www != null && www.texture != null)
		{
			string newFilePath = Application.persistentDataPath + "/" + newFileName;
			string oldFilePath = Application.persistentDataPath + "/" + savedFileName;
			PlayerPrefsX.SetString(key, newFileName);
			try
			{
				File.WriteAllBytes(newFilePath, www.texture.EncodeToPNG());
			}
			catch (IOException ex)
			{
				PlayerPrefsX.DeleteKey(key);
				Debug.Log(ex.StackTrace);
			}
			try
			{
				if (File.Exists(oldFilePath))
				{
					File.Delete(oldFilePath);
				}
			}
			catch (IOException ex2)
			{
				Debug.Log(ex2.StackTrace);
			}
		}
		// Skipped when the player moved to a page with a different serial while this load ran.
		if (this.pageShopSerial == shopSerial)
		{
			this.InfoTexture.mainTexture = backgroundImg;
			this.InfoTexture.MakePixelPerfect();
		}
		yield break;
	}
}
