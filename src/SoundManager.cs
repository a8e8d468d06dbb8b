using UnityEngine;

public enum SoundType{
    Music,Click,Jump,Goal,GameOver
}

/// <summary>
/// Plays the music and the sound effects, each only while the profile has it on.
/// </summary>
public class SoundManager : MonoBehaviour {
    public static SoundManager Instance;

    public AudioSource music;
    public AudioSource sfx;
    // One clip a SoundType, in its order.
    public AudioClip[] clips;

    void Awake(){
        Instance = this;
    }

    public void PlaySfx(SoundType type){
        if(!Singleton<Profile>.Instance.SoundOn) return;
        sfx.PlayOneShot(clips[(int)type]);
    }

    public void PlayMusic(SoundType type,bool loop){
        if(!Singleton<Profile>.Instance.MusicOn) return;
        music.clip = clips[(int)type];
        music.loop = loop;
        music.Play();
    }

    public void StopMusic(){
        music.Stop();
    }
}
