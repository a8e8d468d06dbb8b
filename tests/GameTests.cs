/*
 * Drives the game with text commands given to Program.Run and checks the returned status line,
 * object flags and velocities, and the console text written by the stub sound, link and log
 * classes. Each test instance starts from an empty settings file and an unpaid store. Restart then
 * rebuilds the scene and runs one frame before any step. All console output goes into one
 * StringWriter that persists across restarts, and Printed drains it, so each check sees only what
 * came after the last drain.
 */
using System;
using System.IO;
using IAPGame;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the scene that the host builds through the host's commands, one test a job, then the
/// rules the jobs rest on.
/// </summary>
public class GameTests {
    /// <summary>
    /// Holds all console output until Printed clears it; Restart points Console at it again after
    /// each rebuild.
    /// </summary>
    private StringWriter m_Output = new StringWriter();
    /// <summary>
    /// Set by Restart only after the scene is built and one frame has run, so it must be re-read
    /// after every Restart.
    /// </summary>
    private GameManager m_Game;

    /// <summary>
    /// DeleteAll runs before Restart so the scene is built from default settings rather than
    /// toggles or RemoveAds left by an earlier test. paid is reset because the purchase and restore
    /// tests set it to true.
    /// </summary>
    public GameTests(){
        PlayerPrefs.DeleteAll();
        SingletonTemplate<IAPController>.Instance.paid = false;
        Restart();
    }

    /// <summary>
    /// Order matters: SetOut must come before BuildScene so start-up output such as the looping
    /// music lands in m_Output, and the one Engine.Frame runs before m_Game is read and before any
    /// test checks.
    /// </summary>
    void Restart(){
        Engine.Clear();
        Console.SetOut(m_Output);
        Program.BuildScene();
        Engine.Frame();
        m_Game = Singleton<GameManager>.Instance;
    }

    /// <summary>
    /// Feeds the lines to Program.Run in order and returns only the last status string, or null if
    /// given no lines. The tests use taps as Panel.Button, "wait" with seconds, "goal" Left or
    /// Right, "ball" with x, "land" and "key".
    /// </summary>
    string Run(params string[] lines){
        string status = null;
        foreach(string line in lines){
            status = Program.Run(line);
        }
        return status;
    }

    // What the game printed since the last call.
    string Printed(){
        // Reading and clearing the same buffer means a second call returns an empty string. The
        // tests call Printed() and discard the result just to drop earlier output.
        string printed = m_Output.ToString();
        m_Output.GetStringBuilder().Clear();
        return printed;
    }

    /// <summary>
    /// Scores five goals into one side, waiting 2.5 s after each for the kickoff, then one second
    /// more. Five goals into Right end the match at 5-0 for the left team.
    /// </summary>
    void WinMatch(string mode,string goal){
        Run("MainMenu.Btn" + mode);
        for(int i = 0; i < 5; i++){
            Run("goal " + goal,"wait 2.5");
        }
        Run("wait 1");
    }

    /// <summary>
    /// Builds a turn of d degrees about z as (0, 0, sin(d/2), cos(d/2)), since d*PI/360 is half the
    /// angle in radians. For 30 this gives z≈0.259 and w≈0.966, which the stub's eulerAngles reads
    /// back as 30; 330 reads back as 330.
    /// </summary>
    static Quaternion Turn(double degrees){
        return new Quaternion(0,0,(float)Math.Sin(degrees * Math.PI / 360),(float)Math.Cos(degrees * Math.PI / 360));
    }

    [Fact]
    public void StartShowsTheMenuPlaysMusicAndFitsTheScreen(){
        // At start the menu is the only panel and no ball exists.
        Assert.Equal("state=MainMenu mode=OnePlayer score=0-0 timeScale=1 panels=MainMenu@0 ball=none",Program.Status());
        Assert.False(m_Game.strikerR.gameObject.activeSelf);
        Assert.Contains("[sound] Music plays in a loop",Printed());
        Assert.Equal(4.5f,Camera.main.orthographicSize);
        Assert.Equal(new Vector3(2,1.5f,1),m_Game.background.transform.localScale);
        Assert.Equal(new Vector3(1,1,1),m_Game.ground.transform.localScale);
    }

