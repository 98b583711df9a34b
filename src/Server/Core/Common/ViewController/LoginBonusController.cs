/*
 * Drives the login attendance menu view. On show it picks the current bonus entry from the network
 * data, builds a LoginDataModel for it, and fills either the seven-slot event layout or the
 * monthly grid with accumulated-reward buttons. UI objects are made by cloning template children
 * and are cached in four lists. The month and button clones are destroyed on every show. Server
 * replies for checking and registering attendance arrive through session events: a successful
 * registration stamps the claimed slot with a tween and an effect, while a failure shows a toast
 * and requests a new check. Unsubscribe nulls the lists, so it must be the last call on an
 * instance.
 */
using System;
using LordeTec;

public class LoginBonusController : Controller {
  
  LoginBonusMenuVP VP;
  LoginBonusDetailVP detailVP;

  /// <summary>
  /// The seven event day slots: the scene's Day1Item, five clones, then Day7Item. They are built on
  /// the first event show and reused after that.
  /// </summary>
  BetterList<UnityEngine.GameObject> eventItem = new BetterList<UnityEngine.GameObject>();
  /// <summary>
  /// Monthly grid clones, one per MonthItemList row.
  /// </summary>
  BetterList<UnityEngine.GameObject> monthItem = new BetterList<UnityEngine.GameObject>();
  /// <summary>
  /// Accumulated-reward buttons, one per day key in AccRewardItemDict.
  /// </summary>
  BetterList<UnityEngine.GameObject> detailButtonItem = new BetterList<UnityEngine.GameObject>();
  /// <summary>
  /// Reward clones inside the detail popup; they are destroyed each time a detail button is
  /// clicked.
  /// </summary>
  BetterList<UnityEngine.GameObject> detailRewardItem = new BetterList<UnityEngine.GameObject>();

  /// <summary>
  /// Replaced as a whole on show, on hide and after a successful monthly registration. Because it
  /// is a struct, every read returns a copy.
  /// </summary>
  public LoginDataModel loginDataModel { get; private set; }

  public LoginBonusController( LoginBonusMenuVP loginBonusMenuVP, LoginBonusDetailVP loginBonusDetailVP ) {
    VP = loginBonusMenuVP;
    VP.bottomButton.Clicked += OnClickBottomButton;

    detailVP = loginBonusDetailVP;
    detailVP.detailPopupExitButton.Clicked += OnClickDetailExitButton;

    if (VP != null) {
      // The additional-attendance button is found by its child name under the normal layout.
      VP.normalType.transform.Find("AdditionalBottomButton").GetComponent<UIButtonX>().Clicked += OnClickAdditionalButton;
    }

    // Handlers are attached only when the session singleton exists; Unsubscribe detaches them
    // under the same check.
    if ( MonoSingleton<NetworkSession>.Verify() ) {
      MonoSingleton<NetworkSession>.Instant.Event.rs_check_attendance_event += On_rs_check_attendance;
      MonoSingleton<NetworkSession>.Instant.Event.rs_register_attendance_event += On_rs_register_attendance;
    }
  }

  /// <summary>
  /// Clears and nulls the four lists without destroying the objects they hold.
  /// </summary>
  public override void Unsubscribe() {
    if ( MonoSingleton<NetworkSession>.Verify() ) {
      MonoSingleton<NetworkSession>.Instant.Event.rs_check_attendance_event -= On_rs_check_attendance;
      MonoSingleton<NetworkSession>.Instant.Event.rs_register_attendance_event -= On_rs_register_attendance;
    }
    eventItem.Clear();
    eventItem = null;
    monthItem.Clear();
    monthItem = null;
    detailButtonItem.Clear();
    detailButtonItem = null;
    detailRewardItem.Clear();
    detailRewardItem = null;
  }

  /// <summary>
  /// Works like ShowView but picks the entry through IndexOfTypeForceMonth. When no valid entry is
  /// found it does nothing and writes no log.
  /// </summary>
  public void ShowViewForced() {
    ClearMonthItems();
    var index = MonoSingleton<NetData>.Instant.LoginBonusData.IndexOfTypeForceMonth();
    var type = MonoSingleton<NetData>.Instant.LoginBonusData.GetType( index );
    if ( index >= 0 && type != LoginBonusCheckData.LoginBonusType.NONE ) {
      loginDataModel = new LoginDataModel( type, index, MonoSingleton<NetData>.Instant.LoginBonusData.GetReceivedCount( index ) );
      base.ShowView();
      VP.Show();
    } 
  }

