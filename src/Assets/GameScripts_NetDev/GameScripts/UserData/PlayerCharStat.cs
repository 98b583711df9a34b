/*
 * Holds four character stats, power, spin, aim and time, as anti-cheat ObscuredInt values.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


namespace LordeTec
{
    public class PlayerCharStat
    {
        public ObscuredInt stat_power;
        public ObscuredInt stat_spin;
        public ObscuredInt stat_aim;
        public ObscuredInt stat_time;
    }
}