    [Fact]
    public void OnePlayerMatchHasTheRightButtonAndAnAILeftTeam(){
        // Exactly one of the two goal sets is active, with the left and right goals of that set
        // matching.
        Assert.Equal("state=GamePlay mode=OnePlayer score=0-0 timeScale=1 panels=GameHud@0 ball=(0.00, 2.00)",Run("MainMenu.BtnOnePlayer"));
        Assert.False(Singleton<GUIManager>.Instance.gamehud.btnLeft.activeSelf);
        Assert.True(Singleton<GUIManager>.Instance.gamehud.btnRight.activeSelf);
        Assert.True(m_Game.goalL1.activeSelf == m_Game.goalR1.activeSelf && m_Game.goalL1.activeSelf != m_Game.goalL2.activeSelf);
        Assert.Contains("[analytics] StartMatch mode=OnePlayer",Printed());
        // The left team's motors are still off at 1.9 s and on by 2.1 s, while the right striker
        // stays idle.
        Run("wait 1.9");
        Assert.False(m_Game.strikerL.hingeJoint2D.useMotor);
        Run("wait 0.2");
        Assert.True(m_Game.strikerL.hingeJoint2D.useMotor && m_Game.goalkeeperL.hingeJoint2D.useMotor);
        Assert.False(m_Game.strikerR.hingeJoint2D.useMotor);
    }

    [Fact]
    public void TwoPlayerMatchHasBothButtonsAndNoAI(){
        Assert.Contains("state=GamePlay mode=TwoPlayer score=0-0",Run("MainMenu.BtnTwoPlayer","wait 2.1"));
        Assert.True(Singleton<GUIManager>.Instance.gamehud.btnLeft.activeSelf);
        Assert.False(m_Game.strikerL.hingeJoint2D.useMotor);
    }

    [Fact]
    public void JumpKicksTheTeamsLegsAndLiftsOnlyFromTheGround(){
        Character striker = m_Game.strikerR;
        // A tap sets motor speed 400 and adds 10 to the upward velocity; 0.25 s later the motor is
        // back at -400.
        Run("MainMenu.BtnTwoPlayer","GameHud.BtnRight");
        Assert.True(striker.hingeJoint2D.useMotor);
        Assert.Equal(400,striker.hingeJoint2D.motor.motorSpeed);
        Assert.Equal(10,striker.thisRigidbody.velocity.y);
        Run("wait 0.25");
        Assert.Equal(-400,striker.hingeJoint2D.motor.motorSpeed);
        // A second tap before any "land" leaves the velocity at 10, so lift needs the striker to
        // be grounded.
        Run("wait 0.2","GameHud.BtnRight");
        Assert.Equal(10,striker.thisRigidbody.velocity.y);
        // Each "land" grounds the players again. W and UpArrow each add 10 to the right striker
        // (10+10+10=30), while Q lifts the left striker instead.
        Run("land","key W","land","key UpArrow","land","key Q");
        Assert.Equal(30,striker.thisRigidbody.velocity.y);
        Assert.Equal(10,m_Game.strikerL.thisRigidbody.velocity.y);
        Assert.Equal(-400,m_Game.strikerL.hingeJoint2D.motor.motorSpeed);
        // While paused, neither a key nor the button adds lift, so the velocity stays at 30.
        Run("GameHud.BtnPause","land","key W","GameHud.BtnRight");
        Assert.Equal(30,striker.thisRigidbody.velocity.y);
    }

    [Fact]
    public void GroundedPlayerIsTurnedUprightAndLeavingTheGroundClearsGrounded(){
        Character striker = m_Game.strikerR;
        Run("MainMenu.BtnTwoPlayer");
        striker.transform.rotation = Turn(30);
        Engine.Frame();
        // A 30 degree tilt gives -30*FRAME, which is what AddTorque(-30) adds in one frame; at 330
        // the sign flips.
        Assert.Equal(-30 * Engine.FRAME,striker.thisRigidbody.angularVelocity,3);
        // Reset so the next frame's torque is not added on top of this one.
        striker.thisRigidbody.angularVelocity = 0;
        striker.transform.rotation = Turn(330);
        Engine.Frame();
        Assert.Equal(30 * Engine.FRAME,striker.thisRigidbody.angularVelocity,3);
        // Leaving the ground from feet[2] clears strikerR's grounded flag, so the test relies on
        // feet[2] being one of its feet.
        Program.feet[2].SendMessage("OnCollisionExit2D",new Collision2D{ gameObject = m_Game.ground.gameObject });
        Assert.False(striker.grounded);
    }

    [Fact]
    public void GoalScoresOnceThenKicksOffWithTheBallHanging(){
        Run("MainMenu.BtnOnePlayer");
        // A goal into Left counts for the right side (0-1), slows time to 0.2 and shows the
        // banner; a repeat goal in this state leaves the score unchanged.
        Assert.Contains("state=Goal mode=OnePlayer score=0-1 timeScale=0.2",Run("goal Left"));
        Assert.True(Singleton<GUIManager>.Instance.gamehud.goal.gameObject.activeSelf);
        Assert.Contains("score=0-1",Run("goal Left"));
        Printed();
        Assert.Contains("state=GamePlay mode=OnePlayer score=0-1 timeScale=1 panels=GameHud@0 ball=(0.00, 2.00)",Run("wait 2.5"));
        // Split gives two pieces for one occurrence, so exactly one DestroyBall happens per
        // kickoff.
        Assert.Equal(2,Printed().Split("DestroyBall").Length);
        // The new ball hangs kinematic at (0, 2) and is released within the next second.
        Assert.True(m_Game.currentBall.GetComponent<Rigidbody2D>().isKinematic);
        Run("wait 1");
        Assert.False(m_Game.currentBall.GetComponent<Rigidbody2D>().isKinematic);
    }