  /// <summary>
  /// A negative index or a NONE type leaves the view hidden and only writes a log line.
  /// </summary>
  public override void ShowView() {
    ClearMonthItems();
    var index = MonoSingleton<NetData>.Instant.LoginBonusData.IndexOfType();
    var type = MonoSingleton<NetData>.Instant.LoginBonusData.GetType( index );
    if ( index >= 0 && type != LoginBonusCheckData.LoginBonusType.NONE ) {
      loginDataModel = new LoginDataModel( type, index, MonoSingleton<NetData>.Instant.LoginBonusData.GetReceivedCount( index ) );
      base.ShowView();
      VP.Show();
    } else {
      LogFile.Write("무슨 일을 할까?");
    }
  }

  /// <summary>
  /// Resets the model to its default value, whose collections are null, before hiding.
  /// </summary>
  public override void HideView() {
    loginDataModel = new LoginDataModel();
    base.HideView();
    VP.Hide();
  }

  /// <summary>
  /// Resets the bottom button to its unclaimed sprite and label; On_rs_register_attendance switches
  /// them after a successful claim. Then it fills the event layout for event types and the monthly
  /// layout for all others.
  /// </summary>
  protected override void InitData() {
    VP.bottomButton.normalSprite = "btn_common_orange";
    VP.bottomButton.GetComponentInChildren<UILabel>().text = Localization.Get( "12300000" );
    if ( LoginBonusCheckData.IsEvent( loginDataModel.CurrentType ) ) {
      SetDataEvent();
    } else if ( !LoginBonusCheckData.IsEvent( loginDataModel.CurrentType ) ) {
      SetDataMonth();
    }
  }

  /// <summary>
  /// Empties the lists so that CreateObjectAccReward and CreateObjectMonthReward build new clones,
  /// since each builds only when its list is empty. Event slots and detail rewards are left in
  /// place.
  /// </summary>
  void ClearMonthItems() {
    for ( var i = 0; i < monthItem.size; i++ ) {
      UnityEngine.GameObject.DestroyImmediate( monthItem[i] );
    }
    for ( var i = 0; i < detailButtonItem.size; i++ ) {
      UnityEngine.GameObject.DestroyImmediate( detailButtonItem[i] );
    }
    monthItem.Clear();
    detailButtonItem.Clear();
  }

  /// <summary>
  /// Goes through the popup controller's HideView, which decides between registering, reshowing or
  /// closing.
  /// </summary>
  void OnClickBottomButton() {
    UIControllerManager.Instant.LoginAniController.HideView();
  }

  /// <summary>
  /// Button names have the form position_day, as set in CreateObjectAccReward. For example, '1_14'
  /// gives listIndex 1 and day key 14, and only the day key selects the rewards. Old detail clones
  /// are destroyed first so that CreateObjectDetailReward rebuilds them.
  /// </summary>
  void OnClickDetailButton() {
    for ( var i = 0; i < detailRewardItem.size; i++ ) {
      UnityEngine.Object.Destroy( detailRewardItem[i] );
    }
    detailRewardItem.Clear();
    var split = UIButton.current.name.Split( '_' );
    var listIndex = int.Parse( split[0] );
    var listKey = int.Parse( split[1] );
    SetDetailReward( listIndex, listKey );
  }

  void OnClickDetailExitButton() {
    if ( detailVP != null ) {
      detailVP.Hide();
    }
  }

