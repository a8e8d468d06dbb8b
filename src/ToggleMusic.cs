/*
 * Toggle handlers that store the music and sound preferences in the profile and save them right
 * away. The music handler also starts the looping music or stops it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleMusic : MonoBehaviour {

    public void OnMusicChanged(bool value){
        Debug.Log ("OnMusicChanged " + value);
        Singleton<Profile>.Instance.MusicOn = value;
        Singleton<Profile>.Instance.Save ();
        if (value) {
            SoundManager.Instance.PlayMusic(SoundType.Music,true);
        } else {
            SoundManager.Instance.StopMusic();
        }
    }

    /// <summary>
    /// Only stores the flag; nothing is played or stopped here.
    /// </summary>
    public void OnSoundChanged(bool value){
        Debug.Log ("OnSoundChanged " + value);
        Singleton<Profile>.Instance.SoundOn = value;
        Singleton<Profile>.Instance.Save ();
    }
}
