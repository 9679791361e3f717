/*
 * Keeps the camera framed on both balls and drives the in-game score display. Start randomly swaps
 * the two balls' positions and widens the scoreboard panel to the canvas width. Update keeps the
 * camera between the balls and copies the score to ScoreBox each frame. StartGame reloads a scene
 * and resets the shared game state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CameraScript : MonoBehaviour
{
    public static CameraScript Instance { get; set; }

    private GameObject ball;
    private GameObject ball2;

    private Rigidbody2D r;
    private Rigidbody2D r2;

    private Text ScoreBox;
    private Text GemsBox;

    private GameObject Canvas;

    private GameObject WholeGamePanel;

    private float DisFactor;
    

    void Start()
    {
        Instance = this;

        ball = GameObject.Find("Ball");
        ball2 = GameObject.Find("Ball2");

        r = GameObject.Find("Ball").GetComponent<Rigidbody2D>();
        r2 = GameObject.Find("Ball2").GetComponent<Rigidbody2D>();

        ScoreBox = GameObject.Find("ScoreBox").GetComponent<Text>();
        GemsBox = GameObject.Find("GemsBox").GetComponent<Text>();


        Canvas = GameObject.Find("Main Canvas");

        WholeGamePanel = GameObject.Find("WholeGamePanel");


        SwitchBallPos();
        AdjustScreen();

    }

    private void Update()
    {
        // x is the mean of both balls' x plus 1.8: balls at 10 and 14 put the camera at 13.8; y
        // and z stay fixed at 2.51 and −10.
        transform.position = ((new Vector3(r.transform.position.x, 2.51f, -10f) + new Vector3(r2.transform.position.x, 2.51f, -10f)) / 2) + new Vector3(1.8f, 0, 0);

        ScoreBox.text = string.Empty + GameLogicScript.Instance.Score;

    
    }

    private void SwitchBallPos()
    {
        // The int overload excludes its upper bound, so i is 0 or 1 and the swap happens half the
        // time.
        int i = UnityEngine.Random.Range(0, 2);
        if(i == 1)
        {
            Vector3 pos = ball.transform.position;
            ball.transform.position = ball2.transform.position;
            ball2.transform.position = pos;
        }
    }

    public void StartGame(string name)
    {
        SceneManager.LoadScene(name);

        Debug.Log(name + "scene Loaded");

       

        // Score and pause state live on the object kept across scene loads, so they are reset here
        // rather than by the new scene.
        Time.timeScale = 1;

        GameLogicScript.Instance.Score = 0;
        GameLogicScript.Instance.IsPaused = false;
    }


    //toadjust the panel of scoreboard Screen as per different mobile screen size

    public void AdjustScreen()
    {
        float width = Canvas.GetComponent<RectTransform>().sizeDelta.x;

        Debug.Log(width);

        WholeGamePanel.GetComponent<RectTransform>().sizeDelta = new Vector2(width, 320);

    }

   
    public void OpenHelpPanel()
    {
        GameObject.Find("HelpPanel").GetComponent<Animator>().Play("HelpPanel_ScaleUp");
    }
    public void CloseHelpPanel()
    {
        GameObject.Find("HelpPanel").GetComponent<Animator>().Play("HelpPanel_ScaleDown");
    }

}
