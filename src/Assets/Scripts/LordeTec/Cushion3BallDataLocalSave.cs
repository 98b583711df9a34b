/*
 * Persists three-cushion ball positions, ball rotation vectors and the last shot's parameters as
 * float arrays under three PlayerPrefsX keys, so ReconnectSync can restore the table and re-queue
 * that shot after a reconnect. Positions take 3 values per ball and rotations 9 per ball (three
 * vectors b[0..2]); the shot takes 10 values. Read and write loops must keep the same ordering.
 * The instance also keeps the snapshot from one save earlier in memory, which BackPriviousBalls
 * uses to roll the balls back and overwrite the stored arrays.
 */
using System;
using LordeTec;
using System.Collections.Generic;

namespace LordeTec {
public class Cushion3BallDataLocalSave {
    public const String C3_BALLDATA_POS_KEY = "c3_balldata_pos";
    public const String C3_BALLDATA_ROT_KEY = "c3_balldata_rot";
    public const String C3_SHOT_KEY = "c3_shotdata";
    /// <summary>
    /// Cue ball index current at the latest LocalSaveBallData call, restored by BackPriviousBalls.
    /// </summary>
    private int prevCueBall;
    private List<double> prevPosList = new List<double>();
    private List<double> prevRotList = new List<double>();
    private List<double> posList = new List<double>();
    private List<double> rotList = new List<double>();
    private List<double> bufferList = new List<double>();
    public Cushion3BallDataLocalSave() {
    }

    public static void ClearAllData() {
        PlayerPrefsX.DeleteKey(C3_BALLDATA_POS_KEY);
        PlayerPrefsX.DeleteKey(C3_BALLDATA_ROT_KEY);
        PlayerPrefsX.DeleteKey(C3_SHOT_KEY);
    }

    public static void ClearData(string key) {
        PlayerPrefsX.DeleteKey(key);
    }

    /// <summary>
    /// Expects each stored array to hold at least the count LocalSaveBallData writes for the
    /// current number of balls; fewer values throw an index error. Balls can be restored even when
    /// this returns false, since false only means no shot was stored.
    /// </summary>
    public bool ReconnectSync() {
        int i = 0;
        float[] posList = PlayerPrefsX.GetFloatArray(C3_BALLDATA_POS_KEY);

        if (posList != null && posList.Length > 0) {
            i = 0;
            BallsType balls = GameManager.Instant.GetBallsType();
            for (int index = 0; index < balls.nr; index++) {
                balls.ball[index].r.x = posList[i++];
                balls.ball[index].r.y = posList[i++];
                balls.ball[index].r.z = posList[i++];
            }
        }
        float[] rotationList = PlayerPrefsX.GetFloatArray(C3_BALLDATA_ROT_KEY);
        if (rotationList != null && rotationList.Length > 0) {
            i = 0;
            BallsType balls = GameManager.Instant.GetBallsType();
            for (int index = 0; index < balls.nr; index++) {
                for (int j = 0; j < 3; j++) {
                    balls.ball[index].b[j].x = rotationList[i++];
                    balls.ball[index].b[j].y = rotationList[i++];
                    balls.ball[index].b[j].z = rotationList[i++];
                }
            }
        }

        float[] shotList = PlayerPrefsX.GetFloatArray(C3_SHOT_KEY);
        if (shotList == null || shotList.Length == 0)
            return false;
        i = 0;
        GameManager.Instant.CueAngle(shotList[i++]);            // cue angle
        // C# evaluates arguments left to right, so spin X is read before spin Y, matching the
        // write order in LocalSaveShot.
        GameManager.Instant.SetSpinStrength(shotList[i++], shotList[i++]);      // cue spin
        GameManager.Instant.SetCuePower(shotList[i++]);     // cue power
        GameManager.Instant.SetCutShotValue(shotList[i++]);     // cut shot value
        GameManager.Instant.CueMasseAngle(shotList[i++]);   // masse angle
        Vect fcv = new Vect(shotList[i++], shotList[i++], shotList[i++]);  // white ball fcv
        GameManager.Instant.SetWhiteBallFCV(fcv);
        // Queued last, after every cue parameter and the white ball value have been applied.
        GameManager.Instant.QueueShot3Cushion(shotList[i++]);   // cue speed
        return true;
    }

