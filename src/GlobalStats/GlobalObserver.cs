using System;
using UnityEngine;

namespace GlobalStats
{
    /// <summary>
    /// Holds state shared across scenes: the chosen microwave power, the microwave prefab index and
    /// a logging switch. It also maps power to cooking time and wraps Unity logging. getPowerText
    /// and getTimeAtPower map the same three powers to 5, 10 and 15 seconds, one as a label and one
    /// as a number.
    /// </summary>
    public static class GlobalObserver
    {
        /// <summary>
        /// Read by getTimeAtPower; MicrowaveHandler writes it when a power is chosen.
        /// </summary>
        public static PowerValuer ActualPowerMicroWave;
        public static int numeric_value = 1;
        public static bool needLogs = true;

        public static string getPowerText(PowerValuer val)
        {
            string returnStr = string.Empty;

            switch (val)
            {
                case PowerValuer.w200:
                    returnStr = "5 Sec";
                    break;
                case PowerValuer.w500:
                    returnStr = "10 Sec";
                    break;
                case PowerValuer.w1000:
                    returnStr = "15 Sec";
                    break;
                default:
                    // Any power other than the three listed throws instead of returning empty
                    // text.
                    throw new ArgumentOutOfRangeException("val", val, null);
            }

            return returnStr;
        }

        /// <summary>
        /// Uses the stored power rather than a parameter, e.g. w500 gives 10 seconds.
        /// </summary>
        public static int getTimeAtPower()
        {
            switch (ActualPowerMicroWave)
            {
                case PowerValuer.w200:
                    return 5;
                case PowerValuer.w500:
                    return 10;
                case PowerValuer.w1000:
                    return 15;
                default:
                    throw new ArgumentOutOfRangeException("val", ActualPowerMicroWave, null);
            }
        }

        public static void LoggerSay(string textLog)
        {
            // Logs only when needLogs is set and the game is running inside the editor, so builds
            // stay silent.
            if (needLogs && Application.isEditor)
            {
                Debug.Log(textLog);
            }
        }

        public static void LoggerWarningSay(string textLog)
        {
            if (needLogs && Application.isEditor)
            {
                Debug.LogWarning(textLog);
            }
        }

        public static void LoggerErrorSay(string textLog)
        {
            if (needLogs && Application.isEditor)
            {
                Debug.LogError(textLog);
            }
        }
    }
}
