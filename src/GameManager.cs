/*
 * Holds the scene-wide game state. In Awake it finds the other components, which it then exposes
 * through properties. It keeps the score and turns a loss or a cleared board into events that
 * pause play, show a popup and save progress to PlayerPrefs. Other scripts reach it through
 * Instance, so its Awake must run before they read it.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameManager : MonoBehaviour
{
	private static GameManager instance;

	public delegate void LoseDelegate();
    public event LoseDelegate LoseEvent;

    public delegate void WinDelegate();
    public event WinDelegate WinEvent;
    
    public delegate void ScoreDelegate(int score);
    public event ScoreDelegate ScoreEvent;
	
	private bool lose;
	public bool Lose
    {
        // Setting the flag raises LoseEvent, to which Awake subscribes OnLose.
        set { lose=value; LoseEvent(); }
    }

    private bool win;
    public bool Win
    {
        set { win=value; WinEvent(); }
    }

    private int score;
    public int Score
    {
        get {return score;}
        set {score=value;}
    }

    

    private BlockGenerator blockGenerator;
    
    

    public BlockGenerator _BlockGenerator
    {
        get {return blockGenerator;}
    }

    private AudioManager audioManager;

    private Paddle paddle;

	private Ball ball;

	private Camera camera;

	private LevelsManager levelsManager;

    private World world;

    private Level level;

    public static GameManager Instance
    {
    	get{return instance;}
    }

    GameManager()
    {
    	
    }

    // Use this for initialization
    void Awake()
    {
    	instance=this;
    	LoseEvent+=OnLose;
        WinEvent+=OnWin;

        
    	blockGenerator=FindObjectOfType<BlockGenerator>();
    	paddle=FindObjectOfType<Paddle>();
    	ball=FindObjectOfType<Ball>();
    	camera=FindObjectOfType<Camera>();
    	levelsManager=FindObjectOfType<LevelsManager>();
        world=FindObjectOfType<World>();
        level=FindObjectOfType<Level>();
        audioManager=FindObjectOfType<AudioManager>();
    }

    void OnLose()
    {
        Destroy(ball.gameObject);
    	print("You Lose");
        paddle.Pause();
        Popup.Show(Popup.PopupTypes.LosePopup);
        // The score is saved on a loss as well as on a win.
        RegisterScore();
    }

    void OnWin()
    {
        print("You Win");
        print("Total Score : "+Score);
        ball.Pause();
        paddle.Pause();
        // Level 6 counts as the last of a world: world 1 level 6 unlocks World2Level1Open, while
        // world 1 level 2 unlocks World1Level3Open.
        if(level.LevelNumber!=6)
            PlayerPrefs.SetInt(string.Format("World{0}Level{1}Open",world.WorldNumber,level.LevelNumber+1), 1);    
        else
            PlayerPrefs.SetInt(string.Format("World{0}Level{1}Open",world.WorldNumber+1,1), 1);
        Popup.Show(Popup.PopupTypes.WinPopup);
        RegisterScore();
    }

    public void RegisterScore()
    {
        // Overwrites any earlier score for this world and level under the key LevelIndicator
        // reads.
        PlayerPrefs.SetInt(string.Format("World{0}Level{1}Score",world.WorldNumber,level.LevelNumber),score);   
    }

    public void BlockDestroyed(int amount)
    {
    	// Each destroyed block adds its starting health, so a 150-health block is worth 150
    	// points. When the generator's count reaches zero the level is won.
    	score+=amount;
    	blockGenerator.numberOfBlocks--;

    	if(blockGenerator.numberOfBlocks<=0)
    	{
    		Win=true;
    	}
    }

    public void DecreaseScore(int amount)
    {
        score-=amount;
    }

    public AudioManager _AudioManager
    {
        get {return audioManager;}
    }

    public Paddle _Paddle
	{
		get{return paddle;}
	}

	public Ball _Ball
	{
		get{return ball;}
	}

	public Camera _Camera
	{
		get{return camera;}
	}

	public LevelsManager _LevelsManager
	{
		get {return levelsManager;}
	}

    public World _World
    {
        get {return world;}
    }

    public Level _Level
    {
        get {return level;}
    }
}