  void OnClickAdditionalButton() {
    // While LoginBonusData.Verify is true, only a toast is shown.
    if ( MonoSingleton<NetData>.Instant.LoginBonusData.Verify ) {
      MonoSingleton<PopupManager>.Instant.AddToastMsg( null, "출석을 받고 눌러 주세요." );
      return;
    }
    var cash = ScriptSingleton<ShopProducts>.Instant.GetData( 110001 );
    // Missed days are the day of the month minus the days already claimed. For example, on the
    // 10th with 7 claimed, this gives 3. A result of -1 is kept, anything below -1 becomes 0, and
    // only a positive count leads on to the purchase confirmation; otherwise a toast appears.
    var day = DateTime.Now.Day - loginDataModel.ReceivedCount;
    day = day < -1 ? 0 : day;
    if ( day > 0 ) {
      // Returns without showing a confirmation when the cost of product 110001 can't be paid.
      if ( GeneralUtils.IsNotEnoughMoney( cash.data ) ) {
        return;
      }
      // The additional-attendance request is sent only from the confirmation callback.
      PopupMenu.Instant.OpenPurchaseConfirmPopup( string.Format( Localization.Get( "22000359" ), cash.data.shop_PaymentCost ), Localization.Get( "22000208" ), false, () => {
        MonoSingleton<NetworkSession>.Instant.On_rq_additional_attendance();
      } );
    } else {
      MonoSingleton<PopupManager>.Instant.AddToastMsg( null, Localization.Get( "22000360" ) );
    }
  }

  protected override void ResetData() {
  }

  void SetDataEvent() {
    if ( loginDataModel.CurrentType == LoginBonusCheckData.LoginBonusType.EVENT_NEW ) {
      VP.eventMainLabel.text = Localization.Get( "12300001" );
    } else if ( loginDataModel.CurrentType == LoginBonusCheckData.LoginBonusType.EVENT_RETURN ) {
      VP.eventMainLabel.text = Localization.Get( "12300002" );
    }
    VP.eventType.SetActive( true );
    VP.normalType.SetActive( false );
    var beginDate = MonoSingleton<NetData>.Instant.LoginBonusData.GetBeginDate( loginDataModel.Index );
    var endDate = MonoSingleton<NetData>.Instant.LoginBonusData.GetEndDate( loginDataModel.Index );
    VP.eventType.transform.Find( "EventMainLabel" ).GetComponent<UILabel>().text = Localization.Get( "12300003" );
    VP.eventType.transform.Find( "EventBottomLabel" ).GetComponent<UILabel>().text = string.Format( Localization.Get( "12300004" ), beginDate.ToString("MM.dd"), endDate.ToString("MM.dd") );
    // Slots are built only once: Day1Item, clones for days 2 to 6 placed at x -308 through 310,
    // then Day7Item, giving seven in total.
    if ( eventItem.size == 0 ) {
      eventItem.Add( VP.eventType.transform.Find( "Day1Item" ).gameObject );
      for ( var i = 1; i < 6; i++ ) {
        var temp = UnityEngine.Object.Instantiate( eventItem[0] );
        temp.transform.parent = eventItem[0].transform.parent;
        // 7일짜리로 넓어진만큼 중앙에서 벌어지게 보정
        temp.transform.localPosition = new UnityEngine.Vector3( -514 + ( i * 206 ), 110 );
        // 7일짜리 이벤트에 맞춰서 축소
        temp.transform.localScale = new UnityEngine.Vector3( 0.72f, 0.7f, 1f );
        temp.name = "Day" + ( i + 1 ).ToString() + "Item";
        eventItem.Add( temp );
      }
      eventItem.Add( VP.eventType.transform.Find( "Day7Item" ).gameObject );
    }
    // Rows map to slots by position, so row 0 fills Day1Item.
    for ( var i = 0; i < loginDataModel.EventItemList.size; i++ ) {
      SetDataDay( eventItem[i], loginDataModel.EventItemList[i] );
    }
  }

  void SetDataMonth() {
    VP.nomalMainLabel.text = string.Format( Localization.Get("12300007"), MonoSingleton<NetData>.Instant.LoginBonusData.Month);
    VP.eventType.SetActive( false );
    VP.normalType.SetActive( true );
    VP.normalType.transform.Find( "AccRewardLabel" ).GetComponent<UILabel>().text = Localization.Get( "12300008" );
    CreateObjectAccReward();
    // The label shows the number of days claimed so far.
    VP.normalType.transform.Find( "MonthRewardLabel" ).GetComponent<UILabel>().text = string.Format( Localization.Get( "12300009" ), loginDataModel.ReceivedCount );
    CreateObjectMonthReward();
  }

  void SetDataDay( UnityEngine.GameObject target, BS_ATTENDANCE data ) {
    SetDataDay( target, data, false );
  }

