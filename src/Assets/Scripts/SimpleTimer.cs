/*
 * Measures elapsed game time since Start, using Time.time. Readings are refreshed only when
 * GetTime or IsExpired is called.
 */
using UnityEngine;

public sealed class SimpleTimer
{
    float start;
    float current;

    public SimpleTimer ()
    {
        isPlaying = false;
    }

    public float time{
        get{
            return Time.time;
        }
    }

    public bool isPlaying {
        get;
        private set;
    }

    public void Start(){
        start = time;
        isPlaying = true;
    }

    public void Stop(){
        isPlaying = false;
    }

    public float GetTime(){
        Update ();
        return current;
    }

    public bool IsExpired(float time){
        Update ();

        if (current >= time) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// After Stop the last reading stays frozen. Before any Start it stays 0.
    /// </summary>
    void Update(){
        if (isPlaying) {
            current = time - start;
        }
    }
}
