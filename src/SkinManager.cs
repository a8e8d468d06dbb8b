/*
 * Holds the skin pools for each team and role. Characters call RandomSkin on Start and on every
 * Reset to get a fresh look.
 */
using UnityEngine;

public class SkinManager : Singleton<SkinManager> {

    [Header("Left Team")]
    public Skin[] strikersL;
    public Skin[] goalkeepersL;

    [Header("Right Team")]
    public Skin[] strikersR;
    public Skin[] goalkeepersR;

    void Awake(){
    }

    public Skin RandomSkin(Role role,Team team){
        // This default is returned for any role other than Striker or Goalkeeper, so strikersL
        // must have at least one entry.
        Skin skin = strikersL[0];

        if(role == Role.Striker){
            if(team == Team.Left){
                // The int Range excludes the upper bound, so every index in the pool can be
                // picked. An empty pool would fail here.
                skin = strikersL[Random.Range(0,strikersL.Length)];
            }else{
                skin = strikersR[Random.Range(0,strikersR.Length)];
            }
        }else if(role == Role.Goalkeeper){
            if(team == Team.Left){
                skin = goalkeepersL[Random.Range(0,goalkeepersL.Length)];
            }else{
                skin = goalkeepersR[Random.Range(0,goalkeepersR.Length)];
            }
        }

        return skin;
    }
}