  void SetDataDay( UnityEngine.GameObject target, BS_ATTENDANCE data, bool lastDay ) {
    target.transform.Find( "BonusBG" ).GetComponent<UISprite>().spriteName = data.Icon_Folder;
    target.transform.Find( "BonusImage" ).GetComponent<UISprite>().spriteName = data.Icon_File;
    target.transform.Find( "VIPImage" ).gameObject.SetActive( data.Use_VIP );
    target.transform.Find( "DayLabel" ).GetComponent<UILabel>().text = string.Format( Localization.Get( "12300005" ), data.Attendance_Day );
    // Reward type 2 is shown as an amount of 1 instead of its Param1 value. On the last monthly
    // day it also fills the last-reward icon and name from a cue built from the row.
    if ( data.Attendance_Reward_Type != 2 ) {
      target.transform.Find( "AmountLabel" ).GetComponent<UILabel>().text = string.Format( Localization.Get( "12300006" ), data.Attendance_Reward_Param1 );
    } else {
      target.transform.Find( "AmountLabel" ).GetComponent<UILabel>().text = string.Format( Localization.Get( "12300006" ), 1 );
    }
    // Stamps every day up to the claimed count; with 5 claimed, days 1 to 5 show a stamp.
    target.transform.Find( "Stamp" ).gameObject.SetActive( data.Attendance_Day <= loginDataModel.ReceivedCount );
    if ( lastDay && data.Attendance_Reward_Type == 2 ) {
      var cue = CueModel.CreateShopCueData( (int)data.Attendance_Reward_index, (int)data.Attendance_Reward_Param1 );
      VP.LastRewardItemIcon.GetComponent<UITexture>().mainTexture = cue.Image;
      VP.LastRewardItemName.text = string.Format( Localization.Get( "12300015" ), cue.Grade, cue.Name );
    }
  }

  /// <summary>
  /// Creates one button per accumulated day key, cloned from the rewardDetailButton_0 template and
  /// spaced 158 apart from x -110 (-110, 48, 206 and so on). Each name encodes its position and day
  /// for OnClickDetailButton.
  /// </summary>
  void CreateObjectAccReward() {
    if ( detailButtonItem.size == 0 ) {
      var refer = VP.normalType.transform.Find( "AccReward/rewardDetailButton_0" ).gameObject;
      int index = 0;
      foreach ( var temp in loginDataModel.AccRewardItemDict ) {
        var obj = UnityEngine.Object.Instantiate( refer );
        obj.transform.parent = refer.transform.parent;
        obj.transform.localPosition = new UnityEngine.Vector3( -110 + index * 158 , 127 );
        obj.transform.localScale = new UnityEngine.Vector3( 0.3084617f, 0.2763304f );
        obj.name = string.Format( "{0}_{1}", index, temp.Key );
        obj.SetActive( true );
        obj.GetComponent<UIButtonX>().Clicked += OnClickDetailButton;
        obj.transform.GetChild( 0 ).GetComponent<UILabel>().text = string.Format( Localization.Get( "12300005" ), temp.Key );
        detailButtonItem.Add( obj );
        index++;
      }
    }
  }

  void SetAdditionalComment() {
    // Uses the same missed-day calculation as OnClickAdditionalButton, so the comment and the
    // purchase check agree.
    var day = DateTime.Now.Day - loginDataModel.ReceivedCount;
    day = day < -1 ? 0 : day;
    VP.normalType.transform.Find( "AdditionalComment" ).GetComponent<UILabel>().text = string.Format( Localization.Get( "22000361" ), day );
  }

