/*
 * Acts as a singleton front for MasterAudio, set by the first Awake. It plays the hit sound named
 * by the current bat's data and switches the background playlist by mode, where 0 is normal and
 * any other value is hard. It also plays and stops named sounds and mutes or restores the mixer
 * and music volumes through PersistentAudioSettings.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
public class SoundManager : MonoBehaviour {

    private static SoundManager instance;

    public static SoundManager Get()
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
	public void PlayHitBallSound() {
		// The sound name comes from GetNowBatData, so changing the current bat changes the hit
		// sound.
		string playSound = Main.Sington().GetNowBatData().playSound;
		MasterAudio.PlaySound (playSound);
	}

    public void PlayBGM()
    {
        int mode = Main.Sington().GetUserData().currentModeId;
        if(mode == 0)
        {
            //在普通模式下
            MasterAudio.StopAllPlaylists();
            MasterAudio.StartPlaylist("NormalBG");
        }
        else
        {
            //在困难模式下
            MasterAudio.StopAllPlaylists();
            MasterAudio.StartPlaylist("HardBG");
        }
    }

    public void PlaySound(string soundName)
    {
        MasterAudio.PlaySound(soundName);
    }

    public void StopSound(string soundName)
    {
        MasterAudio.StopAllOfSound(soundName);
    }

    public void SwitchSound(bool close)
    {
        if(close)
        {
            // Both volumes are set together, to 0 here or to 1 in the other branch.
            PersistentAudioSettings.MixerVolume = 0;
            PersistentAudioSettings.MusicVolume = 0;
        }
        else
        {
            PersistentAudioSettings.MixerVolume = 1;
            PersistentAudioSettings.MusicVolume = 1;
        }
    }

    public bool hasOpenMusic()
    {
        // Returns true exactly when the music volume is 0, which is the value SwitchSound(true)
        // sets.
        return PersistentAudioSettings.MusicVolume == 0;
    }
}
