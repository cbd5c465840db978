using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The batter: shows the equipped bat and plays the swing when a ball is hit.
/// </summary>
public class RoleController : MonoBehaviour
{
    private static RoleController instance;

    [SerializeField]
    private List<GameObject> bats = new List<GameObject>();
    [SerializeField]
    private Animator animator;

    public static RoleController Get()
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

    void Start()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, "PlayHitBallAni");
        NotificationCenter.DefaultCenter.AddObserver(this, "ResetGameRole");
        SetCurrentBat();
    }

    /// <summary>
    /// Shows the bat at the equipped bat's showIndex and hides the others.
    /// </summary>
    public void SetCurrentBat()
    {
        int index = Main.Sington().GetNowBatData().showIndex;
        for (int i = 0; i < bats.Count; i++)
        {
            bats[i].SetActive(i == index);
        }
    }

    void PlayHitBallAni()
    {
        animator.SetTrigger("hit");
    }

    void ResetGameRole()
    {
        animator.SetTrigger("idle");
        SetCurrentBat();
    }
}
