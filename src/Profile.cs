/*
 * Holds the music, sound and ad-removal switches, which Load reads from and Save writes to
 * PlayerPrefs as 1 or 0; missing keys load as music and sound on, ads kept. GetUsername gives an
 * empty string when none is saved.
 */
using UnityEngine;

/// <summary>
/// The player's saved settings and ad status, kept in PlayerPrefs.
/// </summary>
public class Profile : Singleton<Profile> {
    public bool MusicOn = true;
    public bool SoundOn = true;
    public bool RemoveAds = false;

    public void Load(){
        MusicOn = PlayerPrefs.GetInt("MusicOn",1) == 1;
        SoundOn = PlayerPrefs.GetInt("SoundOn",1) == 1;
        RemoveAds = PlayerPrefs.GetInt("RemoveAds",0) == 1;
    }

    public void Save(){
        PlayerPrefs.SetInt("MusicOn",MusicOn ? 1 : 0);
        PlayerPrefs.SetInt("SoundOn",SoundOn ? 1 : 0);
        PlayerPrefs.SetInt("RemoveAds",RemoveAds ? 1 : 0);
        PlayerPrefs.Save();
    }

    public string GetUsername(){
        return PlayerPrefs.GetString("Username",string.Empty);
    }
}
