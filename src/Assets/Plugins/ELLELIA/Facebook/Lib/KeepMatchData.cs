/// <summary>
/// Holds a snapshot of match state: own and current-turn serial IDs, total and current match time,
/// table money and two break flags. Copy overwrites every field from another instance, and
/// MakeJsonRecord writes them out as JSON-style key lines.
/// </summary>
public class KeepMatchData
{
    public long mySerialID;
    public float totMatchTime;
    public float currMatchTime;
    public long currTurnSerialID;
    public long cushion3TableMoney;
    public bool breakingStep;
    public bool breakCueBall;

    public KeepMatchData()
    {

    }

    public void Copy(KeepMatchData data)
    {
        this.mySerialID = data.mySerialID;
        this.totMatchTime = data.totMatchTime;
        this.currMatchTime = data.currMatchTime;
        this.currTurnSerialID = data.currTurnSerialID;
        this.cushion3TableMoney = data.cushion3TableMoney;
        this.breakingStep = data.breakingStep;
        this.breakCueBall = data.breakCueBall;
    }
    
    public string MakeJsonRecord()
    {
        string intv = "\n\t";
        // Only a newline opens the text and no braces are added, so the result is a run of members
        // rather than a whole object; each later line gets a newline and tab in front.
        string json = "\n";

        json += intv + string.Format("\"my_serial_id\" : {0},", mySerialID);
        json += intv + string.Format("\"tot_match_time\" : {0},", totMatchTime);
        json += intv + string.Format("\"curr_match_time\" : {0},", currMatchTime);
        json += intv + string.Format("\"curr_turn_serial_id\" : {0},", currTurnSerialID);
        json += intv + string.Format("\"table_money\" : {0},", cushion3TableMoney);
        // Bools come out as True or False, as string.Format writes them.
        json += intv + string.Format("\"breaking_step\" : {0},", breakingStep);
        json += intv + string.Format("\"break_cue_ball\" : {0}", breakCueBall);

        return json;
    }
}
