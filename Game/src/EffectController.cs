/*
 * Shows a screen effect object for showTime seconds. Each Play method starts a coroutine that
 * activates the object, waits, and deactivates it. Get returns the instance registered in Awake.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Screen effects: the perfect launch and the completed target, each shown for a moment.
/// </summary>
public class EffectController : MonoBehaviour
{
    private static EffectController instance;

    [SerializeField]
    private GameObject perfectLanuchBallEffect;
    [SerializeField]
    private GameObject completeTaskEffect;
    [SerializeField]
    private float showTime = 1f;

    public static EffectController Get()
    {
        return instance;
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void PlayPerfectLanuchBallEffect()
    {
        StartCoroutine(IE_Show(perfectLanuchBallEffect));
    }

    public void PlayCompleteTaskEffect()
    {
        StartCoroutine(IE_Show(completeTaskEffect));
    }

    IEnumerator IE_Show(GameObject effect)
    {
        effect.SetActive(true);
        // A second call on the same effect within showTime starts a second coroutine, and the
        // first one still hides the effect when its own wait ends.
        yield return new WaitForSeconds(showTime);
        effect.SetActive(false);
    }
}
