using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Normal or hard mode. Hard mode opens once the last normal target is reached; a change of mode
/// switches the ground, the sky and the music.
/// </summary>
public class ModeSelectPanelController : ViewPanel
{
    [SerializeField]
    private Button normalBtn;
    [SerializeField]
    private Button hardBtn;
    [SerializeField]
    private GameObject hardLockObj;
    public Action changeModeAction;

    public override void Init()
    {
        normalBtn.onClick.AddListener(() => { SelectMode(0); });
        hardBtn.onClick.AddListener(() => { SelectMode(1); });
        SoundManager.Get().PlayBGM();
    }

    void OnEnable()
    {
        GameDataEditor.GDEUserDataData user = Main.Sington().GetUserData();
        if (user.currentModeId == 0 && Main.Sington().NowTarget >= Main.Sington().GetTargetNumber() - 1)
        {
            user.isHardModeUnlock = true;
        }
        hardBtn.interactable = user.isHardModeUnlock;
        hardLockObj.SetActive(!user.isHardModeUnlock);
    }

    void SelectMode(int modeId)
    {
        if (Main.Sington().GetUserData().currentModeId == modeId)
        {
            return;
        }
        Main.Sington().GetUserData().currentModeId = modeId;
        SoundManager.Get().PlayBGM();
        if (changeModeAction != null)
        {
            changeModeAction();
        }
    }
}