  /// <summary>
  /// The clones are parented to the grid at zero, and Reposition lays them out; FocusScrollPanel
  /// then scrolls toward the claimed row. Filling the rows, the cost label and the comment runs on
  /// every call, even when the clones are reused. Only the final row is passed lastDay true.
  /// </summary>
  void CreateObjectMonthReward() {
    if ( monthItem.size == 0 ) {
      var refer = VP.normalType.transform.Find( "Day1Item" ).gameObject;
      for ( int i = 0; i < loginDataModel.MonthItemList.size; i++ ) {
        var obj = UnityEngine.Object.Instantiate( refer );
        obj.transform.parent = VP.panelGrid.transform;
        obj.transform.localPosition = UnityEngine.Vector3.zero;
        obj.transform.localScale = new UnityEngine.Vector3( 0.4792163f, 0.4659047f, 1f );
        obj.name = i.ToString();
        obj.SetActive( true );
        monthItem.Add( obj );
      }
      VP.panelGrid.Reposition();
      FocusScrollPanel();

    }
    for ( var i = 0; i < loginDataModel.MonthItemList.size; i++ ) {
      SetDataDay( monthItem[i], loginDataModel.MonthItemList[i], ( ( i + 1 ) == loginDataModel.MonthItemList.size ) );
    }
    // The cost shown here reads product 110001, the same product OnClickAdditionalButton charges.
    var product = ScriptSingleton<ShopProducts>.Instant.GetData( 110001 );
    VP.normalType.transform.Find( "AdditionalBottomButton" ).transform.Find( "AdditionalLabel2" ).GetComponent<UILabel>().text = product.data.shop_PaymentCost.ToString();
    SetAdditionalComment();
  }

  /// <summary>
  /// Integer division works in whole rows. With 5 per line, 12 claimed and 30 grid children,
  /// cellPos is 2 rows and totalSize is 6 rows, so the bar is set to 2/6. childCount counts every
  /// child of the grid transform.
  /// </summary>
  void FocusScrollPanel() {
    float cellPos = VP.panelGrid.cellHeight * ( loginDataModel.ReceivedCount / VP.panelGrid.maxPerLine );
    float totalSize = VP.panelGrid.cellHeight * ( VP.panelGrid.transform.childCount / VP.panelGrid.maxPerLine );
    VP.panelScrollBar.value = UnityEngine.Mathf.Clamp01( ( cellPos / totalSize ) );
  }

  /// <summary>
  /// Looks up the rewards by day key, so listIndex plays no part in the lookup.
  /// </summary>
  void SetDetailReward( int listIndex, int listKey ) {
    detailVP.Show();
    detailVP.transform.Find( "detailPopupTitleLabel" ).GetComponent<UILabel>().text = string.Format( Localization.Get( "12300010" ), listKey );
    CreateObjectDetailReward( loginDataModel.AccRewardItemDict[listKey] );
  }

  /// <summary>
  /// Clones Day1Item into the detail popup at x -450 + i*300 (-450, -150, 150 and so on). Every
  /// widget's depth is raised by 16, inactive ones included. The background, bonus background and
  /// day label are hidden, and the amount label is centered below the icon.
  /// </summary>
  void CreateObjectDetailReward( BetterList<BS_ATTENDANCE> dataList ) {
    if ( detailRewardItem.size == 0 ) {
      var refer = VP.normalType.transform.Find( "Day1Item" ).gameObject;
      for ( int i = 0; i < dataList.size; i++ ) {
        var obj = UnityEngine.Object.Instantiate( refer );
        obj.transform.parent = detailVP.transform;
        obj.transform.localPosition = new UnityEngine.Vector3( -450 + i * 300, -15 );
        obj.transform.localScale = UnityEngine.Vector3.one * 0.8f;
        obj.name = i.ToString();
        obj.SetActive( true );
        foreach( var widget in obj.GetComponentsInChildren<UIWidget>( true ) ) {
          widget.depth += 16;
        }
        obj.transform.Find("BG").gameObject.SetActive(false);
        obj.transform.Find("BonusBG").gameObject.SetActive(false);
        obj.transform.Find("DayLabel").gameObject.SetActive(false);
        obj.transform.Find("BonusImage").GetComponent<UISprite>().spriteName = dataList[i].Icon_File;
        var amountLabel = obj.transform.Find("AmountLabel").GetComponent<UILabel>();
        amountLabel.alignment = NGUIText.Alignment.Center;
        amountLabel.pivot = UIWidget.Pivot.Center;
        amountLabel.transform.localPosition = new UnityEngine.Vector3( 0, -102 );
        if ( dataList[i].Attendance_Reward_Type != 2 ) {
          amountLabel.text = string.Format( Localization.Get( "12300006" ), dataList[i].Attendance_Reward_Param1 );
        } else {
          amountLabel.text = string.Format( Localization.Get( "12300006" ), 1 );
        }
        detailRewardItem.Add( obj );
      }
    }
  }

