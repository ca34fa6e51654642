/*
 * Plays one-shot effects and mutes or unmutes the effect and music sources. Their starting state
 * comes from GameManager's sound and music settings in Start.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    public AudioClip clickSound;
    [SerializeField] private AudioSource sfxSource;
    [SerializeField] private AudioSource musicSource;

    private void Start()
    {
        SetActiveSfx(GameManager.Ins.IsSoundOn);
        SetActiveMusic(GameManager.Ins.IsMusicOn);
    }

    public void PlayEffectSound(AudioClip clip)
    {
        // The sound setting is checked on every call, so a clip is skipped when sound is off even
        // if the source is unmuted.
        if (!GameManager.Ins.IsSoundOn) return;
        sfxSource.PlayOneShot(clip);
    }

    public void SetActiveSfx(bool isOn)
    {
        sfxSource.mute = !isOn;
    }

    public void SetActiveMusic(bool isOn)
    {
        musicSource.mute = !isOn;
    }
}
