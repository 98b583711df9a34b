/*
 * Tracks one player's disconnect countdown. Disconnect starts it with a given limit, UpdateFrame
 * adds elapsed time only while disconnected and clamps it at that limit, and Reconnect clears the
 * state back to the default limit of 60. TimeOut and RemainWaitingTime read the result.
 */
using UnityEngine;

namespace LordeTec
{
    public class PlayerNetStatus
    {
        public bool netDisconnect = false;

        public float currWaitingTime = 0.0f;
        public  float waitingTime = 60.0f;

        public void Disconnect(float waitingTime)
        {
            this.waitingTime = waitingTime;
            this.currWaitingTime = 0.0f;
            netDisconnect = true;
        }

        public void Reconnect()
        {
            waitingTime = 60.0f;
            currWaitingTime = 0.0f;
            netDisconnect = false;
        }

        public void UpdateFrame(float fElapsed)
        { 
            if(netDisconnect == false)
                return;
            
            currWaitingTime += fElapsed;
            if(currWaitingTime >= waitingTime)
                currWaitingTime = waitingTime;
        }

        public bool TimeOut()
        {
            if (currWaitingTime >= waitingTime)
                return true;

            return false;
        }

        /// <summary>
        /// With a limit of 30 and 12 elapsed, this returns 18; once clamped, it returns 0.
        /// </summary>
        public float RemainWaitingTime()
        {
            return waitingTime - currWaitingTime;
        }
    }

}
