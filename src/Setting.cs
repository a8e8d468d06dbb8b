/*
 * Settings panel that slides in to y 0 and out to y 750. Each time it opens, its toggles are
 * loaded from the saved profile.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Setting : MonoBehaviour {
    public RectTransform transform;

    public Toggle ToggleMusic;
    public Toggle ToggleSound;

	// Use this for initialization
	void Start () {
	}
	
	public void OnVisible(){
        transform.DOLocalMoveY(0,0.2f);
        // Refreshed on every open, so the toggles match the profile even after changes made
        // elsewhere.
        ToggleMusic.isOn = Singleton<Profile>.Instance.MusicOn;
        ToggleSound.isOn = Singleton<Profile>.Instance.SoundOn;
    }
    public void OnInvisible(){
        transform.DOLocalMoveY(750,0.2f).OnComplete(delegate {
            gameObject.SetActive(false);
        });
    }

    public void Close(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
        // Closing goes through GUIManager's own setting reference rather than this instance.
        Singleton<GUIManager>.Instance.setting.OnInvisible();
    }
}
