/*
 * In-match HUD. It shows jump buttons per mode and forwards button presses to GameManager, but
 * only during GamePlay. It also plays the goal or out-of-bounds banner, and the banner's end
 * triggers the next kickoff.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GameHud : MonoBehaviour {
    public GameObject btnLeft;
    public GameObject btnRight;
    public Text txtLeftScore;
    public Text txtRightScore;

    [Header("Text Animation")]
    public RectTransform textAnim;
    public Transform goal;
    public Transform outOfBound;

    public enum TextAnimation{
        Goal,OutOfBound
    }

    /// <summary>
    /// In one-player mode the left team is AI (see GameManager.Play), so only the right button is
    /// shown.
    /// </summary>
    public void SetButtonVisible(GameMode mode = GameMode.OnePlayer){
        if(mode == GameMode.OnePlayer){
            btnLeft.SetActive(false);
            btnRight.SetActive(true);
        }else{
            btnLeft.SetActive(true);
            btnRight.SetActive(true);
        }
    }

    public void BtnLeft(){
        if(Singleton<GameManager>.Instance.gamestate != GameState.GamePlay) return;
        SoundManager.Instance.PlaySfx(SoundType.Jump);
        Singleton<GameManager>.Instance.LeftTeamJump ();
    }

    public void BtnRight(){
        if(Singleton<GameManager>.Instance.gamestate != GameState.GamePlay) return;
        SoundManager.Instance.PlaySfx(SoundType.Jump);
        Singleton<GameManager>.Instance.RightTeamJump ();
    }

    public void BtnPause(){
        if(Singleton<GameManager>.Instance.gamestate != GameState.GamePlay) return;
        SoundManager.Instance.PlaySfx(SoundType.Click);
        Singleton<GameManager>.Instance.ChangeGameState (GameState.Pause);
        // Pausing first changes state, which opens the pause panel, and then requests an
        // interstitial ad.
        Plugin.AdsManager.Instance.ShowInterstitial();
    }

    public void OnTextVisible(TextAnimation type = TextAnimation.Goal){
        if(type == TextAnimation.Goal){
            goal.gameObject.SetActive(true);
            outOfBound.gameObject.SetActive(false);
        }else{
            goal.gameObject.SetActive(false);
            outOfBound.gameObject.SetActive(true);
        }

        // The banner moves to y 50 in 0.1s, holds there for 0.2s (same target), then exits to y
        // 600 in 0.1s.
        Sequence seq = DOTween.Sequence();
        seq.Append(textAnim.DOLocalMoveY(50,0.1f));
        seq.Append(textAnim.DOLocalMoveY(50,0.2f));
        // Append returns the sequence, so OnComplete fires after the whole banner, not after one
        // step. This Reball is the only thing that restarts play after a goal or out of bounds.
        seq.Append(textAnim.DOLocalMoveY(600,0.1f)).OnComplete(delegate {
            Singleton<GameManager>.Instance.Reball();
        });
    }
}
