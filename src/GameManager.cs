/*
 * Runs the match. A state machine in ChangeGameState opens menus, starts play and reacts to out of
 * bounds. Play and Reball spawn a random ball, goals and background and reset every player. Goals
 * add score, slow time to 0.2 and play a banner whose end calls Reball. Update reads the keyboard
 * and ends the game at five goals. Several paths set gamestate directly instead of going through
 * ChangeGameState.
 */
using UnityEngine;
using System.Collections;

public class GameManager : Singleton<GameManager> {
    /// <summary>
    /// Checked only in Update during GamePlay, so the fifth goal's banner and respawn play out
    /// before GameOver fires.
    /// </summary>
    private const int SCORE_WIN = 5;

    public delegate void OnLevelCompleted();
    /// <summary>
    /// Invoked from DelayGameOver after the result panel is shown.
    /// </summary>
    public static OnLevelCompleted onLevelCompleted;

    public Character goalkeeperL;
    public Character strikerL;
    public Character goalkeeperR;
    public Character strikerR;

    public Ball currentBall;

    public int scoreLeftTeam;
    public int scoreRightTeam;
    public bool gameStart;
    public float timeReGoal = 0.5f;
    public GameMode gamemode;
    public GameState gamestate;
    public Transform ballPos;

    [Header("Balls")]
    public GameObject[] balls;

    [Header("Goals")]
    public GameObject goalL1;
    public GameObject goalL2;
    public GameObject goalR1;
    public GameObject goalR2;

    [Header("Backgrounds")]
    public SpriteRenderer background;
    public SpriteRenderer ground;
    public Sprite[] listBackground;
    public Sprite[] listGround;

    public Vector3 ballPosition{
        get{ return ballPos.position;}
    }

    
    void Awake(){
        // The profile loads before anything else runs. The match starts hidden and without a ball.
        Singleton<Profile>.Instance.Load ();
        SetObjectsVisible(false);
        currentBall = null;
    }

    void Start(){
        ChangeGameState(GameState.MainMenu);
        SoundManager.Instance.PlayMusic(SoundType.Music,true);
    }

    [ContextMenu("Clear Data")]
    public void ClearData(){
        PlayerPrefs.DeleteAll();
    }

    /// <summary>
    /// Passing true always spawns a new ball, so callers destroy the old one first, as Play and
    /// Reball do.
    /// </summary>
    public void SetObjectsVisible(bool visible){
        goalkeeperL.gameObject.SetActive(visible);
        strikerL.gameObject.SetActive(visible);
        goalkeeperR.gameObject.SetActive(visible);
        strikerR.gameObject.SetActive(visible);


        if(visible){
            GameObject ball = Instantiate(balls[Random.Range(0,balls.Length)],ballPosition,Quaternion.identity) as GameObject;
            currentBall = ball.GetComponent<Ball>();
            RandomGoal();
            RandomBackground();
        }else{
            DestroyBall();
        }
    }

    void RandomGoal(){
        goalL1.SetActive(false);
        goalL2.SetActive(false);
        goalR1.SetActive(false);
        goalR2.SetActive(false);

        // Random.Range(0,20) returns 0 to 19, so each goal set has a 50% chance. The left and
        // right goals always switch as a pair.
        if(Random.Range(0,20) < 10){
            goalL1.SetActive(true);
            goalR1.SetActive(true);
        }else{
            goalL2.SetActive(true);
            goalR2.SetActive(true);
        }
    }

    void RandomBackground(){
        // Each sprite is rolled on its own, using only index 0 or 1, so both lists need at least
        // two entries.
        background.sprite = listBackground[Random.Range(0,20) < 10 ? 0 : 1];
        ground.sprite = listGround[Random.Range(0,20) < 10 ? 0 : 1];
    }

    public void ResetAllObjects(){
        // This guard makes resets after game over no-ops. It is why Play sets gamestate before
        // calling this.
        if(gamestate == GameState.GameOver) return;

        gameStart = true;
        // Undoes the 0.2 slow motion set by a goal or out of bounds.
        Time.timeScale = 1;
        goalkeeperL.Reset();
        strikerL.Reset();
        goalkeeperR.Reset();
        strikerR.Reset();
        currentBall.Reset();
    }

    void DestroyBall(){
        if(currentBall == null) return;
        Debug.Log("DestroyBall");
        Destroy(currentBall.gameObject);
        currentBall = null;
    }

    public void Rematch(){
        Play(gamemode);
    }

    public void Play(GameMode mode = GameMode.OnePlayer){
        // Set directly, without ChangeGameState, so a rematch from GameOver passes the reset guard
        // below. gamemode is stored afterwards for Rematch to reuse.
        gamestate = GameState.GamePlay;
        gameStart = true;
        scoreLeftTeam = 0;
        scoreRightTeam = 0;
        DestroyBall();

        SetObjectsVisible(true);
        ResetAllObjects();

        gamemode = mode;

        Singleton<GUIManager>.Instance.gamehud.SetButtonVisible(mode);

        // One-player mode makes the left side AI and leaves the right side to the human.
        if(mode == GameMode.OnePlayer){
            strikerL.isAI = true;
            goalkeeperL.isAI = true;
        }else{
            strikerL.isAI = false;
            goalkeeperL.isAI = false;
        }

        UpdateScore();
        Plugin.AdsManager.Instance.ShowInterstitialWithCount();
    }

