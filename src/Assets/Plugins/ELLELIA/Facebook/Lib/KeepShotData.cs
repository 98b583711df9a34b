/// <summary>
/// Holds the parameters of one cue shot: cue ball index and position, spin point, cue angle and
/// power, a line vector, cut and masse angles, and a UI spin point. Copy assigns fields from
/// another instance one by one, and MakeJsonRecord writes them out as tab-indented key lines.
/// </summary>
public class KeepShotData
{
    public int cueBallIndex;
    public double cueBallPosX;
    public double cueBallPosY;
    public double spinX;   // 큐끝위치
    public double spinY;
    public double cueAngle;  // 큐조종각
    public double cuePower; // 큐치는 쎈기
    public double shotParam;
    public Vect lineParam; // 누워있는 큐의 위치
    public double cutShotValue; // 공타격각
    public double masseAngle; //매쎄각
    public double spinUIX;   // 큐끝UI위치
    public double spinUIY;

    public KeepShotData()
    {

    }

    public void Copy(KeepShotData data)
    {
        this.cueBallIndex = data.cueBallIndex;
        this.cueBallPosX = data.cueBallPosX;
        this.cueBallPosY = data.cueBallPosY;
        this.spinX = data.spinX;
        this.spinY = data.spinY;
        this.cueAngle = data.cueAngle;
        this.cuePower = data.cuePower;
        this.shotParam = data.shotParam;
        this.lineParam = data.lineParam;
        this.cutShotValue = data.cutShotValue;
        this.masseAngle = data.masseAngle;
    }

    public string MakeJsonRecord()
    {
        string intv = "\n\t";
        // Same layout as the match record: a newline and tab before each member, a comma after all
        // but the last, and no braces.
        string json = "\n";

        json += intv + string.Format("\"cue_ball_index\" : {0},", cueBallIndex);
        // Keys don't all follow the field names: the cue ball position goes out under
        // cur_ball_pos_x and cur_ball_pos_y.
        json += intv + string.Format("\"cur_ball_pos_x\" : {0},", cueBallPosX);
        json += intv + string.Format("\"cur_ball_pos_y\" : {0},", cueBallPosY);
        json += intv + string.Format("\"spin_x\" : {0},", spinX);
        json += intv + string.Format("\"spin_y\" : {0},", spinY);
        json += intv + string.Format("\"cue_angle\" : {0},", cueAngle);
        json += intv + string.Format("\"cue_power\" : {0},", cuePower);
        json += intv + string.Format("\"shot_param\" : {0},", shotParam);
        // The vector becomes a three-number array in x, y, z order.
        json += intv + string.Format("\"line_param\" : [{0}, {1}, {2}],", lineParam.x, lineParam.y, lineParam.z);
        json += intv + string.Format("\"cut_shot_value\" : {0},", cutShotValue);
        json += intv + string.Format("\"masse_angle\" : {0},", masseAngle);
        json += intv + string.Format("\"spin_ui_x\" : {0},", spinUIX);
        json += intv + string.Format("\"spin_ui_y\" : {0}", spinUIY);

        return json;
    }
}
