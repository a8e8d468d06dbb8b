/*
 * Reports match starts, button taps and finished matches to the analytics service as custom
 * events. Awake assigns OnLevelCompleted to GameManager's static onLevelCompleted, replacing any
 * earlier handler, so completions are reported only once this component has woken, with the score
 * as left-right, e.g. 3-1.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System.Collections.Generic;

/// <summary>
/// Sends the game's events to the analytics service: match start, button taps and match end.
/// </summary>
public class UnityAnalytics : Singleton<UnityAnalytics> {

    void Awake(){
        GameManager.onLevelCompleted = OnLevelCompleted;
    }

    public void OnStartMatch(GameMode mode){
        Analytics.CustomEvent("StartMatch",new Dictionary<string, object>{ {"mode",mode} });
    }

    public void OnClickButton(string button){
        Analytics.CustomEvent("ClickButton",new Dictionary<string, object>{ {"button",button} });
    }

    void OnLevelCompleted(){
        GameManager gameManager = Singleton<GameManager>.Instance;
        Analytics.CustomEvent("LevelCompleted",new Dictionary<string, object>{
            {"mode",gameManager.gamemode},
            {"score",gameManager.scoreLeftTeam + "-" + gameManager.scoreRightTeam}
        });
    }
}
