using UnityEngine;

/// <summary>
/// Analytics events of the menus and unlocks. There is no analytics service here, so each event is
/// one line of the log.
/// </summary>
public class AnalyticsEvent : MonoBehaviour
{
    public string analyticsKeyWord;

    public static void LogItemClickEvent(string item, string detail, string way)
    {
        Log("item click", item, detail + " " + way);
    }

    public static void LogItemSuccessEvent(string item, string way)
    {
        Log("item success", item, way);
    }

    public static void LogItemShowMenuEvent(string menu)
    {
        Log("show menu", menu, "");
    }

    public static void LogUnlockItemClickEvent(string item, string way)
    {
        Log("unlock click", item, way);
    }

    public static void LogUnlockItemSuccessEvent(string item, string way)
    {
        Log("unlock success", item, way);
    }

    private static void Log(string eventName, string item, string detail)
    {
        Debug.Log(string.Format("[analytics] {0}: {1} {2}", eventName, item, detail).TrimEnd());
    }
}
