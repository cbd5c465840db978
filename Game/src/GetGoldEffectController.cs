/*
 * Counts a gold label up toward Main's current money in steps of 10, waiting interval seconds
 * between steps, then snaps to the exact value. Start shows the starting value without animation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GetGoldEffectController : MonoBehaviour
{
    [SerializeField] Text goldText;
    [SerializeField] int currentGold;
    [SerializeField] int nextGold;
    [SerializeField] float interval = 0.1f;
    void Start()
    {
        currentGold = Main.Sington().ChangeMoney;
        ShowGold();
    }

    public void ShowAddGoldEffect()
    {
        nextGold = Main.Sington().ChangeMoney;
        StartCoroutine(IE_PlayEffect());
    }

    IEnumerator IE_PlayEffect()
    {
        while (true)
        {
            // From 100 to 125 the label shows 110, then 120, then 125. If the target is lower than
            // the current value, it jumps straight there.
            currentGold = currentGold + 10;
            if (currentGold < nextGold)
            {
                ShowGold();
                yield return new WaitForSeconds(interval);
                continue;
            }
            currentGold = nextGold;
            ShowGold();
            break;
        }
    }

    void ShowGold()
    {
        goldText.text = currentGold.ToString();
    }
}
