/*
 * Animates a distance sign into a given local position. It activates, stops earlier tweens, and
 * drops in from 300 units above while shifted 30 units right. It then squashes vertically and,
 * when the distance was beaten, drops the crown into place. ShowSign and HideSign both reset
 * first, so each show starts with the crown hidden at height 500.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TargetSignController : MonoBehaviour {

    [SerializeField] Sprite[] signSprites;
    [SerializeField] Image signImage;
    [SerializeField] Transform crownTransform;
    [SerializeField] Text distanceText;
    [SerializeField] float signMoveTime = 0.2f;
    [SerializeField] float signScaleTime = 0.2f;
    [SerializeField] float crownMoveTime = 0.2f;

    public void ShowSign(Vector3 pos, int distance, bool hasOver = false)
    {
        Show();
        Reset();
        signImage.sprite = hasOver ? signSprites [1] : signSprites [0];
        distanceText.text = string.Format("{0}m", distance);
        transform.localPosition = new Vector3(pos.x + 30 , pos.y + 300, 0);
        Sequence seq = DOTween.Sequence();
        var tween1 = transform.DOLocalMoveY(pos.y, signMoveTime);
        // Two yoyo loops squash to 0.75 and back, so the sign is at its normal scale again before
        // the crown appears.
        var tween2 = transform.DOScaleY(0.75f, signScaleTime).SetEase(Ease.InSine).SetLoops(2, LoopType.Yoyo).OnComplete(() =>
            {
                if (hasOver)
                {
                    crownTransform.gameObject.SetActive(true);
                    crownTransform.DOLocalMoveY(272, crownMoveTime);
                }
            });
        seq.Append(tween1);
        seq.Append(tween2);
        seq.Play();
    }

    void Show()
    {
        gameObject.SetActive(true);
    }

    public void HideSign()
    {
        Reset();
        gameObject.SetActive(false);
    }

    void Reset()
    {
        crownTransform.localPosition = new Vector3(0, 500, 0);
        crownTransform.gameObject.SetActive(false);
        DOTween.Kill(transform);
        DOTween.Kill(crownTransform);
    }
}