  /// <summary>
  /// Reshows only while the popup controller is active and the login bonus data reports Verify.
  /// </summary>
  void On_rs_check_attendance( rs_check_attendance Protocol ) {
    MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
    if ( UIControllerManager.Instant.LoginAniController.IsActive && MonoSingleton<NetData>.Instant.LoginBonusData.Verify ) {
      ShowView();
    }
  }

  /// <summary>
  /// A reply is applied only while the popup is active, and only if its type matches the shown
  /// model. For events, the stamp is taken from eventItem at the pre-claim ReceivedCount; for
  /// example, 3 claimed stamps slot 3, which is day 4. For the month, the stamp and the scroll
  /// focus use the old count, and then the model is rebuilt with the server's count.
  /// </summary>
  void On_rs_register_attendance( rs_register_attendance Protocol ) {
    MonoSingleton<PopupManager>.Instant.HideLoadingScreen();
    if ( UIControllerManager.Instant.LoginAniController.IsActive ) {
      if ( Protocol.result == 0 ) {
        if ( (int)loginDataModel.CurrentType == Protocol.type ) {
          MonoSingleton<NetData>.Instant.LoginBonusData.CheckReceived( loginDataModel.Index );
          VP.bottomButton.normalSprite = "btn_common_yellow";
          VP.bottomButton.GetComponentInChildren<UILabel>().text = Localization.Get( "10500000" );
          UnityEngine.GameObject stamp = null;
          if ( LoginBonusCheckData.IsEvent( loginDataModel.CurrentType ) ) {
            // 이벤트.
            stamp = eventItem[loginDataModel.ReceivedCount].transform.Find( "Stamp" ).gameObject;
          } else { 
            // 평상시.
            FocusScrollPanel();
            // Guards against a claimed count beyond the last monthly clone.
            if ( loginDataModel.ReceivedCount < monthItem.size ) {
              stamp = monthItem[loginDataModel.ReceivedCount].transform.Find( "Stamp" ).gameObject;
            }
            VP.normalType.transform.Find( "MonthRewardLabel" ).GetComponent<UILabel>().text = string.Format( Localization.Get( "12300009" ), Protocol.count );
            MonoSingleton<NetData>.Instant.LoginBonusData.RenewReceivedCount( loginDataModel.Index, Protocol.count );
            loginDataModel = new LoginDataModel( loginDataModel.CurrentType, loginDataModel.Index, Protocol.count );
            SetAdditionalComment();
          }
          if ( stamp != null ) {
            stamp.SetActive(true);
            foreach (var item in stamp.GetComponentsInChildren<UITweener>()) {
              item.enabled = true;
            }
            // The final true registers the callback as one-shot, so the effect is spawned once per
            // finished tween.
            EventDelegate.Add( stamp.GetComponentInChildren<UITweener>().onFinished, () => {
              StampFinishAnimation( stamp );
            }, true );
          }
        }
      } else {
        // On a non-zero result this shows an error toast and asks the server to check attendance
        // again; On_rs_check_attendance may then reshow the view.
        MonoSingleton<PopupManager>.Instant.AddToastMsg( null, Localization.Get("12300011") );
        MonoSingleton<PopupManager>.Instant.AddLoadingScreen( true );
        MonoSingleton<NetworkSession>.Instant.On_rq_check_attendance();
      }
    }
  }

  /// <summary>
  /// Spawns the stamp effect under the stamp and matches its particle depth to the stamp widget.
  /// DelayedDestroyer is passed a delay of 2.
  /// </summary>
  void StampFinishAnimation( UnityEngine.GameObject stamp ) {
    var anim = MonoSingleton<NetData>.Instant.Instantiater( VP.StampFX );
    anim.transform.parent = stamp.transform;
    anim.transform.localPosition = UnityEngine.Vector3.zero;
    anim.transform.localScale = UnityEngine.Vector3.one;
    GeneralUtils.SetParticleDepth(stamp.GetComponent<UIWidget>(), anim.transform);
    MonoSingleton<NetData>.Instant.DelayedDestroyer( anim, 2 );
  }
}
