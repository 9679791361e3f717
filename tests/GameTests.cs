// One test for each thing the game does, through the scene that the example builds, then its rules.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests drive the game frame by frame through the Engine calls and check it through object
/// lookups, component state and the game's console lines. xUnit makes a new instance for each test,
/// so every test gets its own temporary folder and a freshly loaded scene. The static god-mode
/// flag, Console.Out and the random seed are process-wide, which is why test parallelization is
/// turned off for the assembly.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Collects everything the game writes to the console, so tests can assert on lines such as "X
    /// plays Y" or "X sounds Y" through Said.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    /// <summary>
    /// A new temporary directory for this instance; both data paths point at it, so the save file
    /// playerInfo.dat never comes from another test.
    /// </summary>
    readonly string folder = Directory.CreateTempSubdirectory().FullName;

    GameLogicScript Game { get { return GameLogicScript.Instance; } }
    string Said { get { return output.ToString(); } }

    public GameTests()
    {
        // Must run before Start, because loading the scene reads the player data from the
        // persistent path.
        Application.persistentDataPath = Application.temporaryCachePath = folder;
        Screen.width = 1080;
        Screen.height = 1920;
        // The flag is static and some tests turn it on, so it is reset here or it would leak into
        // the next test.
        BlockScript.isGodModeOn = false;
        // Redirected before the scene loads, so messages logged while the scene starts are
        // captured too.
        Console.SetOut(output);
        Engine.RegisterScene(GameScene.Name, GameScene.Build);
        Start();
    }

    public void Dispose()
    {
        // Puts the real console back before the folder is deleted, so later output does not go
        // into a disposed test's writer.
        Console.SetOut(console);
        Directory.Delete(folder, true);
    }

    /// <summary>
    /// Seeding with 2 gives the same block and gem layout on every load. Tests call this again
    /// after writing or saving data, to rebuild the scene and re-read the file.
    /// </summary>
    void Start()
    {
        UnityEngine.Random.InitState(2);
        Engine.Load(GameScene.Name);
        Engine.Frame();
    }

    static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
    static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
    static void Call<T>(Action<T> action) where T : UnityEngine.Object { action((T)UnityEngine.Object.FindObjectOfType(typeof(T))); }

    /// <summary>
    /// Runs at most 3000 frames and then asserts the condition. A run that never gets there fails
    /// the test instead of looping forever.
    /// </summary>
    static void RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++) Engine.Frame();
        Assert.True(done());
    }

    /// <summary>
    /// The 90 frames go past the 60 frames after which the start screen is removed, so play is
    /// under way when this returns.
    /// </summary>
    void Play()
    {
        Call<GameInitiatorScript>(g => g.StartGame());
        Engine.Frames(90);
    }

    [Fact]
    public void StartScreenShowsSavedDataPausedAndRequestsAds()
    {
        // Written before Start is called again, so the reload reads these values instead of the
        // defaults.
        File.WriteAllText(folder + "/playerInfo.dat", "{\"BestScore\":7,\"Gems\":3,\"GamesPlayed\":2}");
        Start();
        Assert.True(Game.IsPaused);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("BESTSCORE : 7", Get<Text>("Text_BestScore").text);
        Assert.Equal("3", Get<Text>("TextGemsBox").text);
        Assert.Equal("GAMES PLAYED : 2", Get<Text>("Text_GamesPlayed").text);
        Assert.Equal("VolumeOn", Get<Image>("VolumeButton").sprite.name);
        Assert.True(GoogleMobileAdsScript.Instance.RewardBasedVideo.IsLoaded());
    }

    [Fact]
    public void StartGameUnpausesAndHidesTheStartScreenASecondLater()
    {
        Call<GameInitiatorScript>(g => g.StartGame());
        Assert.False(Game.IsPaused);
        Assert.True(Get<TrailRenderer>("Ball").enabled);
        Assert.Contains("Title plays Title_GoUp", Said);
        Assert.Null(GameObject.Find("TapButton"));
        // After 59 frames the start screen is still there; the 60th frame removes it.
        Engine.Frames(59);
        Assert.NotNull(GameObject.Find("StartScreen"));
        Engine.Frame();
        Assert.Null(GameObject.Find("StartScreen"));
        // The score text ends with alpha 157/255, about 0.62.
        Assert.Equal(157 / 255f, Get<Text>("ScoreBox").color.a);
    }

    [Fact]
    public void KeysAndTouchesJumpOnlyWhileOnGroundAndNotPaused()
    {
        // The game is still paused here, so this touch on the right of the 1080-wide screen must
        // leave Ball's vertical speed at 0.
        Engine.AddTouch(new Vector2(1000, 500), TouchPhase.Began);
        Engine.Frame();
        Assert.Equal(0, Get<Rigidbody2D>("Ball").velocity.y);
        Play();
        float x = At("Ball").x;
        Engine.Frames(60);
        // 60 frames move the ball 5 units forward, checked to 2 decimal places.
        Assert.Equal(x + 5, At("Ball").x, 2);
        // Both keys in the same frame: up gives Ball +7 and down gives Ball2 -7.
        Engine.PressKey("up");
        Engine.PressKey("down");
        Engine.Frame();
        Assert.Equal(7, Get<Rigidbody2D>("Ball").velocity.y);
        Assert.Equal(-7, Get<Rigidbody2D>("Ball2").velocity.y);
        Engine.Frames(5);
        Engine.PressKey("up");
        Engine.Frame();
        // Five frames into the jump, a second press only has to leave the upward speed between 5
        // and 7.
        Assert.InRange(Get<Rigidbody2D>("Ball").velocity.y, 5, 7);
        Engine.Frames(120);
        // After 120 frames the balls are back down. A touch near each edge of the screen jumps
        // both balls in one frame, like the two keys above.
        Engine.AddTouch(new Vector2(1000, 500), TouchPhase.Began);
        Engine.AddTouch(new Vector2(10, 500), TouchPhase.Began);
        Engine.Frame();
        Assert.Equal(7, Get<Rigidbody2D>("Ball").velocity.y);
        Assert.Equal(-7, Get<Rigidbody2D>("Ball2").velocity.y);
    }

    [Fact]
    public void SwipeUpLiftsBallAndSwipeDownDropsBall2()
    {
        Engine.Frame();
        // CheckSwipe is called once for each touch phase. Going from y 100 to y 600 is an upward
        // swipe, so it lifts Ball and leaves Ball2 at 0.
        Engine.AddTouch(new Vector2(540, 100), TouchPhase.Began);
        Call<InputManagerScript>(i => i.CheckSwipe());
        Engine.AddTouch(new Vector2(540, 600), TouchPhase.Ended);
        Call<InputManagerScript>(i => i.CheckSwipe());
        Assert.Equal(7, Get<Rigidbody2D>("Ball").velocity.y);
        Assert.Equal(0, Get<Rigidbody2D>("Ball2").velocity.y);
        Engine.Frame();
        // The reverse stroke, from y 600 to y 100, drops Ball2 instead.
        Engine.AddTouch(new Vector2(540, 600), TouchPhase.Began);
        Engine.AddTouch(new Vector2(540, 100), TouchPhase.Ended);
        Call<InputManagerScript>(i => i.CheckSwipe());
        Assert.Equal(-7, Get<Rigidbody2D>("Ball2").velocity.y);
    }

    [Fact]
    public void TenBlocksAlternateAndOneBehindTheCameraIsRecycled()
    {
        var blocks = Enumerable.Range(0, 10).Select(i => GameObject.Find("BlockPrefab(" + i + ")")).ToList();
        for (int i = 0; i < 10; i++)
        {
            var t = blocks[i].transform;
            // Blocks alternate by index: even ones are tagged type1, odd ones type2, and each sits
            // further right than the one before.
            Assert.Equal(i % 2 == 0 ? "type1" : "type2", blocks[i].tag);
            if (i > 0) Assert.True(t.position.x > blocks[i - 1].transform.position.x);
            // A floor block is scaled to its height: at y 1.265 the scale is 1.265 / 2.53 = 0.5. A
            // ceiling block uses its distance from 5 instead, so at y 3.735 the scale is also 0.5.
            if (i % 2 == 0) Assert.Equal(t.position.y / 2.53f, t.localScale.y, 4);
            else Assert.Equal((5f - t.position.y) / 2.53f, t.localScale.y, 4);
        }
        // Moving both balls to x 40 leaves block 0 and gem 0 behind the camera, so one frame
        // removes them and adds BlockPrefab(10) past block 9.
        foreach (var ball in new[] { "Ball", "Ball2" }) GameObject.Find(ball).transform.position = new Vector3(40, 2.5f, 0);
        Engine.Frame();
        // Uses == rather than Assert.Null, so GameObject's own equality operator decides whether a
        // destroyed object counts as null.
        Assert.True(blocks[0] == null);
        Assert.Null(GameObject.Find("GemPrefab(0)"));
        Assert.True(GameObject.Find("BlockPrefab(10)").transform.position.x > blocks[9].transform.position.x);
    }

    [Fact]
    public void JumpingOverAFloorBlockScoresOnceAndShowsAGreenPlusOne()
    {
        // God mode stops a wrong-timed jump from ending the run, so the test checks only scoring.
        BlockScript.isGodModeOn = true;
        var block = GameObject.Find("BlockPrefab(0)");
        Play();
        // Jumps once the ball is within 3.5 units of the block.
        RunUntil(() => At("Ball").x >= block.transform.position.x - 3.5f);
        Engine.PressKey("up");
        RunUntil(() => Game.Score == 1);
        Assert.Contains("BlockPrefab(0) sounds Pass", Said);
        // Twelve frames after the score, the block's sprite is hidden and its temp object shows a
        // green +1. That object is gone 60 frames later, and the score is still 1.
        Engine.Frames(12);
        Assert.False(block.GetComponent<SpriteRenderer>().enabled);
        var plusOne = block.GetComponent<BlockScript>().temp;
        Assert.Equal(new Color(0.3f, 0.7f, 0.1f, 1f), plusOne.GetComponent<SpriteRenderer>().color);
        Engine.Frames(60);
        Assert.True(plusOne == null);
        Assert.Equal(1, Game.Score);
    }

    [Fact]
    public void ACeilingBlockAboveAFloorBlockIsRemoved()
    {
        var ceiling = GameObject.Find("BlockPrefab(1)");
        // Putting ceiling block 1 at block 0's x makes the pair overlap, and one frame removes the
        // ceiling block.
        ceiling.transform.position = new Vector3(At("BlockPrefab(0)").x, ceiling.transform.position.y, 0);
        Engine.Frame();
        Assert.True(ceiling == null);
        foreach (var ball in new[] { "Ball", "Ball2" }) GameObject.Find(ball).transform.position = new Vector3(40, 2.5f, 0);
        Engine.Frames(2);
        // Names keep counting after a removal, so the next new block is BlockPrefab(11), not a
        // reused index.
        Assert.NotNull(GameObject.Find("BlockPrefab(11)"));
    }

    [Fact]
    public void HittingABlockEndsTheGameAndOffersAContinue()
    {
        Play();
        // Set before the crash, so the game-over code copies 3 into BestScore and writes
        // GamesPlayed 1 to the save file.
        Game.Score = 3;
        RunUntil(() => Game.GamesPlayed == 1);
        Assert.True(Game.IsPaused);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(3, Game.BestScore);
        Assert.Contains("\"GamesPlayed\":1", File.ReadAllText(folder + "/playerInfo.dat"));
        Assert.Contains("GameOverPanel plays GameOverPanel_default", Said);
        Assert.Equal("3", Get<Text>("BestScoreText").text);
        Assert.True(Get<Button>("ContinueButton").interactable);
        // Retry starts disabled and shows a countdown from 5. After 300 frames it reads RETRY and
        // can be clicked.
        Assert.False(Get<Button>("RetryButton").interactable);
        Assert.Equal("5", Get<Text>("RetryButton_text").text);
        Assert.Contains("Interstitial ad shows", Said);
        Assert.Contains("Banner ad shows", Said);
        Engine.Frames(300);
        Assert.Equal("RETRY", Get<Text>("RetryButton_text").text);
        Assert.True(Get<Button>("RetryButton").interactable);
    }

    [Fact]
    public void InGodModeABlockTurnsToATriggerAndTheRunGoesOn()
    {
        BlockScript.isGodModeOn = true;
        Play();
        // With god mode on, passing the block turns its collider into a trigger, and GamesPlayed
        // stays 0.
        RunUntil(() => At("Ball").x > At("BlockPrefab(0)").x + 1);
        Assert.True(Get<PolygonCollider2D>("BlockPrefab(0)").isTrigger);
        Assert.Equal(0, Game.GamesPlayed);
    }

    [Fact]
    public void GemsAreCollectedAndOneOverABlockIsHidden()
    {
        // Gems alternate by index: even ones sit at y 0.28, odd ones at 4.725.
        for (int i = 0; i < 10; i++) Assert.Equal(i % 2 == 0 ? .28f : 4.725f, At("GemPrefab(" + i + ")").y);
        var gem = GameObject.Find("GemPrefab(1)");
        // A gem placed on a block has its collider turned off within one frame, so it cannot be
        // picked up.
        gem.transform.position = At("BlockPrefab(1)");
        Engine.Frame();
        Assert.False(gem.GetComponent<PolygonCollider2D>().enabled);
        BlockScript.isGodModeOn = true;
        Play();
        RunUntil(() => Game.Gems > 0);
        Assert.Contains("sounds CoinPickUp", Said);
        Assert.NotNull(GameObject.Find("+1(Clone)"));
    }

    [Fact]
    public void CameraFollowsTheBallsAndShowsTheScore()
    {
        Game.Score = 4;
        Engine.Frame();
        // The camera sits 1.8 units right of the midpoint between the balls. With the balls at 0
        // and 2 it would be at x 2.8, and its height stays 2.51.
        Assert.Equal((At("Ball").x + At("Ball2").x) / 2 + 1.8f, At("Main Camera").x, 4);
        Assert.Equal(2.51f, At("Main Camera").y);
        Assert.Equal("4", Get<Text>("ScoreBox").text);
        Assert.Equal(1080, Get<RectTransform>("WholeGamePanel").sizeDelta.x);
        bool swapped = false;
        // Reloads with seeds 0 to 19 and stops at the first one where Ball starts at x -1. This
        // shows the balls' start positions depend on the random seed.
        for (int seed = 0; seed < 20 && !swapped; seed++)
        {
            UnityEngine.Random.InitState(seed);
            Engine.Load(GameScene.Name);
            Engine.Frame();
            swapped = At("Ball").x == -1;
        }
        Assert.True(swapped);
    }

    [Fact]
    public void RestartRebuildsTheSceneAndKeepsTheGameLogic()
    {
        var game = Game;
        var ball = GameObject.Find("Ball");
        game.Gems = 5;
        game.BestScore = 9;
        // Resets time scale and score at once. The rebuild takes up to two frames, and the old
        // ball is destroyed by then.
        Call<CameraScript>(c => c.StartGame(GameScene.Name));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, game.Score);
        Engine.Frames(2);
        Assert.True(ball == null);
        // The same GameLogicScript instance survives the reload, so Gems and BestScore set only in
        // memory are kept and shown.
        Assert.Same(game, Game);
        Assert.Equal("BESTSCORE : 9", Get<Text>("Text_BestScore").text);
        Assert.True(Game.IsPaused);
        ball = GameObject.Find("Ball");
        // The LoadScene button reloads the scene too, and still keeps the gem count.
        Call<LoadScene>(l => l.OnclickButton(GameScene.Name));
        Engine.Frame();
        Assert.True(ball == null);
        Assert.Equal(5, Game.Gems);
    }

    [Fact]
    public void HelpPanelOpensAndCloses()
    {
        Call<CameraScript>(c => c.OpenHelpPanel());
        Call<CameraScript>(c => c.CloseHelpPanel());
        Assert.Contains("HelpPanel plays HelpPanel_ScaleUp", Said);
        Assert.Contains("HelpPanel plays HelpPanel_ScaleDown", Said);
    }

    [Fact]
    public void PlayerDataIsSavedAndReadAtTheNextStart()
    {
        Game.BestScore = 12;
        Game.Gems = 4;
        Game.GamesPlayed = 6;
        Game.SaveGameData();
        Start();
        // SaveGameData followed by a reload gives back all three counters unchanged.
        Assert.Equal(new[] { 12, 4, 6 }, new[] { Game.BestScore, Game.Gems, Game.GamesPlayed });
    }

    [Fact]
    public void PauseToggles()
    {
        // The scene starts paused, so the first toggle unpauses and sets time scale to 1.
        Game.TogglePauseGame();
        Assert.False(Game.IsPaused);
        Assert.Equal(1, Time.timeScale);
        Game.TogglePauseGame();
        Assert.True(Game.IsPaused);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ContinueAfterTheRewardedVideoResumesTheRunOnce()
    {
        Play();
        RunUntil(() => Game.GamesPlayed == 1);
        float x = At("Ball").x;
        Call<GameInitiatorScript>(g => g.OnClickContinue());
        Assert.Contains("Rewarded video ad shows", Said);
        // Continue moves the ball 30 units back, unpauses and hides its trail for 60 frames.
        Assert.Equal(x - 30, At("Ball").x, 3);
        Assert.Equal(1, Time.timeScale);
        Assert.False(Game.IsPaused);
        Assert.False(Get<TrailRenderer>("Ball").enabled);
        Assert.Contains("GameOverPanel plays GameOverPanel_ScaleDown", Said);
        Assert.Contains("Banner ad destroyed", Said);
        Assert.False(Get<Button>("ContinueButton").interactable);
        Engine.Frames(60);
        Assert.True(Get<TrailRenderer>("Ball").enabled);
        // The captured output is cleared so the checks below see only what happens at the second
        // game over.
        output.GetStringBuilder().Clear();
        RunUntil(() => Game.GamesPlayed == 2);
        // Continue is offered once per run, and the second game over shows neither the
        // interstitial nor the banner.
        Assert.False(Get<Button>("ContinueButton").interactable);
        Assert.DoesNotContain("Interstitial ad shows", Said);
        Assert.DoesNotContain("Banner ad shows", Said);
    }

    [Fact]
    public void VolumeToggles()
    {
        Call<GameInitiatorScript>(g => g.ToggleVolume());
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("VolumeOff", Get<Image>("VolumeButton").sprite.name);
        Call<GameInitiatorScript>(g => g.ToggleVolume());
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("VolumeOn", Get<Image>("VolumeButton").sprite.name);
    }

    [Fact]
    public void RateOpensTheStoreAddress()
    {
        Call<GameInitiatorScript>(g => g.OnClickRateApp());
        Assert.Contains("OpenURL https://store.example/apps/paralleljump", Said);
    }

    [Fact]
    public void ShareWritesAScreenshotAtTheEndOfTheFrameAndSharesIt()
    {
        string png = Path.Combine(folder, "shared img.png");
        Call<GameInitiatorScript>(g => g.ShareAppDefault());
        // The screenshot is written only when the next frame ends, so the file is not there right
        // after the call.
        Assert.False(File.Exists(png));
        Engine.Frame();
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
        Assert.Contains("Share " + png + " | Download Parallel Jump now! | https://store.example/apps/paralleljump" + Environment.NewLine, Said);
        // The second share variant adds a target package to the logged share line.
        Call<GameInitiatorScript>(g => g.ShareAppFacebook());
        Engine.Frame();
        Assert.Contains("| to com.facebook.katana", Said);
    }

    [Fact]
    public void AnInterstitialShowsOncePerRequest()
    {
        GoogleMobileAdsScript.Instance.ShowInterstitial();
        GoogleMobileAdsScript.Instance.ShowInterstitial();
        // Splitting on the message and dropping the first piece counts how often it was logged.
        // The second call shows nothing, because the first one used up the loaded ad.
        Assert.Single(Said.Split("Interstitial ad shows").Skip(1));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("{\"BestScore\":")]
    [InlineData("")]
    public void UnreadablePlayerDataKeepsTheDefaults(string text)
    {
        // A null case writes no file at all. Each of the three inputs leaves every counter at 0.
        if (text != null) File.WriteAllText(folder + "/playerInfo.dat", text);
        Start();
        Assert.Equal(new[] { 0, 0, 0 }, new[] { Game.BestScore, Game.Gems, Game.GamesPlayed });
    }

    [Fact]
    public void NegativeGemsGoBackToZero()
    {
        // One frame is enough for a negative gem count to be set back to 0.
        Game.Gems = -3;
        Engine.Frame();
        Assert.Equal(0, Game.Gems);
    }

    [Fact]
    public void NoContinueWhenTheRewardedVideoIsNotLoaded()
    {
        // A new, unloaded rewarded ad stands in for the loaded one. EndGame then disables Continue
        // and enables Retry at once, with no countdown.
        GoogleMobileAdsScript.Instance.RewardBasedVideo = new GoogleMobileAds.Api.RewardBasedVideoAd();
        Game.EndGame();
        Assert.False(Get<Button>("ContinueButton").interactable);
        Assert.True(Get<Button>("RetryButton").interactable);
    }

    [Fact]
    public void ATintedBlockScoresNothing()
    {
        var block = GameObject.Find("BlockPrefab(0)");
        // A block tinted to this colour gives no point, even with the ball placed right over it.
        block.GetComponent<SpriteRenderer>().color = new Color(0.2f, 0.4f, 0.2f, 1f);
        GameObject.Find("Ball").transform.position = new Vector3(block.transform.position.x, 2.5f, 0);
        Engine.Frame();
        Assert.Equal(0, Game.Score);
    }
}