    public void Resume(){
        gamestate = GameState.GamePlay;
    }

    public void LeftTeamJump(){
        goalkeeperL.Jump();
        strikerL.Jump();
    }

    public void RightTeamJump(){
        goalkeeperR.Jump();
        strikerR.Jump();
    }

    //Scoreboard
    public void RightTeamGoal(){
        SoundManager.Instance.PlaySfx(SoundType.Goal);
        gameStart = false;
        scoreRightTeam ++;   
        Time.timeScale = 0.2f;
        UpdateScore();
        ChangeGameState(GameState.Goal);
        Singleton<GUIManager>.Instance.gamehud.OnTextVisible(GameHud.TextAnimation.Goal);
        Plugin.AdsManager.Instance.ShowInterstitialWithCount();
    }

    public void LeftTeamGoal(){
        SoundManager.Instance.PlaySfx(SoundType.Goal);
        gameStart = false;
        scoreLeftTeam ++;
        Time.timeScale = 0.2f;
        UpdateScore();
        ChangeGameState(GameState.Goal);
        // Uses the default Goal banner.
        Singleton<GUIManager>.Instance.gamehud.OnTextVisible();
        Plugin.AdsManager.Instance.ShowInterstitialWithCount();
    }

    public void UpdateScore(){
        Singleton<GUIManager>.Instance.gamehud.txtLeftScore.text = scoreLeftTeam.ToString();
        Singleton<GUIManager>.Instance.gamehud.txtRightScore.text = scoreRightTeam.ToString();
    }

    public void DelayReGoal(){
        // Invoke runs on scaled time, so the delay stretches while timeScale is 0.2.
        Invoke("Reball",timeReGoal);
    }

    void Update(){
        // Q jumps the left team; W or Up jumps the right team. The win check also waits for
        // GamePlay, e.g. score 5 → Goal → banner → Reball → GamePlay → GameOver.
        if(gamestate != GameState.GamePlay) return;

        if(Input.GetKeyDown(KeyCode.Q)){
            LeftTeamJump();
        }

        if(Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow)){
            RightTeamJump();
        }
        if(scoreLeftTeam >= SCORE_WIN){
            GameOver(Team.Left);
        }else if(scoreRightTeam >= SCORE_WIN){
            GameOver(Team.Right);
        }
    }
    
    public void GameOver(Team teamWin){
        // Set first so that a pending Reball or reset does nothing afterwards.
        gamestate = GameState.GameOver;
        StartCoroutine(DelayGameOver(teamWin));
        SoundManager.Instance.PlaySfx(SoundType.GameOver);
    }

    IEnumerator DelayGameOver(Team teamWin){
        // Scaled time. By this point Reball has restored timeScale to 1.
        yield return new WaitForSeconds(0.3f);
        Singleton<GUIManager>.Instance.ShowGameOver(teamWin);
        onLevelCompleted();
    }

    /// <summary>
    /// Unlike a goal, this adds no score and requests no ad.
    /// </summary>
    public void OutOfBound(){
        Debug.Log ("OutOfBound");
        Time.timeScale = 0.2f;
        gameStart = false;
        // The banner's tween end calls Reball, as after a goal.
        Singleton<GUIManager>.Instance.gamehud.OnTextVisible(GameHud.TextAnimation.OutOfBound);
    }

    public void Reball(){
        if(gamestate == GameState.GameOver) return;
        // Returns to play without ChangeGameState, so Play's score reset and ad are skipped.
        gamestate = GameState.GamePlay;
        gameStart = true;   
        DestroyBall();
        SetObjectsVisible(true);
        ResetAllObjects();
    }

    /// <summary>
    /// Takes the mode only for the GamePlay branch, which shows the HUD and then calls Play.
    /// </summary>
    public void ChangeGameState(GameState state, GameMode mode = GameMode.OnePlayer){
        // Repeats of the current state are ignored.
        if(state == gamestate) return;

        gamestate = state;

        switch(gamestate){
            case GameState.GamePlay:
                Singleton<GUIManager>.Instance.ShowGameHud();
                Play(mode);
                break;
            case GameState.MainMenu:
                SetObjectsVisible(false);
                Singleton<GUIManager>.Instance.ShowMainMenu();
                break;
            case GameState.Pause:
                Singleton<GUIManager>.Instance.ShowPause(true);
                break;
            // Goal and GameOver only record the state; their callers do the rest.
            case GameState.GameOver:
                break;
            case GameState.Goal:
                break;
            case GameState.OutOfBound:
                OutOfBound();
                break;
        }
    }
}
