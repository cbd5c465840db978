using UnityEngine;

/// <summary>
/// Stops game time while its panel is open: with alwaysFreeze set, opening the panel sets the time
/// scale to 0 (and keeps it there), and with alwaysUnFreeze set, closing it gives back the scale
/// it had.
/// </summary>
public class TimeFreezer : MonoBehaviour
{
    public bool alwaysFreeze;
    public bool alwaysUnFreeze;
    private float scaleBefore = 1f;
    private bool frozen;

    void OnEnable()
    {
        Update();
    }

    void Update()
    {
        if (alwaysFreeze)
        {
            if (!frozen)
            {
                scaleBefore = TimeManager.scale;
                frozen = true;
            }
            TimeManager.scale = 0;
        }
    }

    void OnDisable()
    {
        if (frozen && alwaysUnFreeze)
        {
            TimeManager.scale = scaleBefore;
        }
        frozen = false;
    }
}