    [Fact]
    public void BallOutOfBoundsShowsTheBannerAndKicksOffOnce(){
        Run("MainMenu.BtnOnePlayer");
        Assert.Contains("state=OutOfBound",Run("ball 8"));
        Assert.True(Singleton<GUIManager>.Instance.gamehud.outOfBound.gameObject.activeSelf);
        Printed();
        Assert.Contains("state=GamePlay mode=OnePlayer score=0-0 timeScale=1 panels=GameHud@0 ball=(0.00, 2.00)",Run("wait 3"));
        Assert.Equal(2,Printed().Split("DestroyBall").Length);
        // A goal scored before the ball leaves wins: the later out-of-bounds adds no second
        // kickoff.
        Assert.Contains("state=Goal",Run("goal Right","ball 8"));
        Run("wait 3");
        Assert.Equal(2,Printed().Split("DestroyBall").Length);
    }

    [Fact]
    public void FifthGoalEndsTheMatchAndNothingRestartsIt(){
        WinMatch("OnePlayer","Right");
        Assert.Contains("state=GameOver mode=OnePlayer score=5-0 timeScale=1 panels=GameHud@0,GameOver@0",Program.Status());
        Assert.True(Singleton<GUIManager>.Instance.gameOver.leftWin.gameObject.activeSelf);
        Assert.False(Singleton<GUIManager>.Instance.gameOver.rightWin.gameObject.activeSelf);
        string printed = Printed();
        Assert.Contains("[sound] GameOver",printed);
        Assert.Contains("[analytics] LevelCompleted mode=OnePlayer, score=5-0",printed);
        Ball ball = m_Game.currentBall;
        // Once the match is over, Reball and waiting change neither the state nor the Ball object.
        Assert.Contains("state=GameOver",Run("GameManager.Reball","wait 3"));
        Assert.Same(ball,m_Game.currentBall);
    }

    [Fact]
    public void GameOverOffersRematchAndMainMenu(){
        WinMatch("TwoPlayer","Left");
        Assert.True(Singleton<GUIManager>.Instance.gameOver.rightWin.gameObject.activeSelf);
        // Rematch resets the score to 0-0 and changes the GameOver panel's printed offset to 700.
        Assert.Contains("state=GamePlay mode=TwoPlayer score=0-0 timeScale=1 panels=GameHud@0,GameOver@700",Run("GameOver.BtnRematch","wait 0.3"));
        WinMatch("TwoPlayer","Left");
        // Returning to the menu removes the ball and hides the strikers.
        Assert.Contains("panels=MainMenu@0,GameOver@700 ball=none",Run("GameOver.BtnMainMenu","wait 0.3"));
        Assert.False(m_Game.strikerL.gameObject.activeSelf);
    }

    [Fact]
    public void PauseShowsAnAdAndResumesRestartsOrLeaves(){
        Run("MainMenu.BtnOnePlayer","goal Left","wait 2.5");
        Printed();
        // Pausing after a goal shows an interstitial; Resume keeps the score, Rematch resets it
        // and MainMenu leaves with no ball.
        Assert.Contains("state=Pause mode=OnePlayer score=0-1 timeScale=1 panels=GameHud@0,Pause@0",Run("GameHud.BtnPause","wait 0.3"));
        Assert.Contains("[ad] interstitial shown",Printed());
        Assert.Contains("state=GamePlay mode=OnePlayer score=0-1 timeScale=1 panels=GameHud@0 ball",Run("Pause.BtnResume","wait 0.3"));
        Assert.Contains("state=GamePlay mode=OnePlayer score=0-0 timeScale=1 panels=GameHud@0 ball",Run("GameHud.BtnPause","wait 0.3","Pause.BtnRematch","wait 0.3"));
        Assert.Contains("panels=MainMenu@0 ball=none",Run("GameHud.BtnPause","wait 0.3","Pause.BtnMainMenu","wait 0.3"));
    }

    [Fact]
    public void SettingsOpenWithTheProfilesTogglesAndClose(){
        // Set before the panel opens, so the toggles must show the profile's current values.
        Singleton<Profile>.Instance.SoundOn = false;
        Assert.Contains("panels=MainMenu@0,Setting@0",Run("MainMenu.BtnSetting","wait 0.3"));
        Assert.True(Singleton<GUIManager>.Instance.setting.ToggleMusic.isOn);
        Assert.False(Singleton<GUIManager>.Instance.setting.ToggleSound.isOn);
        Assert.Contains("[ad] interstitial shown",Printed());
        Assert.Contains("panels=MainMenu@0 ball",Run("Setting.Close","wait 0.3"));
    }

