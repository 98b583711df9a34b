/// <summary>
/// Holds a date and time as six byte fields, each 0–255.
/// </summary>
public struct TIM {
    byte year;
    byte month;
    byte day;
    byte hour;
    byte min;
    byte sec;

    void clear(){
        year = 0;
        month = 0;
        day = 0;
        hour = 0;
        min = 0;
        sec = 0;
    }
}
