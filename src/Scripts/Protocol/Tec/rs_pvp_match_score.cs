using System;
public class rs_pvp_match_score : XProtocol
{
    // 점수 적용받는 플레이어
    public Int64 userSerial;
    // 점수기록 횟수
    public Int32 score;
    // 테이블에 쌓인 금액
    public Int64 tableMoney;
    // 최대 획득 실버
    public Int64 takeMoney;
    // 획득한 실버
    public Int64 takenMoney;
    // 변경된 보유 실버
    public Int64 changeMoney;

    public rs_pvp_match_score()
    {
        m_Protocol = -6601;
    }

    public override void Sync()
    {
        SyncBegin(true);
        Sync(ref userSerial);
        // score is an Int32; the four money fields are Int64 and follow it in this order.
        Sync(ref score);
        Sync(ref tableMoney);
        Sync(ref takeMoney);
        Sync(ref takenMoney);
        Sync(ref changeMoney);
        SyncEnd(true);
    }
}
