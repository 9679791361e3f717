/*
 * Lays gem groups ahead of the ball, alternating between floor positions and flipped ceiling
 * positions. Each group starts a random 4 to 9 units after the previous one. The ten newest parent
 * gems are kept in a sliding window. Once the camera is more than 10 units past the oldest, it is
 * destroyed and a new group is created.
 */
using System;
using UnityEngine;

public class GemGeneratorScript : MonoBehaviour
{
    public GameObject GemPrefab;

    private int GemCount = 0;
    private int GemsDestroyed = 0;

    private bool GemType = true;//true is gems on platform1, false is gems on platform2

    public GameObject Camera;

    public float StartPos1 = 16f;

    private GameObject[] GemArray = new GameObject[10];

    void Start()
    {

        Camera = GameObject.Find("Main Camera");

       

        for (int i = 0; i < 10; i++)
        {
            CreateGems();
        }
    }

    private void Update()
    {

        //if the camera is more than 10 distance ahead the gems 
        //destroy the oldest gem and create a new one

        if (GemArray[0] != null)
        {

            if (Camera.transform.position.x - GemArray[0].transform.position.x > 10)
            {
                DestroyGems();
                CreateGems();
            }

        }

    }

    public void DestroyGems()
    {
        // Found by name, so it relies on GemCount giving each parent gem a distinct name.
        Destroy(GameObject.Find(GemArray[0].name));
        GemsDestroyed++;

    }
    public void CreateGems()
    {
        if (GemType) //if the next platform is gem is type1
        {
            // The int overload excludes 10, so gaps are whole numbers from 4 to 9; from StartPos1
            // = 16 a gap of 6 puts the first gem at x = 22.
            float rand = UnityEngine.Random.Range(4, 10);
            GameObject temp = Instantiate(GemPrefab, new Vector3(StartPos1 + rand, .28f, 0), Quaternion.identity);
            temp.tag = "type3";

            StartPos1 += rand;
            temp.name = "GemPrefab(" + GemCount + ")";
            Debug.Log(temp.name);

            MoveArray();
            GemArray[9] = temp;

            GemCount++;

            // The bound is drawn again on every check, so there are at most four child gems, each
            // 0.5 units further right. They are parented to the main gem, so they go when it is
            // destroyed.
            for (int i = 1; i <= UnityEngine.Random.Range(0, 5); i++) //child gem
            {

                GameObject cGem = Instantiate(GemPrefab, new Vector3(StartPos1 + (i * .5f), .28f, 0), Quaternion.identity);
                cGem.transform.SetParent(temp.transform);

            }

        }

        else
        {
            float rand = UnityEngine.Random.Range(4, 10);
            GameObject temp = Instantiate(GemPrefab, new Vector3(StartPos1 + rand, 4.725f, 0), Quaternion.identity);
            temp.tag = "type4";

            StartPos1 += rand;

            // Rotating 180° about z turns the ceiling gem upside down.
            temp.transform.Rotate(new Vector3(0, 0, 180));

            temp.name = "GemPrefab(" + GemCount + ")";
            Debug.Log(temp.name);

            MoveArray();
            GemArray[9] = temp;

            GemCount++;

            for (int i = 1; i <= UnityEngine.Random.Range(0, 5); i++) //child gem
            {

                GameObject cGem = Instantiate(GemPrefab, new Vector3(StartPos1 + (i * .5f), 4.725f, 0), Quaternion.identity);
                cGem.transform.SetParent(temp.transform);

            }
        }

        GemType = (!GemType);

       
    }

    public void MoveArray()
    {
        for (int i = 0; i <= 8; i++)
        {
            GemArray[i] = GemArray[i + 1];
        }
    }

}
