/*
 * Runs the start screen and the flow around a run. On load it pauses the game and fills the menu
 * texts from saved data. On tap it plays the intro animations, unpauses and shows the score box
 * after one second. It also handles muting, the rewarded continue, rating and screenshot sharing.
 * A continue first shows a video ad, and ContinueGame then resumes play 30 units back with trails
 * off for one real second. IsContinued is static and set false only in Start, so it allows one
 * continue per scene load.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;
using System.Collections;


public class GameInitiatorScript : MonoBehaviour
{
    public static GameInitiatorScript Instance { get; set; }

    public Sprite VolumeOn;
    public Sprite VolumeOff;

    public static bool IsContinued;

    public AudioClip StartSound;

    private void Start()
    {
        Instance = this;

        // The game is expected unpaused here, so this toggle pauses it and sets timeScale to 0
        // until StartGame toggles again.
        GameLogicScript.Instance.TogglePauseGame();

        IsContinued = false;

        Initiate();

        GoogleMobileAdsScript.Instance.RequestInterstitial();
        GoogleMobileAdsScript.Instance.RequestRewardedVideo();
        GoogleMobileAdsScript.Instance.ClearAllBanners();
    }

    private void Update()
    {

    }

    public void Initiate()
    {
        // Dividing the color by 255 scales every channel, alpha included, giving roughly (0, 0.69,
        // 0.05, 0): the score box starts fully transparent.
        GameObject.Find("ScoreBox").GetComponent<Text>().color = new Color(0, 176, 12, 0) / 255f;
       


        GameObject.Find("Text_BestScore").GetComponent<Text>().text = "BESTSCORE : " + GameLogicScript.Instance.BestScore;
        GameObject.Find("TextGemsBox").GetComponent<Text>().text = string.Empty + GameLogicScript.Instance.Gems;
        GameObject.Find("Text_GamesPlayed").GetComponent<Text>().text = "GAMES PLAYED : " + GameLogicScript.Instance.GamesPlayed;

        GameObject volumeButton = GameObject.Find("VolumeButton");

        //set correct sprites for the sound button
        if (GameLogicScript.Instance.IsMuted) 
        {
            volumeButton.GetComponent<Image>().sprite = VolumeOff;
        }
        else
        {
            volumeButton.GetComponent<Image>().sprite = VolumeOn;
        }
    }

    public void StartGame()
    {
        

        GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(StartSound, 1);

        GameObject.Find("Main Camera").GetComponent<Animator>().Play("Camera_ZoomOut");
        GameObject.Find("Title").GetComponent<Animator>().Play("Title_GoUp");
        GameObject.Find("VolumeButton").GetComponent<Animator>().Play("VolumeButton_Anim");
        GameObject.Find("RateButton").GetComponent<Animator>().Play("RateButton_Anim");
        GameObject.Find("ShareButton").GetComponent<Animator>().Play("ShareButton_Anim");
        GameObject.Find("StoreButton").GetComponent<Animator>().Play("StoreButton_Anim");
        GameObject.Find("GemsBox").GetComponent<Animator>().Play("GemsBox_anim");
        GameObject.Find("Text_BestScore").GetComponent<Animator>().Play("Text_BestScore_Anim");
        GameObject.Find("Text_GamesPlayed").GetComponent<Animator>().Play("Text_GamesPlayed_Anim");


        GameObject.Find("Ball").GetComponent<TrailRenderer>().enabled = true;
        // Alpha 0 hides the ball sprite, leaving only its trail visible.
        GameObject.Find("Ball").GetComponent<SpriteRenderer>().color = new Color(0.74f, 0.07f, 0.07f, 0f);

        GameObject.Find("Ball2").GetComponent<TrailRenderer>().enabled = true;
        GameObject.Find("Ball2").GetComponent<SpriteRenderer>().color = new Color(0.74f, 0.07f, 0.07f, 0f);

        GameLogicScript.Instance.TogglePauseGame();
        GameObject.Find("TapButton").SetActive(false);
        // Invoke counts scaled time, so this fires one second after the toggle above has set
        // timeScale back to 1.
        Invoke("IsStartedDelay", 1);

       
    }

    //invoked after starting the game 
    private void IsStartedDelay()
    {
        // Turning off the animator stops the zoom-out clip from setting the camera transform,
        // leaving CameraScript to move it.
        GameObject.Find("Main Camera").GetComponent<Animator>().enabled = false;
        Debug.Log(GameObject.Find("Ball").transform.position.x);

        GameObject.Find("StartScreen").SetActive(false);
        GameObject.Find("ScoreBox").SetActive(true);

        // Alpha 157/255 ≈ 0.62 makes the score box partly see-through.
        GameObject.Find("ScoreBox").GetComponent<Text>().color = new Color(0, 161, 11, 157) / 255f;




       
    }

    private void RestoreChanges()
    {

        
    }

    //called on clicking the volume button
    public void ToggleVolume()
    {
        GameObject volumeButton = GameObject.Find("VolumeButton");

        // Mute state lives on the persistent logic object; this method sets the listener volume
        // and the button sprite to match it.
        GameLogicScript.Instance.IsMuted = (!GameLogicScript.Instance.IsMuted);

        if (!GameLogicScript.Instance.IsMuted)
        {
            AudioListener.volume = 1;
            volumeButton.GetComponent<Image>().sprite = VolumeOn;

        }
        else
        {
            AudioListener.volume = 0;
            volumeButton.GetComponent<Image>().sprite = VolumeOff;
               
        }

    }

    public void OnClickContinue() //called on clicking the continue button
    {
        GoogleMobileAdsScript.Instance.ShowVideoAd();

        // Disabled right away so the video ad cannot be requested twice from one game over.
        GameObject.Find("ContinueButton").GetComponent<Button>().interactable = false;

    }

    public void ContinueGame()
    {
        Time.timeScale = 1;

        // EndGame checks this flag to grey out the continue button and skip the interstitial on
        // the next game over.
        IsContinued = true;
        GameLogicScript.Instance.IsPaused = false;
        
        GameObject Ball = GameObject.Find("Ball");
        GameObject Ball2 = GameObject.Find("Ball2");

       

        //turn off trail render to avoid line between platforms
        Ball.GetComponent<TrailRenderer>().enabled = false;
        Ball2.GetComponent<TrailRenderer>().enabled = false;


        //change position of the ball and camera to access 
        Ball.transform.position -= new Vector3(30, -2, 0);
        Ball2.transform.position -= new Vector3(30, 2, 0);
        GameObject.Find("Main Camera").transform.position -= new Vector3(30, 0, 0);

        StartCoroutine(StartTrailRenderer());
   
        GameObject GameOverPanel = GameObject.Find("GameOverPanel");

        GameOverPanel.GetComponent<Animator>().Play("GameOverPanel_ScaleDown");

        GameObject.Find("ScoreBox").GetComponent<Text>().color = new Color(0, 161, 11, 157) / 255f;

        GoogleMobileAdsScript.Instance.ClearAllBanners();

    }

    //to avoid line between platform after play field is changed
    IEnumerator StartTrailRenderer()
    {
        GameObject Ball = GameObject.Find("Ball");
        GameObject Ball2 = GameObject.Find("Ball2");



        // Counts unscaled time, independent of timeScale.
        yield return new WaitForSecondsRealtime(1);

        Ball.GetComponent<TrailRenderer>().enabled = true;
        Ball2.GetComponent<TrailRenderer>().enabled = true;


    }

    public void OnClickRateApp() //called on clicking the rate button
    {
        Application.OpenURL("https://store.example/apps/paralleljump");

    }

    public void ShareAppFacebook() //called on clicking the share button
    {
        StartCoroutine(ShareApp("facebook"));
    }

    public void ShareAppDefault()
    {
        StartCoroutine(ShareApp("default"));
    }

    //share the app with screenshot
    IEnumerator ShareApp(string Platform)
    {
        // Pixels are read only after the frame has finished rendering, so the screenshot holds the
        // full frame.
        yield return new WaitForEndOfFrame();
        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();

        string filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
        // The PNG goes to a fixed name in the temporary cache, overwriting any earlier share
        // image.
        File.WriteAllBytes(filePath, ss.EncodeToPNG());

        // To avoid memory leaks
        Destroy(ss);
        if (Platform == "facebook")
        {
            // This branch sets a target app package; the "default" branch lets the user choose the
            // app, and any other platform value shares nothing.
            new NativeShare().AddFile(filePath).SetSubject("Download Parallel Jump Now!").SetText("https://store.example/apps/paralleljump").SetTarget("com.facebook.katana", null).Share();
        }
        if(Platform == "default")
        {
            new NativeShare().AddFile(filePath).SetSubject("Download Parallel Jump now!").SetText("https://store.example/apps/paralleljump").Share();
        }


    }

}
