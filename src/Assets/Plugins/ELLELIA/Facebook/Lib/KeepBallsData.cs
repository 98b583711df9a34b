/// <summary>
/// Snapshot of one ball's state that can be copied field by field and written out as a JSON object.
/// </summary>
public class KeepBallsData
{
    public Vect r;             // 공의 위치
    public Vect[] b = new Vect[3]; // 공의 자전
    public int nr;             // 당구공들의 위치 이동 인덱스
    public bool in_game;          // 공이 게임상에 활성화 되여있는가 검사
    public int in_hole;     // 공이 구멍이나 장애물에 떨어지였는가 검사
    public int in_hole_store; // 공이 구멍에 떨어진 후에 부피에 로력을 주는 횟수
    public int in_outlet;   // 흰 공이 출구에 떨어졌는가 검사

    public KeepBallsData()
    {

    }

    public void Copy(KeepBallsData data)
    {
        this.r = data.r; 
        // Copies element by element into this instance's own array b, so the source array is never
        // shared. Both arrays need at least three entries.
        for (int i = 0; i < 3; i++)
        {
            this.b[i] = data.b[i]; 
        }

        this.nr = data.nr;
        this.in_game = data.in_game;
        this.in_hole = data.in_hole;
        this.in_hole_store = data.in_hole_store;
        this.in_outlet = data.in_outlet;
    }

    public string MakeJsonRecord()
    {
        string intv = "\n\t";
        string json = "\n{";

        json += intv + string.Format("\"pos\" : [{0}, {1}, {2}],", r.x, r.y, r.z);
        // The three vectors of b are flattened in order into nine numbers: b[0] x, y, z, then
        // b[1], then b[2].
        json += intv + string.Format("\"rot\" : [{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}],", b[0].x, b[0].y, b[0].z, b[1].x, b[1].y, b[1].z,
          b[2].x, b[2].y, b[2].z);
        json += intv + string.Format("\"nr\" : {0},", nr);
        json += intv + string.Format("\"in_game\" : {0},", in_game);
        json += intv + string.Format("\"in_hole\" : {0},", in_hole);
        json += intv + string.Format("\"in_hole_store\" : {0},", in_hole_store);
        json += intv + string.Format("\"in_outlet\" : {0}", in_outlet);

        json += "\n}";
        return json;
    }
}
