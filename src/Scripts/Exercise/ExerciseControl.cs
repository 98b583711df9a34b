/*
 * Carries two boolean practice settings as plain read-write properties, with no logic.
 */
using UnityEngine;
using System;

namespace LordeTec
{
    /// <summary>
    /// 練習選項
    /// </summary>
    public class ExerciseOption
    {
        public Boolean optNoLine { get; set; }
        public Boolean optFreeball { get; set; }
    }
}
