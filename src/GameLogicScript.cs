/*
 * Holds the score, best score, gems, games played, mute and pause state on one object that
 * survives scene loads. It saves the persistent part as JSON. Awake keeps the first instance,
 * destroys later copies and loads saved data. EndGame records the run, saves, freezes time and
 * sets up the game-over panel. It offers a continue only when a rewarded video is loaded and none
 * was used yet.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;


/// <summary>
/// Only these three fields reach the save file; Score, IsMuted and Level are not stored.
/// </summary>
[System.Serializable]
class PlayerData
{
    public int BestScore;
    public int Gems;
    public int GamesPlayed;
   
    
}

public class GameLogicScript : MonoBehaviour
{

    public static GameLogicScript Instance { get; set; }


   
    public int Score = 0;
    public bool IsPaused = false;
    public int Level = 1;
    public int BestScore = 0;
    public int GamesPlayed = 0;
    public int Gems = 0;

    public bool IsMuted = false;

    void Awake()
    {

        Application.targetFrameRate = 60;

        //creating a persistent game logic game object to have acces to the score and best score 
        //throughout the game

        if (Instance == null)
        {
            Instance = this;
            // Keeps this object, and the values in its fields, when a new scene loads.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        LoadGameData();
       
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(Gems < 0) //prevent gems become negative to avoid exploit
        {
            Gems = 0;
        }
    }


    //to save important game data to load them back later

    public void SaveGameData()   
    { 
        PlayerData data = new PlayerData();
        data.BestScore = BestScore;
        data.Gems = Gems;
        data.GamesPlayed = GamesPlayed;
        
        File.WriteAllText(Application.persistentDataPath + "/playerInfo.dat", JsonUtility.ToJson(data));

    }

    public void LoadGameData()
    {
        // When the save file does not exist, or its JSON cannot be parsed, or the result is null,
        // the current field values stay unchanged.
        if(File.Exists(Application.persistentDataPath + "/playerInfo.dat"))
        {
            PlayerData data;
            try
            {
                data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(Application.persistentDataPath + "/playerInfo.dat"));
            }
            catch (System.ArgumentException)
            {
                return;
            }

            if (data == null)
            {
                return;
            }

            BestScore = data.BestScore;
            Gems = data.Gems;
            GamesPlayed = data.GamesPlayed;
        }
    }

    public void TogglePauseGame() //used to pause or resume the game
    {
        // Works through Instance, so calling it on any copy changes the shared pause state;
        // timeScale 0 freezes physics and scaled timers.
        Instance.IsPaused = (!Instance.IsPaused);
        if (Instance.IsPaused)
        { 
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }

    }

    //used to end the game either by falling or colliding
    public void EndGame()
    {
        if(Instance.Score > Instance.BestScore)
        {
            Instance.BestScore = Instance.Score;
           
        }

        GamesPlayed++;
       

        // Saved at every game over, so the new best score and play count are on disk as soon as
        // the run ends.
        Instance.SaveGameData();

        Instance.IsPaused = true;
        Time.timeScale = 0;

        GameObject GameOverPanel = GameObject.Find("GameOverPanel");

        GameOverPanel.GetComponent<Animator>().Play("GameOverPanel_default");

        

        GameObject scoreTex = GameObject.Find("ScoreText");
        GameObject bestScoreTex = GameObject.Find("BestScoreText");

        scoreTex.GetComponent<Text>().text = string.Empty + Score;
        bestScoreTex.GetComponent<Text>().text = string.Empty + BestScore;

        //disable continue button is reward video is not ready
        if (!GoogleMobileAdsScript.Instance.RewardBasedVideo.IsLoaded() || GameInitiatorScript.IsContinued)
        {
            GameObject.Find("ContinueButton").GetComponent<Button>().interactable = false;
        }

        // The countdown runs only when a continue is offered, keeping Retry locked for five
        // seconds.
        if(GameObject.Find("ContinueButton").GetComponent<Button>().interactable == true)
        {
            StartCoroutine(Countdown());
        }

        // Interstitial and banner appear only on a game over that did not follow a continue.
        if(GameInitiatorScript.IsContinued == false)
        {
            GoogleMobileAdsScript.Instance.ShowInterstitial();
            GoogleMobileAdsScript.Instance.RequestBanner();

        }

        GameObject.Find("ScoreBox").GetComponent<Text>().color = new Color(0, 161, 11, 0) / 255f;

    }


   

    //for Retry button 5 second counter

    IEnumerator Countdown()
    {
        int counter = 5;
        GameObject.Find("RetryButton").GetComponent<Button>().interactable = false;
        while (counter > 0)
        {
            GameObject.Find("RetryButton_text").GetComponent<Text>().text = string.Empty + counter;
            // Real-time wait, since timeScale is 0 on the game-over screen: the button shows 5, 4,
            // 3, 2, 1, then RETRY.
            yield return new WaitForSecondsRealtime(1);
            counter--;
        }
        GameObject.Find("RetryButton_text").GetComponent<Text>().text = "RETRY";
        GameObject.Find("RetryButton").GetComponent<Button>().interactable = true;
    }
}
