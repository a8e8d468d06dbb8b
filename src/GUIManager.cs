/*
 * Switches the screen between the main menu and the HUD, each shown by hiding the other, and opens
 * or closes the pause, settings, game-over and sign-up panels; Program.BuildScene fills every
 * field.
 */
using UnityEngine;

/// <summary>
/// Shows and hides the menu, the HUD and the panels.
/// </summary>
public class GUIManager : Singleton<GUIManager> {
    public MainMenu mainMenu;
    public GameHud gamehud;
    public Pause pause;
    public Setting setting;
    public GameOver gameOver;
    public GameObject signUp;

    public void ShowMainMenu(){
        mainMenu.gameObject.SetActive(true);
        gamehud.gameObject.SetActive(false);
    }

    public void ShowGameHud(){
        gamehud.gameObject.SetActive(true);
        mainMenu.gameObject.SetActive(false);
    }

    public void ShowPause(bool visible){
        if(visible){
            pause.gameObject.SetActive(true);
            pause.OnVisible();
        }else{
            // Hiding leaves the panel object active here and only calls OnInvisible, whereas
            // showing activates it first so its components have woken before OnVisible runs.
            pause.OnInvisible();
        }
    }

    public void ShowSetting(bool visible){
        if(visible){
            setting.gameObject.SetActive(true);
            setting.OnVisible();
        }else{
            setting.OnInvisible();
        }
    }

    public void ShowGameOver(Team teamWin){
        gameOver.gameObject.SetActive(true);
        gameOver.FadeIn(teamWin);
    }

    public void ShowSignUp(bool visible){
        signUp.SetActive(visible);
    }
}
