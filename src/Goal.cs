/*
 * A trigger on one side's goal. Any collider entering during GamePlay scores for the opposite
 * team, so the Left goal credits the right team.
 */
using UnityEngine;

public class Goal : MonoBehaviour {
    public Team team;
    void OnTriggerEnter2D(Collider2D col){
        if(Singleton<GameManager>.Instance.gamestate != GameState.GamePlay) return;
        Debug.Log("Goal");
        if(team == Team.Left){
            Singleton<GameManager>.Instance.RightTeamGoal();
        }else{
            Singleton<GameManager>.Instance.LeftTeamGoal();
        }
    }
}
