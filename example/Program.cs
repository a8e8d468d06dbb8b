// The start: a console host doing the engine's part. It builds the game's scene in code, with blank
// placeholder art and sound, runs the frame loop and takes the player's input as typed commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene, runs its first frame, then one frame after each command read from stdin.
/// </summary>
public static class Program {
    // Each player's GroundCheck, which the ground touches.
    public static List<GameObject> feet = new List<GameObject>();

    public static void Main(){
        BuildScene();
        // Components added in BuildScene got no Awake or OnEnable, since the scene was not yet
        // loaded; this first frame marks it loaded, then wakes, enables and starts every component
        // on an active object.
        Engine.Frame();
        Console.WriteLine(Status());
        string line;
        // Reads commands until end of input, which ends the program.
        while((line = Console.ReadLine()) != null){
            try{
                Console.WriteLine(Run(line));
            }catch(Exception e){
                // Tap and Component.Call invoke with DoNotWrapExceptions, so the message is the
                // called method's own; a command that throws before Run's last step gets no frame.
                Console.WriteLine("cannot do '" + line + "': " + e.Message);
            }
        }
    }

    public static void BuildScene(){
        GameManager gameManager = new GameObject("GameManager").AddComponent<GameManager>();
        gameManager.ground = AddSprite("Ground",new Vector3(0,-4,0),16,1);
        // The land command hands this object to each GroundCheck as the Collision2D's gameObject.
        gameManager.ground.gameObject.tag = "Ground";
        gameManager.ground.gameObject.AddComponent<Background>().Type = ScaleType.Width;
        gameManager.background = AddSprite("Background",new Vector3(0,0,0),8,6);
        gameManager.background.gameObject.AddComponent<Background>().Type = ScaleType.Both;
        gameManager.listGround = new Sprite[]{ new Sprite(16,1), new Sprite(16,1) };
        gameManager.listBackground = new Sprite[]{ new Sprite(8,6), new Sprite(8,6) };
        GameObject camera = new GameObject("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraResize>().target = gameManager.ground;

        // feet is static, so clearing it keeps a repeated build from sending land to the ground
        // checks of an earlier build.
        feet.Clear();
        gameManager.goalkeeperL = AddPlayer("goalkeeperL",Team.Left,Role.Goalkeeper,-6);
        gameManager.strikerL = AddPlayer("strikerL",Team.Left,Role.Striker,-2);
        gameManager.strikerR = AddPlayer("strikerR",Team.Right,Role.Striker,2);
        gameManager.goalkeeperR = AddPlayer("goalkeeperR",Team.Right,Role.Goalkeeper,6);
        gameManager.ballPos = new GameObject("BallPos").transform;
        gameManager.ballPos.position = new Vector3(0,2,0);
        // Both balls become prefabs: MakePrefab takes them out of the scene, so no frame wakes or
        // updates them and Find cannot see them; Attach resets the lifecycle flags of
        // Instantiate's copies, so those wake on their own.
        gameManager.balls = new GameObject[2];
        for(int i = 0; i < gameManager.balls.Length; i++){
            GameObject ball = gameManager.balls[i] = new GameObject("Ball" + i);
            ball.AddComponent<Ball>();
            ball.AddComponent<Rigidbody2D>();
            ball.AddComponent<Collider2D>();
            Engine.MakePrefab(ball);
        }
        gameManager.goalL1 = AddGoal("GoalL1",Team.Left);
        gameManager.goalL2 = AddGoal("GoalL2",Team.Left);
        gameManager.goalR1 = AddGoal("GoalR1",Team.Right);
        gameManager.goalR2 = AddGoal("GoalR2",Team.Right);

        GUIManager gui = new GameObject("GUIManager").AddComponent<GUIManager>();
        gui.mainMenu = new GameObject("MainMenu").AddComponent<MainMenu>();
        GameHud hud = gui.gamehud = new GameObject("GameHud").AddComponent<GameHud>();
        hud.btnLeft = new GameObject("BtnLeft");
        hud.btnRight = new GameObject("BtnRight");
        hud.txtLeftScore = new GameObject("TxtLeftScore").AddComponent<Text>();
        hud.txtRightScore = new GameObject("TxtRightScore").AddComponent<Text>();
        // AddPanel gives a panel a RectTransform at a local y, which Status prints after the
        // panel's name, e.g. Pause@750.
        hud.textAnim = AddPanel(new GameObject("TextAnim"),600);
        hud.goal = new GameObject("TextGoal").transform;
        hud.outOfBound = new GameObject("TextOutOfBound").transform;
        gui.pause = new GameObject("Pause").AddComponent<Pause>();
        gui.pause.transform = AddPanel(gui.pause.gameObject,750);
        gui.setting = new GameObject("Setting").AddComponent<Setting>();
        gui.setting.transform = AddPanel(gui.setting.gameObject,750);
        ToggleMusic toggleMusic = new GameObject("ToggleMusic").AddComponent<ToggleMusic>();
        gui.setting.ToggleMusic = new GameObject("Music").AddComponent<Toggle>();
        // Tap switches such a toggle by flipping isOn, e.g. Setting.ToggleMusic while the Setting
        // panel is active.
        gui.setting.ToggleMusic.onValueChanged += toggleMusic.OnMusicChanged;
        gui.setting.ToggleSound = new GameObject("Sound").AddComponent<Toggle>();
        gui.setting.ToggleSound.onValueChanged += toggleMusic.OnSoundChanged;
        gui.gameOver = new GameObject("GameOver").AddComponent<GameOver>();
        gui.gameOver.thisTransform = AddPanel(gui.gameOver.gameObject,700);
        gui.gameOver.leftWin = new GameObject("LeftWin").AddComponent<Image>();
        gui.gameOver.rightWin = new GameObject("RightWin").AddComponent<Image>();
        gui.signUp = new GameObject("SignUp");
        // These panels are switched off before the first frame, so their components stay unwoken
        // until first activated; MainMenu and GameHud stay active and wake in the first frame.
        foreach(GameObject panel in new GameObject[]{ gui.pause.gameObject, gui.setting.gameObject, gui.gameOver.gameObject, gui.signUp }){
            panel.SetActive(false);
        }

        SkinManager skins = new GameObject("SkinManager").AddComponent<SkinManager>();
        skins.strikersL = new Skin[]{ new Skin(), new Skin() };
        skins.goalkeepersL = new Skin[]{ new Skin(), new Skin() };
        skins.strikersR = new Skin[]{ new Skin(), new Skin() };
        skins.goalkeepersR = new Skin[]{ new Skin(), new Skin() };
        GameObject speaker = new GameObject("SoundManager");
        SoundManager sound = speaker.AddComponent<SoundManager>();
        sound.music = speaker.AddComponent<AudioSource>();
        sound.sfx = speaker.AddComponent<AudioSource>();
        // One silent clip per SoundType, named after it, in the enum's value order, which is how
        // SoundManager indexes clips: Jump, value 2, gets clips[2].
        sound.clips = Enum.GetNames(typeof(SoundType)).Select(name => new AudioClip{ name = name }).ToArray();
        new GameObject("AdsManager").AddComponent<Plugin.AdsManager>();
        new GameObject("IAPManager").AddComponent<IAPManager>();
        new GameObject("UnityAnalytics").AddComponent<UnityAnalytics>();
    }

    static SpriteRenderer AddSprite(string name,Vector3 position,float width,float height){
        SpriteRenderer renderer = new GameObject(name).AddComponent<SpriteRenderer>();
        renderer.transform.position = position;
        renderer.sprite = new Sprite(width,height);
        return renderer;
    }

    static Character AddPlayer(string name,Team team,Role role,float x){
        GameObject player = new GameObject(name);
        player.transform.position = new Vector3(x,-3,0);
        Character character = player.AddComponent<Character>();
        character.team = team;
        character.role = role;
        character.thisRigidbody = player.AddComponent<Rigidbody2D>();
        character.hingeJoint2D = player.AddComponent<HingeJoint2D>();
        // Every public SpriteRenderer field of Character gets its own SpriteRenderer on the player
        // object, so all the parts share this one GameObject.
        foreach(FieldInfo part in typeof(Character).GetFields().Where(field => field.FieldType == typeof(SpriteRenderer))){
            part.SetValue(character,player.AddComponent<SpriteRenderer>());
        }
        // The ground check is a separate object, e.g. strikerLGroundCheck, linked back to its
        // Character.
        GameObject foot = new GameObject(name + "GroundCheck");
        foot.AddComponent<GroundCheck>().character = character;
        feet.Add(foot);
        return character;
    }

    static GameObject AddGoal(string name,Team team){
        GameObject goal = new GameObject(name);
        goal.AddComponent<Goal>().team = team;
        return goal;
    }

    static RectTransform AddPanel(GameObject panel,float y){
        RectTransform rect = panel.AddComponent<RectTransform>();
        rect.localPosition = new Vector3(0,y,0);
        return rect;
    }

    /// <summary>
    /// Does one command, runs one frame and gives what is to be shown: a value read, then the
    /// status line.
    /// </summary>
    public static string Run(string line){
        // Split on single spaces, so command and argument need exactly one space between them; a
        // missing argument throws and Main reports it.
        string[] words = line.Trim().Split(' ');
        GameManager gameManager = Singleton<GameManager>.Instance;
        string shown = "";
        switch(words[0]){
            case "key":
                // Keys are named as KeyCode members, e.g. key Space; Engine.Frame empties Input's
                // keys at the end of every frame.
                Input.Press((KeyCode)Enum.Parse(typeof(KeyCode),words[1]));
                break;
            case "wait":
                // Counts frames, not scaled time: each frame is FRAME long before timeScale, and
                // the loop stops one short because Run's own frame follows, so wait 1 gives about
                // 50 frames in all; with timeScale 0 frames run but scaled time stands still.
                for(int i = 1; i < float.Parse(words[1],CultureInfo.InvariantCulture) / Engine.FRAME; i++){
                    Engine.Frame();
                }
                break;
            case "goal":
                // Only active goals of the named team, Left or Right, get the trigger, as if the
                // current ball had entered them.
                foreach(GameObject goal in new GameObject[]{ gameManager.goalL1, gameManager.goalL2, gameManager.goalR1, gameManager.goalR2 }){
                    if(goal.activeSelf && goal.GetComponent<Goal>().team.ToString() == words[1]){
                        goal.SendMessage("OnTriggerEnter2D",gameManager.currentBall.GetComponent<Collider2D>());
                    }
                }
                break;
            case "ball":
                // Moves only the ball's x and sets z to 0, e.g. ball 3.5 from (0, 2) gives (3.5,
                // 2).
                gameManager.currentBall.transform.position = new Vector3(float.Parse(words[1],CultureInfo.InvariantCulture),gameManager.currentBall.transform.position.y,0);
                break;
            case "land":
                // SendMessage calls OnCollisionEnter2D on each of the foot's components that has
                // it.
                foreach(GameObject foot in feet){
                    foot.SendMessage("OnCollisionEnter2D",new Collision2D{ gameObject = gameManager.ground.gameObject });
                }
                break;
            default:
                // Anything else is Object.member, e.g. GUIManager.ShowMainMenu, or
                // AdsManager.interstitialCount, which reads 3.
                shown = Tap(words[0]);
                break;
        }
        // One frame runs after every command, after Tap and the wait loop too, so the status shows
        // the scene one frame later.
        Engine.Frame();
        return shown + Status();
    }

    /// <summary>
    /// On the active object named before the dot, the first component with the member after it:
    /// a method is tapped, a Toggle switched, any other value read.
    /// </summary>
    static string Tap(string command){
        // The object is found by name among active scene objects only; a word without a dot throws
        // on parts[1], and Main reports it.
        string[] parts = command.Split('.');
        GameObject target = GameObject.Find(parts[0]);
        if(target == null) return "no active object " + parts[0] + "\n";
        // Components are tried in order, Transform first, and GetMember sees public members only;
        // the first component having the member decides.
        foreach(Component component in target.GetComponents<Component>()){
            foreach(MemberInfo member in component.GetType().GetMember(parts[1])){
                // The first overload GetMember gives is called with no arguments, so a method that
                // needs some throws.
                if(member is MethodInfo method){
                    method.Invoke(component,BindingFlags.DoNotWrapExceptions,null,null,null);
                    return "";
                }
                object value = member is FieldInfo field ? field.GetValue(component) : ((PropertyInfo)member).GetValue(component);
                if(value is Toggle toggle){
                    toggle.isOn = !toggle.isOn;
                    return "";
                }
                // Values print invariantly, e.g. a float 0.5 as 0.5, and null as an empty line.
                return Convert.ToString(value,CultureInfo.InvariantCulture) + "\n";
            }
        }
        return "no member " + command + "\n";
    }

    public static string Status(){
        GameManager gameManager = Singleton<GameManager>.Instance;
        GUIManager gui = Singleton<GUIManager>.Instance;
        GameObject[] panels = { gui.mainMenu.gameObject, gui.gamehud.gameObject, gui.pause.gameObject, gui.setting.gameObject, gui.gameOver.gameObject, gui.signUp };
        // Active panels only, in this fixed order, each with its local y to one decimal, e.g.
        // 12.34 shows as 12.3; the ball is shown as a Vector2, without z.
        return string.Format(CultureInfo.InvariantCulture,"state={0} mode={1} score={2}-{3} timeScale={4} panels={5} ball={6}",
            gameManager.gamestate,gameManager.gamemode,gameManager.scoreLeftTeam,gameManager.scoreRightTeam,Time.timeScale,
            string.Join(",",panels.Where(panel => panel.activeSelf).Select(panel => panel.name + "@" + panel.transform.localPosition.y.ToString("0.#",CultureInfo.InvariantCulture))),
            gameManager.currentBall == null ? "none" : ((Vector2)gameManager.currentBall.transform.position).ToString());
    }
}
