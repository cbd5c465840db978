using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A frame animation of a UI image: StartPlay shows it, steps through the frames and hides it.
/// </summary>
public class UiAnimation : MonoBehaviour
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private Sprite[] frames;
    [SerializeField]
    private float frameTime = 0.05f;

    public void StartPlay()
    {
        gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(IE_Play());
    }

    IEnumerator IE_Play()
    {
        for (int i = 0; i < frames.Length; i++)
        {
            image.sprite = frames[i];
            yield return new WaitForSeconds(frameTime);
        }
        gameObject.SetActive(false);
    }
}
