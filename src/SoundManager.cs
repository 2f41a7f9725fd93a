using UnityEngine;

/// <summary>
/// The road level's sound, on the "sound" and "music" preferences Settings and SoundPlayer use
/// (1 on, default on).
/// </summary>
public class SoundManager : Singleton<SoundManager> {
    [SerializeField]
    private AudioSource musicSource;
    [SerializeField]
    private AudioSource sfxSource;
    [SerializeField]
    private AudioClip coinClip;

    public bool SFX {
        get {
            return PlayerPrefs.GetInt("sound", 1) == 1;
        }
    }

    public bool Music {
        get {
            return PlayerPrefs.GetInt("music", 1) == 1;
        }
    }

    private void Start() {
        if(Music) {
            musicSource.Play();
        }
    }

    public void ToggleSFX() {
        PlayerPrefs.SetInt("sound", SFX ? 0 : 1);
        UIManager.Instance.SetSFX(SFX);
    }

    public void ToggleMusic() {
        PlayerPrefs.SetInt("music", Music ? 0 : 1);
        UIManager.Instance.SetMusic(Music);
        if(Music) {
            musicSource.Play();
        }
        else {
            musicSource.Stop();
        }
    }

    public void Coin() {
        if(SFX) {
            sfxSource.PlayOneShot(coinClip);
        }
    }
}
