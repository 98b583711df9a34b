using System;
using UnityEngine;
using LordeTec;

//상점 하나의 저장 단위
public class ShopProductsData
{
  //구매 가능 개수 저장 값
  private int _remainBuyCount;

  /// <summary>
  /// Sale fields start zeroed until a sale list packet fills them.
  /// </summary>
  public ShopProductsData(BS_SHOPTABLE data)
  {
    saleItemSerial = 0;
    remainUpdateTime = new DateTime();
    remainPeriodTime = new DateTime();
    temporaryCueTime = 0;
    remainBuyCount = 0;
    isHot = false;
    this.data = data;
  }

  //판매 시리얼
  public long saleItemSerial;

  //상품 정보
  public BS_SHOPTABLE data { get; private set; }

  //hot 판매 여부
  public bool isHot;

  //갱신 시간
  public DateTime remainUpdateTime;

  //기간 시간
  public DateTime remainPeriodTime;

  //서버에서 받은 남은 기간(초) 원본 값
  public long temporaryCueTime;

  // 구매 가능한 개수
  public int remainBuyCount
  {
    // Negative values are stored as 0. For example, -3 is stored as 0.
    set { _remainBuyCount = value < 0 ? 0 : value; }
    get { return _remainBuyCount; }
  }

  //구매 비용
  public float CurrentSaleCost
  {
    get
    {
      var result = data.shop_PaymentCost;
      // With DailyBuyType 3 the daily cost applies while purchases remain. Once remainBuyCount
      // reaches 0, shop_PaymentCost applies again.
      if (data.DailyBuyType == 3 && remainBuyCount > 0)
      {
        result = data.shop_DailyBuyCost;
      }
      return result;
    }
  }

  // 상품 구매 목록 갱신
  public void SendPurchaseRefreshPacket()
  {
    // No loading screen is shown and nothing is sent while the session is not ready or data is
    // null.
    if (NetworkSession.Verify() && data != null)
    {
      PopupManager.Instant.AddLoadingScreen(true);
      NetworkSession.Instant.On_rq_clear_item_sale_data(saleItemSerial);
    }
  }

  //상품 구매 요청
  public void SendPurchasePacket()
  {
    if (NetworkSession.Verify() && data != null)
    {
      PopupManager.Instant.AddLoadingScreen(true);
      NetworkSession.Instant.On_rq_purchase_item(saleItemSerial, data.index);
    }
  }

  //다중 구매 요청
  public void SendMultiPurchasePacket(int count)
  {
    if (NetworkSession.Verify() && data != null)
    {
      PopupManager.Instant.AddLoadingScreen(true);
      NetworkSession.Instant.On_rq_purchase_item(saleItemSerial, data.index, count);
    }
  }
}
