/*
 * Static logging helpers over Unity's Debug. Log calls print only after SetDebug(true), while
 * LogError and PrintMessage always print. Every message gets the unscaled game time appended. The
 * three constants are fixed status texts shared with callers.
 */
using UnityEngine;

namespace PromotSystem
{
    public class PromotDebug
    {
        public const string WaitForLastOneRequest = "Wait For Last One Request";
        public const string HasDisablePromot = "Has Disable Promot";
        public const string HasReachTheEnd = "Has Reach The End";

        /// <summary>
        /// Static bools start false, so Log output stays silent until SetDebug(true) is called.
        /// </summary>
        static bool _showDebugLog;
        public static bool showDebugLog
        {
            get
            {
                return _showDebugLog;
            }
        }

        /// <summary>
        /// 设置DEBUGLOG是否打印
        /// </summary>
        /// <param name="flag"></param>
        public static void SetDebug(bool flag)
        {
            _showDebugLog = flag;
        }

        /// <summary>
        /// 打印debug日志
        /// </summary>
        /// <param name="message"></param>
        public static void Log(string message)
        {
            // Only the Log overloads check this switch; errors and PrintMessage ignore it.
            if (showDebugLog)
                Debug.Log(AppendTime(message));
        }

        /// <summary>
        /// 打印debug日志
        /// </summary>
        /// <param name="message"></param>
        public static void Log(string message, UnityEngine.Object context)
        {
            if (showDebugLog)
                Debug.Log(AppendTime(message), context);
        }

        /// <summary>
        /// 打印debug日志
        /// </summary>
        /// <param name="message"></param>
        public static void LogError(string message)
        {
            Debug.LogError(AppendTime(message));
        }

        /// <summary>
        /// 打印debug日志
        /// </summary>
        /// <param name="message"></param>
        public static void LogError(string message, UnityEngine.Object context)
        {
            Debug.LogError(AppendTime(message), context);
        }

        /// <summary>
        /// 打印信息
        /// </summary>
        /// <param name="message"></param>
        public static void PrintMessage(string message)
        {
            Debug.Log(AppendTime(message));
        }

        /// <summary>
        /// 打印信息
        /// </summary>
        /// <param name="message"></param>
        public static void PrintMessage(string message, UnityEngine.Object context)
        {
            Debug.Log(AppendTime(message), context);
        }

        public static string AppendTime(string message)
        {
            // unscaledTime counts seconds since startup and ignores Time.timeScale, so timestamps
            // keep moving while the game is paused.
            return message + " -> Time:" + Time.unscaledTime;
        }
    }
}
