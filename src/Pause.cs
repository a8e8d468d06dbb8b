/*
 * Pause panel, which slides in to y 0 and out to y 750, then deactivates itself. Resume, main menu
 * and rematch each hide the panel before acting.
 */
using UnityEngine;
using DG.Tweening;

public class Pause : MonoBehaviour {
    /// <summary>
    /// This field hides the inherited transform and must point at the panel's RectTransform.
    /// </summary>
    public RectTransform transform;

    public void BtnResume(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
        OnInvisible();
        // Sets GamePlay directly, so Play is not rerun and the score is kept.
        Singleton<GameManager>.Instance.Resume();
    }

    public void BtnMainMenu(){
        // Hides the players and destroys the ball before the menu appears.
        Singleton<GameManager>.Instance.SetObjectsVisible(false);
        SoundManager.Instance.PlaySfx(SoundType.Click);
        OnInvisible();
        Singleton<GUIManager>.Instance.ShowMainMenu();
    }

    public void BtnRematch(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
        OnInvisible();
        Singleton<GameManager>.Instance.Rematch();
    }

    public void OnVisible(){
        transform.DOLocalMoveY(0,0.2f);
    }
    public void OnInvisible(){
        transform.DOLocalMoveY(750,0.2f).OnComplete(delegate {
            gameObject.SetActive(false);
        });
    }
}
