/*
 * Snapshot of one attendance bonus entry (index, received count, type) together with the reward
 * rows that entry shows, read from the game's data tables when it is constructed. Event rows come
 * from the event table and are filtered by an order type derived from CurrentType. ODD and EVEN
 * entries read their own table: type 1 rows form the monthly list, and type 2 rows are grouped by
 * attendance day as accumulated rewards. Any type other than ODD or EVEN gets an empty monthly
 * list and an empty dictionary. A default-constructed value has null collections.
 */
using System.Collections.Generic;
using LordeTec;

public struct LoginDataModel {

  public int Index { get; private set; }
  public int ReceivedCount { get; private set; }
  public LoginBonusCheckData.LoginBonusType CurrentType { get; private set; }
  public BetterList<BS_ATTENDANCE> EventItemList { get; private set; }
  public Dictionary<int, BetterList<BS_ATTENDANCE>> AccRewardItemDict { get; private set; }
  public BetterList<BS_ATTENDANCE> MonthItemList { get; private set; }

  /// <summary>
  /// The this() call zero-initialises the struct so its auto-properties can be assigned here.
  /// CurrentType must be set before the Get calls, because each Get method branches on it. The
  /// three fresh collections are then replaced by the Get results.
  /// </summary>
  public LoginDataModel( LoginBonusCheckData.LoginBonusType type, int index, int receivedCount ) : this() {
    Index = index;
    ReceivedCount = receivedCount;
    CurrentType = type;
    EventItemList = new BetterList<BS_ATTENDANCE>();
    MonthItemList = new BetterList<BS_ATTENDANCE>();
    AccRewardItemDict = new Dictionary<int, BetterList<BS_ATTENDANCE>>();
    EventItemList = GetEventItemList();
    MonthItemList = GetMonthItemList();
    AccRewardItemDict = GetAccRewardItemList();
  }

  private BetterList<BS_ATTENDANCE> GetEventItemList() {
    var list = new BetterList<BS_ATTENDANCE>();
    // Maps the bonus type to the event table's Attendance_Type: EVENT_NEW to 1, EVENT_RETURN to 2,
    // and every other type to 0. ODD and EVEN entries therefore collect any event rows whose type
    // is 0.
    var requestOrderType = (ushort)0;
    if ( CurrentType == LoginBonusCheckData.LoginBonusType.EVENT_NEW ) {
      requestOrderType = (ushort)1;
    } else if ( CurrentType == LoginBonusCheckData.LoginBonusType.EVENT_RETURN ) {
      requestOrderType = (ushort)2;
    }
    for ( var i = 0; i < MonoSingleton<Document>.Instant.Table.GetDataCount<BS_ATTENDANCE_EVENT>(); i++ ) {
      var A = MonoSingleton<Document>.Instant.Table.GetData<BS_ATTENDANCE_EVENT>( i );
      // Missing rows are skipped, so no null entries reach the list.
      if ( A == null ) {
        continue;
      }
      if ( A.Attendance_Type != requestOrderType ) {
        continue;
      }
      list.Add( A );
    }
    // Ascending by index, so row 0 lands in the first event slot when LoginBonusController fills
    // the slots.
    list.Sort( ( p, q ) => {
      return p.index < q.index ? -1 : ( p.index == q.index ) ? 0 : 1;
    } );
    return list;
  }

  private Dictionary<int, BetterList<BS_ATTENDANCE>> GetAccRewardItemList() {
    var list = new BetterList<BS_ATTENDANCE>();
    var dict = new Dictionary<int, BetterList<BS_ATTENDANCE>>();
    // Only ODD and EVEN have accumulated rewards; in their tables, Attendance_Type 2 marks them
    // and 1 marks the monthly rows read by GetMonthItemList.
    if ( CurrentType == LoginBonusCheckData.LoginBonusType.ODD ) {
      for ( var i = 0; i < MonoSingleton<Document>.Instant.Table.GetDataCount<BS_ATTENDANCE_ODD>(); i++ ) {
        var A = MonoSingleton<Document>.Instant.Table.GetData<BS_ATTENDANCE_ODD>( i );
        if ( A == null ) {
          continue;
        }
        if ( A.Attendance_Type != 2 ) {
          continue;
        }
        list.Add( A );
      }
    } else if ( CurrentType == LoginBonusCheckData.LoginBonusType.EVEN ) {
      for ( var i = 0; i < MonoSingleton<Document>.Instant.Table.GetDataCount<BS_ATTENDANCE_EVEN>(); i++ ) {
        var A = MonoSingleton<Document>.Instant.Table.GetData<BS_ATTENDANCE_EVEN>( i );
        if ( A == null ) {
          continue;
        }
        if ( A.Attendance_Type != 2 ) {
          continue;
        }
        list.Add( A );
      }
    }
    // Sorted by day before grouping, so dictionary keys are inserted in ascending day order.
    list.Sort( ( p, q ) => {
      return p.Attendance_Day < q.Attendance_Day ? -1 : ( p.Attendance_Day == q.Attendance_Day ) ? 0 : 1;
    } );
    // Groups rows by day: rows for days 7, 7 and 14 give key 7 with two rows and key 14 with one
    // row.
    for ( var i = 0; i < list.size; i++ ) {
      if ( !dict.ContainsKey( (int)list[i].Attendance_Day ) ) {
        dict.Add( (int)list[i].Attendance_Day, new BetterList<BS_ATTENDANCE>() );
      }
      dict[(int)list[i].Attendance_Day].Add( list[i] );
    }
    return dict;
  }

  /// <summary>
  /// Monthly grid rows are type 1 rows of the ODD or EVEN table, sorted by day. For event types the
  /// list is empty.
  /// </summary>
  private BetterList<BS_ATTENDANCE> GetMonthItemList() {
    var list = new BetterList<BS_ATTENDANCE>();
    if ( CurrentType == LoginBonusCheckData.LoginBonusType.ODD ) {
      for ( var i = 0; i < MonoSingleton<Document>.Instant.Table.GetDataCount<BS_ATTENDANCE_ODD>(); i++ ) {
        var A = MonoSingleton<Document>.Instant.Table.GetData<BS_ATTENDANCE_ODD>( i );
        if ( A == null ) {
          continue;
        }
        if ( A.Attendance_Type != 1 ) {
          continue;
        }
        list.Add( A );
      }
    } else if ( CurrentType == LoginBonusCheckData.LoginBonusType.EVEN ) {
      for ( var i = 0; i < MonoSingleton<Document>.Instant.Table.GetDataCount<BS_ATTENDANCE_EVEN>(); i++ ) {
        var A = MonoSingleton<Document>.Instant.Table.GetData<BS_ATTENDANCE_EVEN>( i );
        if ( A == null ) {
          continue;
        }
        if ( A.Attendance_Type != 1 ) {
          continue;
        }
        list.Add( A );
      }
    }
    list.Sort( ( p, q ) => {
      return p.Attendance_Day < q.Attendance_Day ? -1 : ( p.Attendance_Day == q.Attendance_Day ) ? 0 : 1;
    } );
    return list;
  }
}
