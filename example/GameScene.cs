// The scene that the scripts look up, built as the engine would load it: the host's part, no more.
using UnityEngine;
using UnityEngine.UI;

public static class GameScene
{
    /// <summary>
    /// Key under which Program registers Build and then loads the scene.
    /// </summary>
    public const string Name = "Game";

    public static void Build()
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<CameraScript>();
        camera.AddComponent<AudioSource>();
        camera.AddComponent<Animator>();

        new GameObject("GameLogic").AddComponent<GameLogicScript>();
        var initiator = new GameObject("GameInitiator").AddComponent<GameInitiatorScript>();
        initiator.VolumeOn = new Sprite("VolumeOn");
        initiator.VolumeOff = new Sprite("VolumeOff");
        initiator.StartSound = new AudioClip("StartSound");
        // A jump rises about 2.5 units in 1.4 s, over the tallest block (1.3) and under the ceiling's.
        var input = new GameObject("InputManager").AddComponent<InputManagerScript>();
        input.Velocity = 5;
        input.UpThrust = 7;

        // A block's box is 5.06 tall at scale 1, so one scaled by t/2.53 at y t stands on the floor.
        var block = Engine.Prefab("BlockPrefab");
        // The prefab stays outside the scene, and each Instantiate copy gets clones of these
        // components with the same field values, so the sounds and box size set here reach every
        // block.
        var blockScript = block.AddComponent<BlockScript>();
        blockScript.sound1 = new AudioClip("Crash");
        blockScript.sound2 = new AudioClip("Pass");
        block.AddComponent<SpriteRenderer>();
        // Half is size times localScale over two: for t 1.3 the scale is 1.3/2.53 ≈ 0.514, so the
        // half-height is 5.06 × 0.514 / 2 = 1.3 and the bottom sits at y 0, the Floor's top.
        block.AddComponent<PolygonCollider2D>().size = new Vector2(1, 5.06f);
        block.AddComponent<AudioSource>();
        new GameObject("BlockGenerator").AddComponent<BlockGeneratorScript>().BlockPrefab = block;

        var gem = Engine.Prefab("GemPrefab");
        gem.AddComponent<GemScript>().CoinPickUpSound = new AudioClip("CoinPickUp");
        gem.AddComponent<SpriteRenderer>();
        var gemCollider = gem.AddComponent<PolygonCollider2D>();
        gemCollider.size = new Vector2(.3f, .3f);
        // As a trigger, the gem only sends OnTriggerEnter2D on overlap and never pushes a ball
        // out.
        gemCollider.isTrigger = true;
        gem.AddComponent<AudioSource>();
        new GameObject("GemGenerator").AddComponent<GemGeneratorScript>().GemPrefab = gem;

        new GameObject("GoogleMobileAds").AddComponent<GoogleMobileAdsScript>();
        new GameObject("LoadScene").AddComponent<LoadScene>();

        // Ball runs on the floor (top at y 0), Ball2 under the ceiling (underside at y 5), a unit behind.
        Ball("Ball", 0, .225f, 1);
        // A gravity scale of −1 makes gravity pull Ball2 upward, which holds it against the
        // Ceiling.
        Ball("Ball2", -1, 4.775f, -1);
        // Both walls carry the tag "floor", so a check on that tag treats the Ceiling as floor
        // too.
        Wall("Floor", -.5f);
        Wall("Ceiling", 5.5f);

        var plusOne = new GameObject("+1");
        plusOne.AddComponent<SpriteRenderer>();
        plusOne.AddComponent<Animator>();

        // This reads Screen.width and height, so Program sets them before it loads the scene.
        new GameObject("Main Canvas").AddComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
        new GameObject("WholeGamePanel").AddComponent<RectTransform>();
        // Get reuses an active object of the same name, so GemsBox, Text_BestScore,
        // Text_GamesPlayed and VolumeButton, each named twice below, end up as one object with
        // both components.
        foreach (var name in new[] { "ScoreBox", "GemsBox", "TextGemsBox", "Text_BestScore", "Text_GamesPlayed", "ScoreText", "BestScoreText", "RetryButton_text" })
            Get(name).AddComponent<Text>();
        Get("VolumeButton").AddComponent<Image>();
        Get("ContinueButton").AddComponent<Button>();
        Get("RetryButton").AddComponent<Button>();
        foreach (var name in new[] { "Title", "VolumeButton", "RateButton", "ShareButton", "StoreButton", "GemsBox", "Text_BestScore", "Text_GamesPlayed", "HelpPanel", "GameOverPanel" })
            Get(name).AddComponent<Animator>();
        // These are made bare so that a lookup by name finds them.
        Get("TapButton");
        Get("StartScreen");
    }

    static GameObject Get(string name)
    {
        // Only active objects are found; nothing is deactivated during Build, so a name used twice
        // gives one object.
        return GameObject.Find(name) ?? new GameObject(name);
    }

    static void Ball(string name, float x, float y, float gravityScale)
    {
        // It is tagged "ball" and has a body, so gravity moves it and push-out stops it at the
        // walls.
        var ball = new GameObject(name) { tag = "ball" };
        ball.transform.position = new Vector3(x, y, 0);
        ball.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
        ball.AddComponent<Collider2D>().size = new Vector2(.45f, .45f);
        ball.AddComponent<SpriteRenderer>();
        ball.AddComponent<TrailRenderer>();
        ball.AddComponent<BallScript>();
    }

    static void Wall(string name, float y)
    {
        var wall = new GameObject(name) { tag = "floor" };
        wall.transform.position = new Vector3(0, y, 0);
        // The wall is a million units wide, so a ball stays over it anywhere within ±500000 of x.
        wall.AddComponent<Collider2D>().size = new Vector2(1000000, 1);
    }
}
