/*
 * Keeps a saved sound on/off setting that drives the global listener volume, and plays one of
 * three clips through a single shared AudioSource.
 */
using UnityEngine;

public class SoundPlayer : MonoBehaviour
{
    public AudioClip buttonClick;
    public AudioClip errorSound;
    public AudioClip nextLevelSound;
    const string keyMusic = Utilidades.prefix + "music";
    public AudioSource _sound;
    int _musicState;

    void Awake()
    {
        // Defaults to 1 (sound on) when nothing has been saved yet.
        _musicState = PlayerPrefs.GetInt(keyMusic, 1);
        SetSound();
    }

    /// <summary>
    /// Any value other than 1 counts as off, and the state is written back, so the stored value is
    /// always 0 or 1 after this runs.
    /// </summary>
    void SetSound()
    {
        if(_musicState == 1)
        {
            AudioListener.volume = 1;
            PlayerPrefs.SetInt(keyMusic, 1);
        }
        else
        {
            AudioListener.volume = 0;
            PlayerPrefs.SetInt(keyMusic, 0);
        }
    }

    public void OnSoundButtonClick()
    {
        if(_musicState == 1)
        {
            _musicState = 0;
            SetSound();
        }
        else
        {
            _musicState = 1;
            SetSound();
        }
    }

    /// <summary>
    /// Play restarts the shared source with the new clip, cutting off any effect that was already
    /// playing.
    /// </summary>
    public void PlayButtonClick()
    {
        _sound.clip = buttonClick;
        _sound.Play();
    }

    public void PlayError(){
        _sound.clip = errorSound;
        _sound.Play();
    }

    public void PlayWin(){
        _sound.clip = nextLevelSound;
        _sound.Play();
    }
}
