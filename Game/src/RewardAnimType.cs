using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A reward flying to its place on screen (the money counter for Money), then calling back.
/// </summary>
public class RewardAnimType : MonoBehaviour
{
    public FinalPosition.PositionType positionType;
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text infoText;
    [SerializeField]
    private Transform target;
    [SerializeField]
    private float duration = 0.6f;

    /// <summary>
    /// Plays the animation of the given place; with none for it, calls back at once.
    /// </summary>
    public static void PlayRewardAnim(List<RewardAnimType> types, FinalPosition.PositionType position, Sprite sprite, string text, Action done)
    {
        RewardAnimType anim = types.Find(t => t != null && t.positionType == position);
        if (anim == null)
        {
            done();
            return;
        }
        anim.Play(sprite, text, done);
    }

    void Play(Sprite sprite, string text, Action done)
    {
        icon.sprite = sprite;
        infoText.text = text;
        transform.localPosition = Vector3.zero;
        gameObject.SetActive(true);
        transform.DOMove(target.position, duration).SetUpdate(true).OnComplete(() =>
        {
            gameObject.SetActive(false);
            done();
        });
    }
}