    #region Public Function
    /// <summary>
    /// Before overwriting, the last saved lists are copied into the prev lists, so prev always
    /// holds the snapshot from one call earlier. On the first call the prev lists stay empty, so
    /// BackPriviousBalls does nothing.
    /// </summary>
    public void LocalSaveBallData() {
        BallsType balls = GameManager.Instant.GetBallsType();

        if (posList.Count > 0) {
            prevPosList.Clear();
            foreach (double preData in posList)
                prevPosList.Add(preData);
        }
        if (rotList.Count > 0) {
            prevRotList.Clear();
            foreach (double preData in rotList)
                prevRotList.Add(preData);
        }
        prevCueBall = GameManager.Instant.GetCueBallIndex();

        posList.Clear();
        // With 3 balls this writes 9 position values, and the rotation loop below writes 27.
        for (int i = 0; i < balls.nr; i++) {
            posList.Add(balls.ball[i].r.x);
            posList.Add(balls.ball[i].r.y);
            posList.Add(balls.ball[i].r.z);
        }

        double[] doubleList = posList.ToArray();
        float[] floatList = new float[doubleList.Length];
        // Values are kept as doubles in memory but narrowed to float for storage, so restored
        // values can differ slightly from the live ones.
        for (int i = 0; i < doubleList.Length; i++) {
            floatList[i] = (float)doubleList[i];
        }
        PlayerPrefsX.SetFloatArray(C3_BALLDATA_POS_KEY, floatList);

        rotList.Clear();
        for (int i = 0; i < balls.nr; i++) {
            for (int j = 0; j < 3; j++) {
                rotList.Add(balls.ball[i].b[j].x);
                rotList.Add(balls.ball[i].b[j].y);
                rotList.Add(balls.ball[i].b[j].z);
            }
        }

        doubleList = rotList.ToArray();
        floatList = new float[doubleList.Length];
        for (int i = 0; i < doubleList.Length; i++) {
            floatList[i] = (float)doubleList[i];
        }
        PlayerPrefsX.SetFloatArray(C3_BALLDATA_ROT_KEY, floatList);
    }

    /// <summary>
    /// Writes 10 values in the order ReconnectSync reads them: angle, spin X, spin Y, power, cut
    /// value, masse angle, the white ball vector's x, y and z, then cue speed.
    /// </summary>
    public void LocalSaveShot(float cueSpeed) {
        bufferList.Clear();
        bufferList.Add(GameManager.Instant.GetCurrentCueAngle());
        bufferList.Add(GameManager.Instant.GetCurrentCueSpinX());
        bufferList.Add(GameManager.Instant.GetCurrentCueSpinY());
        bufferList.Add(GameManager.Instant.GetCurrentCuePower());
        bufferList.Add(GameManager.Instant.GetCurrentCutShotValue());
        bufferList.Add(GameManager.Instant.GetCurrentCueMasseAngle());
        Vect fcv = GameManager.Instant.GetCurrentWhiteBallFCV();
        bufferList.Add(fcv.x);
        bufferList.Add(fcv.y);
        bufferList.Add(fcv.z);
        bufferList.Add(cueSpeed);
        double[] doubleList = bufferList.ToArray();
        float[] floatList = new float[doubleList.Length];
        for (int i = 0; i < doubleList.Length; i++) {
            floatList[i] = (float)doubleList[i];
        }
        PlayerPrefsX.SetFloatArray(C3_SHOT_KEY, floatList);
    }

    /// <summary>
    /// Returns without changes unless both prev lists hold data. The prev lists are not cleared
    /// afterwards, so calling again restores the same snapshot.
    /// </summary>
    public void BackPriviousBalls() {
        if (prevPosList.Count == 0 || prevRotList.Count == 0)
            return;

        int i = 0;
        i = 0;
        BallsType balls = GameManager.Instant.GetBallsType();
        for (int index = 0; index < balls.nr; index++) {
            balls.ball[index].r.x = prevPosList[i++];
            balls.ball[index].r.y = prevPosList[i++];
            balls.ball[index].r.z = prevPosList[i++];
        }
        i = 0;
        for (int index = 0; index < balls.nr; index++) {
            for (int j = 0; j < 3; j++) {
                balls.ball[index].b[j].x = prevRotList[i++];
                balls.ball[index].b[j].y = prevRotList[i++];
                balls.ball[index].b[j].z = prevRotList[i++];
            }
        }
        // The prev snapshot becomes the current one and is written to storage, so a later
        // ReconnectSync restores this rolled-back layout.
        posList.Clear();
        foreach (var data in prevPosList)
            posList.Add(data);

        var doubleList = posList.ToArray();
        var floatList = new float[doubleList.Length];
        for (int i2 = 0; i2 < doubleList.Length; i2++) {
            floatList[i2] = (float)doubleList[i2];
        }

        PlayerPrefsX.SetFloatArray(C3_BALLDATA_POS_KEY, floatList);
        rotList.Clear();
        foreach (var data in prevRotList)
            rotList.Add(data);

        doubleList = rotList.ToArray();
        floatList = new float[doubleList.Length];
        for (int i2 = 0; i2 < doubleList.Length; i2++) {
            floatList[i2] = (float)doubleList[i2];
        }
        PlayerPrefsX.SetFloatArray(C3_BALLDATA_ROT_KEY, floatList);
        GameManager.Instant.SetCueBallIndex(this.prevCueBall);

    }


    #endregion
    /// <summary>
    /// Both getters return the live lists, so later saves change what callers hold.
    /// </summary>
    public List<double> GetPrevPosList() {
        return prevPosList;
    }
    public List<double> GetPrevRotList() {
        return prevRotList;
    }
}
}
