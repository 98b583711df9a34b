/*
 * Builds and keeps this client's shop catalog: Initialize groups shop-table rows by shop_Group,
 * then server sale packets write each product's serial, remaining buys, timers and hot flag into
 * those shared ShopProductsData objects. Packets arrive in pages, where the first page (pageIndex
 * 0 or less) wipes the previous sale state, and SetItemSaleDataEnd must follow the last page to
 * rebuild the cached gacha lists and fire the club alarm and completion callbacks. The three gacha
 * lists are lazily built from the dictionary and sorted by shop_TabOrder, and the count and timer
 * helpers read fixed positions in them. Background textures for gacha cards are downloaded by
 * coroutines and cached on disk, with the cached file name kept in PlayerPrefsX.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LordeTec;

//상점정보 초기화
public class ShopProducts : ScriptSingleton<ShopProducts>
{
    //상점 정보 갱신 완료 콜백
    public EventDelegate.Callback InsertCompleteData;

    /// <summary>
    /// Products keyed by (int)shop_Group; every list and lookup below reads these same objects, so
    /// sale data written through one path is seen by all the others.
    /// </summary>
    private Dictionary<int, List<ShopProductsData>> shopItemDict = new Dictionary<int, List<ShopProductsData>>();

    //[뽑기] 리스트 데이터
    private List<ShopProductsData> _displayProductsList;
    //배경 이미지 텍스처
    Texture2D[] charGachaBG = new Texture2D[2];
    /// <summary>
    /// Array lengths cap how many URLs each loader can handle, since LoadBackgroundImg indexes
    /// these arrays by URL position.
    /// </summary>
    Texture2D[] clubGachaBG = new Texture2D[2];
    Texture2D[] clubBuffBG = new Texture2D[1];
    Texture2D[] gachaBG = new Texture2D[2];

    //[길드 뽑기] 리스트 데이터
    private List<ShopProductsData> _clubDisplayProductsList;

    //[캐릭터 뽑기] 리스트 데이터
    private List<ShopProductsData> _charDisplayProductsList;

    //콜백
    EventDelegate.Callback[] ShopAlarmCallback = new EventDelegate.Callback[2];
    /// <summary>
    /// Holds one callback only; each registration replaces the one before.
    /// </summary>
    EventDelegate.Callback ClubShopAlarmCallback;

    //포인트 상자 인덱스: 알림 계산에 제외될 것임
    public readonly int PointBuffIndex = 110006;

    /// <summary>
    /// Must run before any sale packet is applied, because SetItemSaleData can only fill products
    /// that exist in the dictionary.
    /// </summary>
    public void Initialize()
    {
        // When Document is not ready the method returns without clearing, so any earlier catalog
        // stays in place.
        if (!Document.Verify())
        {
            return;
        }

        //테이블 데이터로 목록 구성
        shopItemDict.Clear();
        // Rows are read by position 0..count-1, and the dictionary keeps them in table order
        // within each group.
        var count = Document.Instant.Table.GetDataCount<BS_SHOPTABLE>();
        for (int i = 0; i < count; ++i)
        {
            var value = Document.Instant.Table.GetData<BS_SHOPTABLE>(i);
            //결제 상품은 OS타입에 따른 가격표를 분리시켜야함
            if (Application.platform == RuntimePlatform.IPhonePlayer && value.shop_PaymentType == BS_DATA.ESHOP_PAYMENT_TYPE.REALMONEY && value.shop_OSType != 1) continue;
            if (Application.platform == RuntimePlatform.Android && value.shop_PaymentType == BS_DATA.ESHOP_PAYMENT_TYPE.REALMONEY && value.shop_OSType != 0) continue;
            // On any platform a real-money row is also skipped unless its shop_OSType is 0; rows
            // paid by other means pass regardless of shop_OSType.
            if (value.shop_PaymentType == BS_DATA.ESHOP_PAYMENT_TYPE.REALMONEY && value.shop_OSType != 0) continue;

            // Creates a group's list on first use, so only groups that have at least one kept row
            // get a key.
            if (!shopItemDict.ContainsKey((int)value.shop_Group))
            {
                shopItemDict.Add((int)value.shop_Group, new List<ShopProductsData>());
            }
            shopItemDict[(int)value.shop_Group].Add(new ShopProductsData(value));
        }

    }

    //상점 정보 패킷 파싱
    public void SetItemSaleData(rs_item_sale_data_list Protocol)
    {
        // Only the first page resets sale state; later pages add to it, so pages must arrive
        // starting with index 0.
        if (Protocol.pageIndex <= 0) //패킷의 첫 번째는 초기화 값이 존재합니다.
        {
            ClearSaleData();
        }

        // The loop runs to shopGroupType.Count and reads the other protocol lists at the same
        // position, so every one of them must be at least that long.
        for (int i = 0; i < Protocol.shopGroupType.Count; ++i)
        {
            // Searches every group by table index; a server index with no matching row is ignored.
            var data = GetData(Protocol.shopIndex[i]);
            if (data != null)
            {
                data.saleItemSerial = Protocol.shopSerial[i];

                data.remainBuyCount = Protocol.remainBuyCount[i];
                // The server sends remaining seconds, turned here into absolute local times; for
                // example 3600 sent now becomes a time one hour from now.
                data.remainUpdateTime = DateTime.Now.AddSeconds(Protocol.remainUpdateTime[i]);
                data.remainPeriodTime = DateTime.Now.AddSeconds(Protocol.remainPeriodTime[i]);
                // Keeps the raw seconds, which IsExperienceCueAvailable reads as a positive-or-not
                // flag.
                data.temporaryCueTime = Protocol.remainPeriodTime[i];
                data.isHot = (Protocol.hotSale[i] == 0) ? false : true;
            }
        }
    }

    /// <summary>
    /// Call after the last page so the cached lists are rebuilt from the updated products before
    /// listeners are told.
    /// </summary>
    public void SetItemSaleDataEnd()
    {
        RefreshGachaList();

        CallShopClubAlarmCallback();

        if (InsertCompleteData != null) InsertCompleteData();
    }

    /// <summary>
    /// Setting each cache to null and then reading its property forces a rebuild and re-sort from
    /// the dictionary; the reads also log one remaining-buy count per list.
    /// </summary>
    public void RefreshGachaList()
    {
        _displayProductsList = null;
        var normalList = DisplayGachaList;
        if (DisplayGachaList != null && DisplayGachaList.Count > 1)
            LogFile.Write("[Normal Gacha Refresh] 1:" + DisplayGachaList[1].remainBuyCount);
        _clubDisplayProductsList = null;
        var clubList = ClubDisplayGachaList;
        if (ClubDisplayGachaList != null && ClubDisplayGachaList.Count > 0)
            LogFile.Write("[Guild Gacha Refresh] 0:" + ClubDisplayGachaList[0].remainBuyCount);
        _charDisplayProductsList = null;
        var charList = CharDisplayGachaList;
        if (CharDisplayGachaList != null && CharDisplayGachaList.Count > 0)
            LogFile.Write("[Character Gacha Refresh] 0:" + CharDisplayGachaList[0].remainBuyCount);
    }

    //상점 정보 날리기
    public void ClearSaleData()
    {
        // Drops cached lists so the next read rebuilds them.
        _displayProductsList = null;
        _clubDisplayProductsList = null;
        _charDisplayProductsList = null;

        var enumerator = Enum.GetValues(typeof(BS_DATA.ESHOP_SHOP_GROUP)).GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (shopItemDict.ContainsKey((int)enumerator.Current))
            {
                List<ShopProductsData> productsList = shopItemDict[(int)enumerator.Current];
                for (int i = 0; i < productsList.Count; ++i)
                {
                    // The point box entry keeps its values here; its remainUpdateTime is driven by
                    // SetClubBuffSaleData, not by sale pages.
                    if (productsList[i].data.index == PointBuffIndex) continue;

                    productsList[i].isHot = false;
                    productsList[i].saleItemSerial = 0;
                    productsList[i].remainBuyCount = 0;
                    productsList[i].remainUpdateTime = new DateTime();
                    productsList[i].remainPeriodTime = new DateTime();
                    productsList[i].temporaryCueTime = 0;
                }
            }
        }
    }

    //기본 인덱스 지정
    public ShopProductsData GetData(int tableIndex)
    {
        ShopProductsData result = null;

        // Groups are checked in enum order and the first match wins, so a table index present in
        // two groups resolves to the earlier group; returns null if no group has it.
        var enumerator = Enum.GetValues(typeof(BS_DATA.ESHOP_SHOP_GROUP)).GetEnumerator();
        while (enumerator.MoveNext())
        {
            result = GetData((int)enumerator.Current, tableIndex);
            if (result != null)
            {
                break;
            }
        }

        return result;
    }

    //인덱스 하나 지정
    public ShopProductsData GetData(int shop_Group, int tableIndex)
    {
        ShopProductsData result = null;

        if (shopItemDict.ContainsKey(shop_Group))
        {
            // List.Find returns the first product with this table index, or null when there is
            // none.
            result = shopItemDict[shop_Group].Find(f => f.data.index == tableIndex);
        }

        return result;
    }

    public List<ShopProductsData> GetDataList(BS_DATA.ESHOP_SHOP_TYPE shop_Type)
    {
        var result = new List<ShopProductsData>();

        // Collects matching products across all groups in enum order; result is a new list, but
        // the product objects are the stored ones.
        var enumerator = Enum.GetValues(typeof(BS_DATA.ESHOP_SHOP_GROUP)).GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (shopItemDict.ContainsKey((int)enumerator.Current))
            {
                List<ShopProductsData> productsList = shopItemDict[(int)enumerator.Current];
                for (int i = 0; i < productsList.Count; ++i)
                {
                    if (productsList[i].data.shop_Type == shop_Type)
                    {
                        result.Add(productsList[i]);
                    }
                }
            }
        }

        return result;
    }

    public List<ShopProductsData> GetDataList(BS_DATA.ESHOP_SHOP_GROUP shop_Group)
    {
        return GetDataList((int)shop_Group);
    }

    public List<ShopProductsData> GetDataList(int shop_Group)
    {
        var result = new List<ShopProductsData>();

        if (shopItemDict.ContainsKey(shop_Group))
        {
            // Copies the list so callers can add, remove or sort without changing the dictionary,
            // while edits to the products themselves still reach the stored entries.
            result = new List<ShopProductsData>(shopItemDict[shop_Group]);
        }

        return result;

    }

    public List<ShopProductsData> GetDataList(BS_DATA.ESHOP_SHOP_GROUP shop_Group, BS_DATA.ESHOP_SHOP_TYPE shop_Type)
    {
        return GetDataList((int)shop_Group, (int)shop_Type);
    }

    public List<ShopProductsData> GetDataList(int shop_Group, int shop_Type)
    {
        var result = new List<ShopProductsData>();

        if (shopItemDict.ContainsKey(shop_Group))
        {
            for (int i = 0; i < shopItemDict[shop_Group].Count; ++i)
            {
                var item = shopItemDict[shop_Group][i];
                // Compares by cast int, so shop_Type must use the same numbering as
                // ESHOP_SHOP_TYPE.
                if ((int)item.data.shop_Type == shop_Type)
                {
                    result.Add(item);
                }
            }
        }

        return result;
    }

    //체험 큐 구매 가능 여부
    public bool IsExperienceCueAvailable()
    {
        var result = false;

        var list = GetDataList(BS_DATA.ESHOP_SHOP_GROUP.NORMAL, BS_DATA.ESHOP_SHOP_TYPE.CUE);
        // A serial above zero marks a product that a sale packet filled since the last clear.
        list = list.FindAll((ShopProductsData p) => { return p.saleItemSerial > 0; });

        for (int i = 0; i < list.Count; ++i)
        {
            // True if any remaining cue product has buys left and a positive raw period.
            if (list[i].remainBuyCount > 0 && list[i].temporaryCueTime > 0)
            {
                result = true;
            }
        }
        return result;
    }

    //캐릭터 뽑기 배경 이미지 로드
    public void LoadCharGachaBackgroundImg(string[] url, UpgradeCardVP[] cardsVP)
    {
        // Each loader runs the shared coroutine on NetData's MonoBehaviour and does nothing if
        // NetData is not ready.
        if (NetData.Verify())
        {
            NetData.Instant.StartCoroutine(LoadBackgroundImg(url, "ShopCharGachaBG_URL", charGachaBG, cardsVP));
        }
    }
    //길드 뽑기 배경 이미지 로드
    public void LoadClubGachaBackgroundImg(string[] url, UpgradeCardVP[] cardsVP)
    {
        if (NetData.Verify())
        {
            NetData.Instant.StartCoroutine(LoadBackgroundImg(url, "ShopClubGachaBG_URL", clubGachaBG, cardsVP));
        }
    }
    //길드버프 배경 이미지 로드
    public void LoadClubBuffBackgroundImg(string[] url, UpgradeCardVP[] cardsVP)
    {
        if (NetData.Verify())
        {
            NetData.Instant.StartCoroutine(LoadBackgroundImg(url, "ShopClubBuffBG_URL", clubBuffBG, cardsVP));
        }
    }
    //모험가 뽑기 배경 이미지 로드
    public void LoadGachaBackgroundImg(string[] url, UpgradeCardVP[] cardsVP)
    {
        if (NetData.Verify())
        {
            NetData.Instant.StartCoroutine(LoadBackgroundImg(url, "ShopGachaBG_URL", gachaBG, cardsVP));
        }
    }
    /// <summary>
    /// Precondition: backgroundImg and cardsVP must have at least url.Length entries; textures
    /// already loaded are reused and only applied to the cards again.
    /// </summary>
    private IEnumerator LoadBackgroundImg(string[] url, string key, Texture2D[] backgroundImg, UpgradeCardVP[] cardsVP)
    {
        for (var i = 0; i < url.Length; ++i)
        {
            if (backgroundImg[i] == null)
            {
                // The cache file name for slot i is kept under key plus the slot number, e.g.
                // "ShopGachaBG_URL0".
                string saveFileName = PlayerPrefsX.GetString(key + i, string.Empty);
                // The cache name is the hash code of the URL's file name without extension,
                // written as a decimal string.
                string fileName = Path.GetFileNameWithoutExtension(url[i]).GetHashCode().ToString();

                var same = saveFileName.Equals(fileName);
                if (same)
                {
                    string path = Application.persistentDataPath + "/" + saveFileName;

                    if (File.Exists(path))
                    {
                        // Rewrites the caller's url entry so the download below reads the local
                        // file instead of the network.
                        url[i] = "file:///" + path;
                    }
                    else
                    {
                        // A recorded name whose file is gone is forgotten, so the download result
                        // is saved again below.
                        same = false;
                        saveFileName = string.Empty;
                        PlayerPrefsX.DeleteKey(key + i);
                    }
                }

                // Up to 10 attempts with a 0.5 second wait after each failure; on success www is
                // kept for saving below.
                int tryCount = 0;
                WWW www = null;
                do
                {
                    www = new WWW(url[i]);
                    yield return www;

                    if (string.IsNullOrEmpty(www.error))
                    {
                        // The first error-free response becomes the slot's texture and ends the
                        // retry loop.
                        backgroundImg[i] = www.texture;
                        break;
                    }

                    ++tryCount;
                    // Failed requests are disposed and www set to null, so after 10 failures
                    // nothing is saved below.
                    www.Dispose();
                    www = null;

                    yield return new WaitForSeconds(0.5f);
                } while (tryCount < 10);


                // Only network downloads are written to disk; a slot loaded from its cache file is
                // not rewritten.
                if (!same)
                {
                    if (www != null)
                    {
                        if (www.texture != null)
                        {
                            string fullPath = Application.persistentDataPath + "/" + fileName;

                            string oldPath = Application.persistentDataPath + "/" + saveFileName;

                            // The name is recorded before writing and removed again if the write
                            // throws an IOException, so PlayerPrefsX does not point at a file that
                            // failed to write.
                            PlayerPrefsX.SetString(key + i, fileName);
                            try
                            {
                                File.WriteAllBytes(fullPath, www.texture.EncodeToPNG());
                            }
                            catch (IOException e)
                            {
                                PlayerPrefsX.DeleteKey(key + i);
                                Debug.Log(e.StackTrace);
                            }

                            try
                            {
                                // Removes the previous cache file for this slot once the new one
                                // is stored.
                                if (File.Exists(oldPath))
                                {
                                    File.Delete(oldPath);
                                }
                            }
                            catch (IOException e)
                            {
                                Debug.Log(e.StackTrace);
                            }
                        }
                    }
                }
            }
            // Applied for every slot, including one still null after all attempts failed.
            cardsVP[i].SetCardImageTexture(backgroundImg[i]);
        }
    }

    #region[뽑기]
    //[뽑기] 목록
    public List<ShopProductsData> DisplayGachaList
    {
        get
        {
            // An empty list is treated like a missing one, so a group with no gacha rows is
            // queried again on every read.
            if (_displayProductsList == null || _displayProductsList.Count == 0)
            {
                _displayProductsList = GetDataList(BS_DATA.ESHOP_SHOP_GROUP.NORMAL, BS_DATA.ESHOP_SHOP_TYPE.GACHA);
                // Sorts by shop_TabOrder ascending; the comparer never returns 0, so entries with
                // equal tab order have no fixed relative order.
                _displayProductsList.Sort((ShopProductsData p1, ShopProductsData p2) =>
                        { return p1.data.shop_TabOrder < p2.data.shop_TabOrder ? -1 : 1; });
                return _displayProductsList;
            }
            else
            {
                return _displayProductsList;
            }
        }
    }

    //[뽑기] 무료 뽑기
    public int FreeGachaCount
    {
        get
        {
            int count = 0;
            // Needs at least three entries, then reads position 0 after sorting; fewer entries
            // give 0.
            if (DisplayGachaList != null && DisplayGachaList.Count >= 3)
            {
                count = DisplayGachaList[0].remainBuyCount;
            }
            return count;
        }
    }

    //[뽑기] 유료 뽑기
    public int NonFreeGachaCount
    {
        get
        {
            int count = 0;
            if (DisplayGachaList != null && DisplayGachaList.Count >= 3)
            {
                // Reads position 1 under the same three-entry condition.
                count = DisplayGachaList[1].remainBuyCount;
            }
            return count;
        }
    }

    //[뽑기] 무료 뽑기가 남아있는지 체크
    public bool VerifyFreeGachaTimer
    {
        get
        {
            bool isValid = false;
            if (DisplayGachaList != null && DisplayGachaList.Count >= 3)
            {
                // True when Parse2TimeSpan of entry 0's remainPeriodTime yields more than zero
                // seconds; fewer than three entries give false.
                isValid = GeneralUtils.Parse2TimeSpan(DisplayGachaList[0].remainPeriodTime).TotalSeconds > 0;
            }
            return isValid;
        }
    }

    //[뽑기] 유료 뽑기가 남아있는지 체크
    public bool VerifyNonFreeGachaTimer
    {
        get
        {
            bool isValid = false;
            if (DisplayGachaList != null && DisplayGachaList.Count >= 3)
            {
                isValid = GeneralUtils.Parse2TimeSpan(DisplayGachaList[1].remainPeriodTime).TotalSeconds > 0;
            }
            return isValid;
        }
    }

    //[뽑기] 패킷을 보내면 이것을 실행시킵니다.
    public void RegisterAlarmEnterShop(EventDelegate.Callback callback)
    {
        // Slot 0 of the shared array; a later call replaces the previous callback.
        ShopAlarmCallback[0] = callback;
    }

    //[뽑기] 상점 탭버튼을 이 콜백을 실행시킵니다.
    public void RegisterAlarmShopButton(EventDelegate.Callback callback)
    {
        ShopAlarmCallback[1] = callback;
    }

    //[뽑기] 알림 호출
    public void CallShopAlarmCallback()
    {
        // Calls slot 0 then slot 1, skipping empty slots.
        for (int i = 0; i < ShopAlarmCallback.Length; ++i)
        {
            if (ShopAlarmCallback[i] != null)
                ShopAlarmCallback[i]();
        }
    }
    #endregion

    #region[길드 뽑기]
    //[길드 뽑기] 길드 뽑기 리스트
    public List<ShopProductsData> ClubDisplayGachaList
    {
        get
        {
            // Same lazy rebuild and tab-order sort as DisplayGachaList, for the club group.
            if (_clubDisplayProductsList == null || _clubDisplayProductsList.Count == 0)
            {
                _clubDisplayProductsList = GetDataList(BS_DATA.ESHOP_SHOP_GROUP.CLUB, BS_DATA.ESHOP_SHOP_TYPE.GACHA);
                _clubDisplayProductsList.Sort((ShopProductsData p1, ShopProductsData p2) =>
                        { return p1.data.shop_TabOrder < p2.data.shop_TabOrder ? -1 : 1; });
                return _clubDisplayProductsList;
            }
            else
            {
                return _clubDisplayProductsList;
            }
        }

    }

    //[길드 뽑기] 남은 뽑기 수
    public int ClubGachaCount(int index)
    {
        int count = 0;
        // Needs at least two entries; index must still be below Count or the list indexer throws.
        if (ClubDisplayGachaList != null && ClubDisplayGachaList.Count >= 2)
        {
            count = ClubDisplayGachaList[index].remainBuyCount;
        }
        return count;
    }

    //[길드 뽑기] 남은 뽑기가 있는지 체크
    public bool VerifyClubGachaTimer(int index)
    {
        bool isValid = false;
        if (ClubDisplayGachaList != null && ClubDisplayGachaList.Count >= 2)
        {
            // Same timer check as the normal gacha, for the entry at index under the same
            // two-entry condition.
            isValid = GeneralUtils.Parse2TimeSpan(ClubDisplayGachaList[index].remainPeriodTime).TotalSeconds > 0;
        }
        return isValid;
    }

    //[길드 뽑기] 상점 탭버튼을 이 콜백을 실행시킵니다.
    public void RegisterAlarmClubShopButton(EventDelegate.Callback callback)
    {
        ClubShopAlarmCallback = callback;
    }

    ///[길드 뽑기] 알림 호출
    public void CallShopClubAlarmCallback()
    {
        if (ClubShopAlarmCallback != null)
        {
            ClubShopAlarmCallback();
        }
    }
    #endregion

    #region [SetClubPointBuffSaleData]
    public void SetClubBuffSaleData(rs_guild_status Protocol)
    {
        // Looks up the point box in every group; if it is absent only the completion callback
        // runs.
        var data = GetData(PointBuffIndex);
        if (data != null)
        {
            // Reset first so the timer reads as empty when no status entry equals 1.
            data.remainUpdateTime = new DateTime();
            for (int i = 0; i < Protocol.statusIndex.Count; ++i)
            {
                if (Protocol.statusIndex[i] == 1)
                {
                    // The first status entry equal to 1 sets the time; for example remainDate 600
                    // gives now plus ten minutes.
                    data.remainUpdateTime = DateTime.Now.AddSeconds(Protocol.remainDate[i]);
                    break;
                }
            }
        }
        // Fires the same completion callback used after sale pages.
        if (InsertCompleteData != null) InsertCompleteData();
    }
    #endregion

    #region[캐릭터 뽑기]
    //[캐릭터 뽑기] 시즌 뽑기 리스트
    public List<ShopProductsData> CharDisplayGachaList
    {
        get
        {
            // Same lazy rebuild and tab-order sort, for the character group.
            if (_charDisplayProductsList == null || _charDisplayProductsList.Count == 0)
            {
                _charDisplayProductsList = GetDataList(BS_DATA.ESHOP_SHOP_GROUP.CHARACTER, BS_DATA.ESHOP_SHOP_TYPE.GACHA);
                _charDisplayProductsList.Sort((ShopProductsData p1, ShopProductsData p2) =>
                        { return p1.data.shop_TabOrder < p2.data.shop_TabOrder ? -1 : 1; });
                return _charDisplayProductsList;
            }
            else
            {
                return _charDisplayProductsList;
            }
        }
    }
    //[캐릭터 뽑기] 무료 골드 뽑기 가능 여부
    public bool IsCharFreeGoldGacha()
    {
        int count = CharGachaCount(0);
        bool isValid = VerifyCharGachaTimer(0);
        // True when entry 0 has buys left and its timer is not running; for example count 1 with a
        // past remainPeriodTime gives true.
        return count > 0 && !isValid;
    }
    //[캐릭터 뽑기] 남은 시즌 뽑기 수
    public int CharGachaCount(int order)
    {
        int count = 0;
        // Needs at least five entries; order must still be below Count or the indexer throws.
        if (CharDisplayGachaList != null && CharDisplayGachaList.Count >= 5)
        {
            count = CharDisplayGachaList[order].remainBuyCount;
        }
        return count;
    }
    //[캐릭터 뽑기] 시즌 뽑기 최대 수.
    public int CharGachaMaxCount(int order)
    {
        int count = 0;
        if (CharDisplayGachaList != null && CharDisplayGachaList.Count >= 5)
        {
            // Returns the table's shop_DailyBuy for that entry, not a server value.
            count = CharDisplayGachaList[order].data.shop_DailyBuy;
        }
        return count;
    }
    //[캐릭터 뽑기] 남은 시즌 뽑기가 있는지 체크
    public bool VerifyCharGachaTimer(int order)
    {
        bool isValid = false;
        if (CharDisplayGachaList != null && CharDisplayGachaList.Count >= 5)
        {
            // Same timer check for the character entry at order, under the five-entry condition.
            isValid = GeneralUtils.Parse2TimeSpan(CharDisplayGachaList[order].remainPeriodTime).TotalSeconds > 0;
        }
        return isValid;
    }
    #endregion
}
