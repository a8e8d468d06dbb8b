/*
 * Game-over panel. FadeIn shows the winner's image and slides the panel to y 0; FadeOut slides it
 * to 700. Main menu hides the players and ball before showing the menu, and rematch replays in the
 * last mode.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameOver : MonoBehaviour {
    public RectTransform thisTransform;
    public Image leftWin;
    public Image rightWin;

    public void BtnMainMenu(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
        FadeOut();
        Singleton<GameManager>.Instance.SetObjectsVisible(false);
        Singleton<GUIManager>.Instance.ShowMainMenu();
    }

    public void BtnRematch(){
        SoundManager.Instance.PlaySfx(SoundType.Click);
        FadeOut();
        Singleton<GameManager>.Instance.Rematch();
    }

    public void FadeIn(Team teamWin){
        if(teamWin == Team.Left){
            leftWin.gameObject.SetActive(true);
            rightWin.gameObject.SetActive(false);
        }else{
            leftWin.gameObject.SetActive(false);
            rightWin.gameObject.SetActive(true);
        }

        thisTransform.DOLocalMoveY(0,0.2f);
         // Puts time back at normal speed while the panel is up.
         Time.timeScale = 1;
    }

    public void FadeOut(){
        thisTransform.DOLocalMoveY(700,0.2f);
    }
}
