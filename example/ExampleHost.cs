/*
 * Runs the game without an engine. Start registers the popup and block prefabs as assets and the
 * two scene builders, then loads the level-select scene. Main, or a test, then passes text
 * commands to Command one at a time. Each command becomes input, a button click or a simulated
 * collision, and Command then steps the frame loop, so the effect is visible as soon as the call
 * returns. The builders wire objects together by name and by listener, and Command and Show find
 * them again by those same names, so renaming an object in one place breaks the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object=UnityEngine.Object;

/// <summary>
/// Plays the engine's part: builds the prefabs and both scenes in code, runs the frames, feeds
/// the commands read from standard input as input and shows the screen as text.
/// </summary>
public static class ExampleHost
{
    /// <summary>
    /// One frame at 60 frames per second, so 60 frames make one second of game time at time scale
    /// 1.
    /// </summary>
    const float FrameLength=1f/60;

    /// <summary>
    /// Kept from Start because BuildGame runs on every load of scene 1 and gives the same prefab
    /// object to each new BlockGenerator.
    /// </summary>
    static GameObject blockPrefab;

    public static void Main()
    {
        Start();
        string line;
        while((line=Console.ReadLine())!=null)
            Command(line);
    }

    public static void Start()
    {
        // Time.timeScale is static and outlives scene loads, so without this a repeated Start
        // would keep whatever scale the last game left.
        Time.timeScale=1f;
        // AddAsset takes each popup out of the scene list after registering it, so the popups
        // exist only as templates that game code loads by these paths.
        Engine.AddAsset("Prefabs/Popups/Win_Popup", MakePopup("Win_Popup","NextLevelBtn"));
        Engine.AddAsset("Prefabs/Popups/Lose_Popup", MakePopup("Lose_Popup","ReplayBtn"));
        // Constructing a GameObject puts it in the current scene, and the AddAsset call below
        // removes it again, so FindObjectsOfType never counts the template as a block.
        blockPrefab=new GameObject("Block");
        blockPrefab.tag="Block";
        blockPrefab.AddComponent<Block>();
        blockPrefab.AddComponent<Renderer>();
        Engine.AddAsset("Prefabs/Block",blockPrefab);
        // Only builders are registered, and each LoadScene call runs its builder again, so a
        // scene's objects are made afresh every time it loads.
        Engine.AddScene(0,BuildLevelSelect);
        Engine.AddScene(1,BuildGame);
        // Loading scene 0 clears everything a previous Start built, so calling Start again resets
        // all state except the saved prefs.
        SceneManager.LoadScene(0);
    }

    static GameObject MakePopup(string name,string buttonName)
    {
        // The child names matter: Show and the tests look for ScoreText under the popup, and
        // Command's click turns the words next and replay into NextLevelBtn and ReplayBtn.
        GameObject popup=new GameObject(name);
        new GameObject("ScoreText").AddComponent<Text>().transform.SetParent(popup.transform,false);
        new GameObject(buttonName).AddComponent<Button>().transform.SetParent(popup.transform,false);
        return popup;
    }

    static void BuildLevelSelect()
    {
        new GameObject("Canvas");
        LevelsManager levelsManager=new GameObject("LevelsManager").AddComponent<LevelsManager>();
        LevelIndicator levelIndicator=new GameObject("LevelIndicator").AddComponent<LevelIndicator>();
        // Three worlds of six levels. Each level is a button that also carries its score Text, and
        // every button starts locked.
        levelIndicator.worlds=new List<WorldProps>();
        for(int w=1;w<=3;w++)
        {
            WorldProps world=new WorldProps{WorldNumber=w,Levels=new List<LevelProps>()};
            for(int l=1;l<=6;l++)
            {
                GameObject button=new GameObject(string.Format("World{0}Level{1}Btn",w,l));
                LevelProps level=new LevelProps{LevelNumber=l,LevelButton=button.AddComponent<Button>(),ScoreText=button.AddComponent<Text>()};
                level.LevelButton.interactable=false;
                // These copies are needed because a lambda captures the loop variable itself,
                // which holds 4 or 7 once the loops end. Without them, every button would select
                // world 4, level 7.
                int worldIndex=w,levelIndex=l;
                // Listeners run in the order they were added, so the world and level are set
                // before scene 1 loads.
                level.LevelButton.onClick.AddListener(()=>levelsManager.SetWorld(worldIndex));
                level.LevelButton.onClick.AddListener(()=>levelsManager.SetLevel(levelIndex));
                level.LevelButton.onClick.AddListener(()=>levelsManager.LoadScene(1));
                world.Levels.Add(level);
            }
            levelIndicator.worlds.Add(world);
        }
    }

    static void BuildGame()
    {
        new GameObject("GameManager").AddComponent<GameManager>();
        GameObject audio=new GameObject("AudioManager");
        audio.AddComponent<AudioSource>();
        audio.AddComponent<AudioManager>();
        new GameObject("Main Camera").AddComponent<Camera>();
        World world=new GameObject("World").AddComponent<World>();
        // Four slots for three worlds. Index 0 stays null, so a world number indexes its skybox
        // directly, as Skybox_World3 sits at index 3.
        world.skyBoxes=new Material[4];
        for(int w=1;w<=3;w++)
            world.skyBoxes[w]=new Material("Skybox_World"+w);
        new GameObject("Level").AddComponent<Level>();
        LevelsManager levelsManager=new GameObject("LevelsManager").AddComponent<LevelsManager>();

        Paddle paddle=new GameObject("Paddle").AddComponent<Paddle>();
        paddle.xMin=-10.5f;
        paddle.xMax=11f;
        paddle.transform.position=new Vector3(0,-4,0);

        GameObject ballObject=new GameObject("Ball");
        ballObject.AddComponent<Rigidbody>();
        Ball ball=ballObject.AddComponent<Ball>();
        ball.ballPower=50;
        ball.offset=new Vector3(0,-0.5f,0);
        ball.blockHitSound=new AudioClip("BlockHit");
        ball.paddleHitClip=new AudioClip("PaddleHit");

        BlockGenerator blockGenerator=new GameObject("BlockGenerator").AddComponent<BlockGenerator>();
        blockGenerator.blockPrefab=blockPrefab;
        // Four materials, Block0 to Block3. The tests tie a block's starting health to its
        // material index: 50 for index 0, up to 200 for index 3.
        blockGenerator.blockMaterials=Enumerable.Range(0,4).Select(i=>new Material("Block"+i)).ToArray();
        blockGenerator.blockHitMaterial=new Material("BlockHit");
        blockGenerator.horizontalDistanceBetweenBlocks=1.15f;
        blockGenerator.verticalDistanceBetweenBlocks=0.6f;
        blockGenerator.startPosition=new Vector3(0,4,0);

        GameObject bottom=new GameObject("Bottom");
        // The hit bottom command finds this object by name. The tag is set too, since the
        // collision carries only the GameObject.
        bottom.tag="Bottom";
        bottom.transform.position=new Vector3(0,-5,0);

        GameObject canvas=new GameObject("Canvas");
        Button pause=new GameObject("PauseBtn").AddComponent<Button>();
        pause.transform.SetParent(canvas.transform,false);
        // The pause button passes 0 and the play button passes 1. The click pause and click play
        // commands reach these buttons by name.
        pause.onClick.AddListener(()=>levelsManager.PauseAndPlay(0));
        Button play=new GameObject("PlayBtn").AddComponent<Button>();
        play.transform.SetParent(canvas.transform,false);
        play.onClick.AddListener(()=>levelsManager.PauseAndPlay(1));
    }

    public static void Command(string line)
    {
        // Empty entries are dropped, so extra spaces do no harm. An empty line leaves word empty,
        // which ends up as an unknown command.
        string[] words=line.Split(' ',StringSplitOptions.RemoveEmptyEntries);
        string word=words.Length>0?words[0]:"";
        // Every accepted command runs one frame afterwards, except frames N, which runs N frames.
        // A zero or negative N runs none.
        int frames=1;
        float number=0;
        // A command is rejected before it has any effect if it is frames without a whole number,
        // or touch whose third word is not a number. A touch with only two words keeps number at
        // 0, so touch ended moves by nothing.
        if(word=="frames"&&(words.Length<2||!int.TryParse(words[1],out frames))
            ||word=="touch"&&words.Length>2&&!float.TryParse(words[2],out number))
        {
            Console.WriteLine("Cannot read: "+line);
            return;
        }

        // Input added here lasts exactly one frame, because RunFrame clears Input when the frame
        // ends.
        if(word=="space")
            Input.keysDown.Add(KeyCode.Space);
        else if(word=="touch"&&words.Length>1&&(words[1]=="moved"||words[1]=="ended"))
            Input.touches.Add(new Touch{phase=words[1]=="moved"?TouchPhase.Moved:TouchPhase.Ended,deltaPosition=new Vector2(number,0)});
        else if(word=="hit"&&words.Length>1)
        {
            // For block, the first Block in scene order is chosen, so repeated hit block commands
            // wear down one block until it leaves the scene, then move on to the next.
            GameObject ball=GameObject.Find("Ball");
            GameObject other=words[1]=="paddle"?GameObject.Find("Paddle"):words[1]=="bottom"?GameObject.Find("Bottom")
                :words[1]=="block"?Object.FindObjectOfType<Block>()?.gameObject:null;
            if(ball==null||other==null)
            {
                Console.WriteLine(ball==null?"No ball": "Nothing to hit: "+words[1]);
                return;
            }
            // No physics runs, so collisions happen only through this message. The frame that
            // follows then applies any Destroy that the handlers queued.
            ball.SendMessage("OnCollisionEnter",new Collision(other));
        }
        else if(word=="click"&&words.Length>1)
        {
            // Three words name a level button, so click 2 4 gives World2Level4Btn. Otherwise the
            // word is capitalised and given a suffix, so next gives NextLevelBtn and pause gives
            // PauseBtn. RemoveEmptyEntries guarantees that words[1] is not empty.
            string buttonName=words.Length>2?string.Format("World{0}Level{1}Btn",words[1],words[2])
                :char.ToUpper(words[1][0])+words[1].Substring(1)+(words[1]=="next"?"LevelBtn":"Btn");
            // A popup clone keeps its children's original names, so its buttons are found by these
            // plain names.
            GameObject button=GameObject.Find(buttonName);
            if(button==null)
            {
                Console.WriteLine("No button: "+string.Join(" ",words.Skip(1)));
                return;
            }
            // A locked button still counts as found: the click is dropped silently and the frame
            // still runs.
            if(button.GetComponent<Button>().interactable)
                button.GetComponent<Button>().onClick.Invoke();
        }
        else if(word=="show")
            Console.WriteLine(Show());
        else if(word!="frames")
        {
            Console.WriteLine("Unknown command: "+line);
            return;
        }

        // Every accepted command reaches this loop, show included, so show also moves the game
        // forward one frame after printing.
        for(int i=0;i<frames;i++)
            Engine.RunFrame(FrameLength);
    }

    static string Show()
    {
        // A LevelIndicator exists only in the level-select scene, so whether one is found decides
        // which report is built.
        LevelIndicator levelIndicator=Object.FindObjectOfType<LevelIndicator>();
        if(levelIndicator!=null)
            return string.Join("\n",levelIndicator.worlds.Select(w=>"World "+w.WorldNumber+": "+string.Join(" | ",w.Levels.Select(l=>
                "Level "+l.LevelNumber+(l.LevelButton.interactable?" open, score "+l.ScoreText.text:" locked")))));

        GameManager gameManager=GameManager.Instance;
        GameObject ball=GameObject.Find("Ball");
        Block[] blocks=Object.FindObjectsOfType<Block>();
        // In the game scene, a ScoreText exists only once a popup has been instantiated. That line
        // is then labelled with the popup's own name, such as Win_Popup(Clone).
        GameObject scoreText=GameObject.Find("ScoreText");
        return "World "+gameManager._World.WorldNumber+" Level "+gameManager._Level.LevelNumber+", skybox "+RenderSettings.skybox.name
            +"\nPaddle x "+gameManager._Paddle.transform.position.x.ToString("F2")
            +"\nBall "+(ball==null?"gone":"at "+ball.transform.position+", velocity "+ball.GetComponent<Rigidbody>().velocity)
            +"\nBlocks "+blocks.Length+": "+string.Join(" ",blocks.Select(b=>b.health))
            +"\nScore "+gameManager.Score+", time scale "+Time.timeScale
            +(scoreText==null?"":"\n"+scoreText.transform.parent.gameObject.name+" score "+scoreText.GetComponent<Text>().text);
    }
}
