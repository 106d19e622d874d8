/*
 * Plays the game through ExampleHost.Command exactly as typed input would, then reads state back
 * through GameManager.Instance, FindObjectOfType and PlayerPrefs. Each test starts with no saved
 * prefs and a fresh level-select scene. Tests run one at a time because the stub engine, the
 * input, the time scale and the prefs file are static or on disk, and so shared by all tests.
 * Several tests write prefs and then call ExampleHost.Start again to rebuild the level-select
 * scene.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object=UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

/// <summary>
/// One test a job, played through the example host's scenes with the commands a player types.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // Deleting the file clears every pref, because the stub PlayerPrefs keeps them only in
        // that file.
        File.Delete("PlayerPrefs.txt");
        ExampleHost.Start();
    }

    static void Play(params string[] commands)
    {
        foreach(string command in commands)
            ExampleHost.Command(command);
    }

    static string[] OpenLevels()
    {
        // Each open level appears as world-level:score, so an unplayed first level reads 1-1:0.
        return Object.FindObjectOfType<LevelIndicator>().worlds.SelectMany(w=>w.Levels
            .Where(l=>l.LevelButton.interactable).Select(l=>w.WorldNumber+"-"+l.LevelNumber+":"+l.ScoreText.text)).ToArray();
    }

    static Ball Ball
    {
        get {return GameManager.Instance._Ball;}
    }

    static Vector3 Velocity
    {
        get {return Ball.GetComponent<Rigidbody>().velocity;}
    }

    static string PopupScore(string popupName)
    {
        // The popup is found under the game Canvas by its clone name, and its score is read from
        // its ScoreText child.
        return GameObject.Find("Canvas").transform.Find(popupName).Find("ScoreText").GetComponent<Text>().text;
    }

    [Fact]
    public void LevelSelectOpensOnlySavedLevels()
    {
        Assert.Equal(new[]{"1-1:0"},OpenLevels());

        PlayerPrefs.SetInt("World2Level3Open",1);
        PlayerPrefs.SetInt("World2Level3Score",700);
        ExampleHost.Start();
        Assert.Equal(new[]{"1-1:0","2-3:700"},OpenLevels());
    }

    [Fact]
    public void StartingALevelBuildsThatWorldsBlocks()
    {
        PlayerPrefs.SetInt("World3Level2Open",1);
        ExampleHost.Start();
        // The click loads scene 1 within the same call, and 100 frames then run about 1.67 seconds
        // of game time before the checks.
        Play("click 3 2","frames 100");

        Assert.Equal(3,PlayerPrefs.GetInt("WorldNumber"));
        Assert.Equal(2,PlayerPrefs.GetInt("LevelNumber"));
        Assert.Equal("Skybox_World3",RenderSettings.skybox.name);
        BlockGenerator blockGenerator=GameManager.Instance._BlockGenerator;
        Block[] blocks=Object.FindObjectsOfType<Block>();
        Assert.Equal(blockGenerator.numberOfBlocks,blocks.Length);
        // Four distinct heights mean four rows. Each block's health is 50 times one more than its
        // material index, so 50 to 200.
        Assert.Equal(4,blocks.Select(b=>b.transform.position.y).Distinct().Count());
        foreach(Block block in blocks)
        {
            Assert.InRange(block.transform.localPosition.x,-10.5f,11f);
            int index=Array.IndexOf(blockGenerator.blockMaterials,block.GetComponent<Renderer>().material);
            Assert.InRange(index,0,3);
            Assert.Equal(50*(index+1),block.health);
        }
    }

    [Fact]
    public void BallRidesThePaddleUntilFired()
    {
        Play("click 1 1","touch moved 30");
        // After the touch frame the ball must still sit at the paddle position minus its offset.
        Assert.Equal(GameManager.Instance._Paddle.transform.position-Ball.offset,Ball.transform.position);

        Play("space","touch moved 30");
        // Firing gives an upward speed of 60 and a whole-number sideways speed from -20 to 19.
        Assert.Equal(60,Velocity.y);
        Assert.InRange(Velocity.x,-20,19);
        Assert.Equal(Math.Round(Velocity.x),Velocity.x);
        Assert.NotEqual(GameManager.Instance._Paddle.transform.position-Ball.offset,Ball.transform.position);

        Play("hit paddle","space");
        // After a paddle hit the upward speed is ballPower, 50, and pressing space again leaves it
        // there.
        Assert.Equal(50,Velocity.y);

        ExampleHost.Start();
        // Ending a touch fires the ball as space does.
        Play("click 1 1","touch ended");
        Assert.Equal(60,Velocity.y);
    }

    [Fact]
    public void PaddleFollowsTouchUnlessPaused()
    {
        Play("click 1 1","touch moved 30");
        Transform paddle=GameManager.Instance._Paddle.transform;
        // One frame of a 30-unit touch should move the paddle 3.5 units, checked to four decimal
        // places.
        Assert.Equal(30*7f/60,paddle.position.x,4);

        Play("touch moved 1000");
        // A huge move stops at xMax, 11.
        Assert.Equal(11f,paddle.position.x);

        Play("click pause","touch moved -30");
        Assert.Equal(11f,paddle.position.x);
        Play("click play","touch moved -30");
        Assert.True(paddle.position.x<11f);

        // Pausing the paddle directly, without the button, also blocks movement.
        GameManager.Instance._Paddle.Pause();
        float x=paddle.position.x;
        Play("touch moved -30");
        Assert.Equal(x,paddle.position.x);
    }

    [Fact]
    public void HitsBounceDamageAndScore()
    {
        StringWriter output=new StringWriter();
        // Console output is captured so the stub's Sound line can be checked.
        Console.SetOut(output);
        Play("click 1 1","frames 30","space","hit paddle");
        Assert.Equal(50,Velocity.y);
        Assert.Contains("Sound: PaddleHit",output.ToString());

        Block block=Object.FindObjectOfType<Block>();
        Play("hit block");
        // Each hit takes 50 health and swaps in the hit material.
        Assert.Equal(block.initialHealth-50,block.health);
        Assert.Same(GameManager.Instance._BlockGenerator.blockHitMaterial,block.GetComponent<Renderer>().material);

        while(block.health>0)
            Play("hit block");
        Assert.DoesNotContain(block,Object.FindObjectsOfType<Block>());
        // Breaking a block scores its starting health.
        Assert.Equal(block.initialHealth,GameManager.Instance.Score);

        GameManager.Instance.DecreaseScore(30);
        Assert.Equal(block.initialHealth-30,GameManager.Instance.Score);
    }

    static int BreakEveryBlock()
    {
        // 140 frames, about 2.3 seconds, run before firing; then blocks are hit one at a time
        // until none are left.
        Play("frames 140","space");
        while(Object.FindObjectOfType<Block>()!=null)
            Play("hit block");
        return GameManager.Instance.Score;
    }

    [Fact]
    public void WinningOpensTheNextLevel()
    {
        Play("click 1 1");
        int score=BreakEveryBlock();

        Assert.True(Ball.IsPaused);
        Assert.True(GameManager.Instance._Paddle.IsPaused);
        // Winning opens the next level, saves the score and shows it in the win popup.
        Assert.Equal(1,PlayerPrefs.GetInt("World1Level2Open"));
        Assert.Equal(score,PlayerPrefs.GetInt("World1Level1Score"));
        Assert.Equal(score.ToString(),PopupScore("Win_Popup(Clone)"));

        Play("click next");
        Assert.Equal(2,GameManager.Instance._Level.LevelNumber);

        // Level 6 is the last of a world, so winning it opens level 1 of the next world.
        PlayerPrefs.SetInt("World1Level6Open",1);
        ExampleHost.Start();
        Play("click 1 6");
        BreakEveryBlock();
        Assert.Equal(1,PlayerPrefs.GetInt("World2Level1Open"));
        Play("click next");
        Assert.Equal(2,GameManager.Instance._World.WorldNumber);
        Assert.Equal(1,GameManager.Instance._Level.LevelNumber);
    }

    [Fact]
    public void LosingOffersAReplay()
    {
        PlayerPrefs.SetInt("World2Level4Open",1);
        ExampleHost.Start();
        Play("click 2 4","frames 10","space");
        // Hits repeat until one scores, so the score saved and shown on losing is not zero.
        while(GameManager.Instance.Score==0)
            Play("hit block");
        int score=GameManager.Instance.Score;
        Play("hit bottom");

        // Falling to the bottom removes the ball and pauses the paddle.
        Assert.Null(GameObject.Find("Ball"));
        Assert.True(GameManager.Instance._Paddle.IsPaused);
        Assert.Equal(score,PlayerPrefs.GetInt("World2Level4Score"));
        Assert.Equal(score.ToString(),PopupScore("Lose_Popup(Clone)"));

        Play("click replay");
        Assert.Equal(2,GameManager.Instance._World.WorldNumber);
        Assert.Equal(4,GameManager.Instance._Level.LevelNumber);
        Assert.NotNull(GameObject.Find("Ball"));
    }
}
