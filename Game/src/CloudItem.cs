/*
 * Animates a cloud: it scrolls left to local x -800 at a fixed speed and restarts from its start
 * position forever, while it grows from zero to the given scale over 5 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class CloudItem : MonoBehaviour
{
    private float playAniTime = 5f;
    private float moveTime = 360f;
    private float speed = 5f;

    public void SetAni(float scale)
    {
        Reset();
        PlayCloudAni(scale);
    }

    void Reset()
    {
        // Killing the earlier tweens stops repeated SetAni calls from stacking moves.
        transform.DOKill(false);
        transform.localScale = Vector3.zero;
    }

    void PlayCloudAni(float scale)
    {
        // The duration is distance divided by speed. For example, starting at x=200 gives
        // (200+800)/5 = 200 s.
        var moveTimes = (transform.localPosition.x + 800) / speed;
        transform.DOLocalMoveX(-800, moveTimes, false).SetLoops(-1, LoopType.Restart);
        transform.DOScale(scale, playAniTime).SetEase(Ease.InOutQuart);
    }
}