    [Fact]
    public void MusicAndSoundTogglesAreSavedAndKeptAfterARestart(){
        // Both toggles are turned off; the jump then makes no sound, and after Restart nothing
        // plays because the settings file survives Restart.
        Run("MainMenu.BtnSetting","Setting.ToggleMusic","Setting.ToggleSound");
        Assert.Contains("[sound] Music stops",Printed());
        Run("Setting.Close","MainMenu.BtnOnePlayer","GameHud.BtnRight");
        Assert.DoesNotContain("[sound]",Printed());
        Restart();
        Assert.DoesNotContain("[sound]",Printed());
        Run("MainMenu.BtnSetting");
        Assert.False(Singleton<GUIManager>.Instance.setting.ToggleMusic.isOn || Singleton<GUIManager>.Instance.setting.ToggleSound.isOn);
        Run("Setting.ToggleMusic");
        Assert.Contains("[sound] Music plays",Printed());
    }

    [Fact]
    public void RemoveAdsFailsUnpaidAndWhenPaidEndsInterstitials(){
        // An unpaid purchase shows a failure popup and leaves RemoveAds off.
        Run("MainMenu.BtnNoAds");
        Assert.Contains("[popup] Notice ! Purchase failed!",Printed());
        Assert.False(Singleton<Profile>.Instance.RemoveAds);
        SingletonTemplate<IAPController>.Instance.paid = true;
        // Once paid, the next Setting tap shows no ad, and the saved flag is 1.
        Run("MainMenu.BtnNoAds","MainMenu.BtnSetting");
        string printed = Printed();
        Assert.Contains("[popup] Notice ! Purchase successful!",printed);
        Assert.DoesNotContain("[ad]",printed);
        Assert.Equal(1,PlayerPrefs.GetInt("RemoveAds",0));
    }

    [Fact]
    public void RestoreRemovesAdsOnlyWhenTheStoreSaysSo(){
        Run("MainMenu.BtnRestore");
        Assert.Contains("[popup] Notice ! Restore purchases failed!",Printed());
        Assert.False(Singleton<Profile>.Instance.RemoveAds);
        SingletonTemplate<IAPController>.Instance.paid = true;
        Run("MainMenu.BtnRestore");
        Assert.Contains("[popup] Notice ! Restore purchases successful!",Printed());
        Assert.True(Singleton<Profile>.Instance.RemoveAds);
    }

    [Fact]
    public void EveryThirdCountedRequestShowsAnInterstitial(){
        // The first goal and its kickoff print no ad, while the second goal does.
        Run("MainMenu.BtnOnePlayer","goal Left","wait 2.5");
        Assert.DoesNotContain("[ad]",Printed());
        Run("goal Left");
        Assert.Contains("[ad] interstitial shown",Printed());
    }

    [Fact]
    public void LinksOpenTheirAddressesAndSendEvents(){
        Run("MainMenu.BtnRate","MainMenu.BtnMoreGames","MainMenu.OpenFacebookLink","MainMenu.OpenTwitterLink","MainMenu.BtnShare");
        string printed = Printed();
        foreach(string expected in new[]{ "[open] market://details?id=com.example.stickmansoccer", "[open] market://search?q=pub:Sample Studio",
            "[open] https://www.facebook.com/samplestudio", "[open] https://twitter.com/samplestudio", "button=BtnRate", "button=BtnMoreGames",
            "button=OpenFacebookLink", "button=OpenTwitterLink", "button=BtnShare" }){
            Assert.Contains(expected,printed);
        }
    }

    [Fact]
    public void MultiplayerWithoutAUserNameOpensSignUp(){
        // With no saved user name, Multiplayer opens the sign-up panel over the menu.
        Assert.Contains("panels=MainMenu@0,SignUp@0",Run("MainMenu.BtnMultiplayer"));
    }

    [Fact]
    public void ClearDataRestoresTheDefaultsAndStoreAddressesAreAndroids(){
        // ClearData must wipe the saved music setting, since after Restart the music plays again.
        Run("MainMenu.BtnSetting","Setting.ToggleMusic","GameManager.ClearData");
        Restart();
        Assert.Contains("[sound] Music plays",Printed());
        // The store addresses checked are the Android market and Play forms.
        Assert.Equal("market://details?id=com.example.stickmansoccer",GameConfig.GetMarketUrl());
        Assert.Equal("https://play.google.com/store/apps/details?id=com.example.stickmansoccer",GameConfig.GetAppUrl());
        Assert.Equal("market://search?q=pub:Sample Studio",GameConfig.GetDeveloperUrl());
    }
}
