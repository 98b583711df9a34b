/*
 * Keeps one in-app receipt in PlayerPrefs until the server confirms it, so a purchase survives the
 * app closing before confirmation. There is a single slot under fixed keys, so a second Save
 * before Confirm overwrites the first receipt.
 */
using UnityEngine;
using LordeTec;

// 서버 확인 전의 결제 영수증을 PlayerPrefs 에 보관한다.
// Save: 서버로 보내기 전에 저장, Confirm: 서버가 처리(rs_confirm_inapp_result 0/1)하면 지운다,
// Process: 남아 있는 영수증을 다시 서버로 보낸다 (rq_confirm_inapp_google).
public class IAPReceiptSafe : ScriptSingleton<IAPReceiptSafe>
{
    const string KeyMarket = "IAPReceipt_market";
    const string KeyTranId = "IAPReceipt_tranid";
    const string KeyMarketPid = "IAPReceipt_marketpid";
    const string KeyReceipt = "IAPReceipt_receipt";
    const string KeySignature = "IAPReceipt_signature";

    public void Save(int market, int tranid, string marketpid, string receipt, string signature)
    {
        PlayerPrefs.SetInt(KeyMarket, market);
        PlayerPrefs.SetInt(KeyTranId, tranid);
        PlayerPrefs.SetString(KeyMarketPid, marketpid);
        PlayerPrefs.SetString(KeyReceipt, receipt);
        PlayerPrefs.SetString(KeySignature, signature);
        // PlayerPrefs.Save writes to disk right away, so the receipt is kept even if the app is
        // killed soon after.
        PlayerPrefs.Save();
    }

    public bool CheckPendingReceipt()
    {
        // Only the transaction id key is checked. Save writes it and Confirm deletes it together
        // with the other keys.
        return PlayerPrefs.HasKey(KeyTranId);
    }

    public void Process()
    {
        if (!CheckPendingReceipt())
            return;

        LogFile.Write("IAPReceiptSafe : resend pending receipt, tranid " + PlayerPrefs.GetInt(KeyTranId));

        // Process does not delete anything. The receipt stays until Confirm, so each Process call
        // resends the same receipt.
        MonoSingleton<NetworkSession>.Instant.On_rq_confirm_inapp(
            PlayerPrefs.GetInt(KeyMarket),
            PlayerPrefs.GetInt(KeyTranId),
            PlayerPrefs.GetString(KeyMarketPid),
            PlayerPrefs.GetString(KeyReceipt),
            PlayerPrefs.GetString(KeySignature));
    }

    public void Confirm()
    {
        PlayerPrefs.DeleteKey(KeyMarket);
        PlayerPrefs.DeleteKey(KeyTranId);
        PlayerPrefs.DeleteKey(KeyMarketPid);
        PlayerPrefs.DeleteKey(KeyReceipt);
        PlayerPrefs.DeleteKey(KeySignature);
        PlayerPrefs.Save();
    }
}
