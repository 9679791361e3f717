/*
 * Spawns obstacle blocks ahead of the ball, alternating between short floor blocks and flipped
 * ceiling blocks. Each block sits a random gap after the previous one, and the gap range narrows
 * as the ball moves right. The ten newest blocks are kept in a sliding window. Update destroys the
 * oldest once the camera is more than 10 units past it and creates a replacement, so ten blocks
 * stay queued.
 */
using System;
using UnityEngine;

public class BlockGeneratorScript : MonoBehaviour
{

    public static BlockGeneratorScript Instance { get; set; }

    public GameObject BlockPrefab;

    private float StartPos1 = 20;
    private float MaxDis = 8, StartPos2 = 10;
    /// <summary>
    /// Slot 0 holds the oldest block and slot 9 the newest; MoveArray shifts everything down before
    /// each insert.
    /// </summary>
    private GameObject[] BlockArray = new GameObject[10];

    private float factor, k;
    private GameObject Ball;

    private bool BlockType = true;

    private int BlockCount;
    private int BlocksDestroyed;

    private GameObject Camera;

    void Awake()
    {
        Instance = this;

        Ball = GameObject.Find("Ball");

        Camera = GameObject.Find("Main Camera");

        // Cap for factor: at 330, factor/25 is 13.2, so the upper gap bound stays above the lower
        // one (25 − 13.2 = 11.8 > 3 and 20 − 13.2 = 6.8 > 4).
        k = 330;

        for (int i = 0; i < 10; i++)
        {
            CreateBlocks();
        }
    }

    public void CreateBlocks()
    {

        if (BlockType)
        {

            factor = 3 * Ball.transform.position.x;

            if (factor > k)
            {
                factor = k;
            }


            float t = UnityEngine.Random.Range(.5f, .65f);
            // Worked example: with the ball at x = 0 the gap is 1.5 to 12.5; once factor is capped
            // it is 1.5 to 5.9.
            float rand = UnityEngine.Random.Range(3f, 25f - (factor / 25)) / 2;
            GameObject temp = Instantiate(BlockPrefab, new Vector3(StartPos1 + rand, t, 0), Quaternion.identity);

            temp.tag = "type1";


            StartPos1 += rand;
            temp.transform.localScale = new Vector3(.43f, t/2.53f, 1f);
            temp.name = "BlockPrefab(" + BlockCount + ")";
            MoveArray();
            BlockArray[9] = temp;
            BlockCount++;
        }
        else
        {
            factor = 2 * Ball.transform.position.x;

            if (factor > k)
            {
                factor = k;
            }

            float t = UnityEngine.Random.Range(4.55f, 4.4f);
            float rand2 = UnityEngine.Random.Range(4f, 20f - (factor / 25)) / 2;
            GameObject temp2 = Instantiate(BlockPrefab, new Vector3(StartPos1 + rand2, t, 0), Quaternion.identity);

            temp2.tag = "type2";

            StartPos1 += rand2;

            // Height shrinks as t rises, e.g. t = 4.5 gives (5.05 − 4.5) / 2.53 ≈ 0.22; the block
            // is then lowered slightly and flipped to hang from above.
            temp2.transform.localScale = new Vector3(.43f, (5.05f - t) / 2.53f, 1f);
           
            temp2.transform.position += new Vector3(0f, -.05f, 0f);
            temp2.transform.Rotate(new Vector3(0, 0, 180));

            temp2.name = "BlockPrefab(" + BlockCount + ")";
            MoveArray();
            BlockArray[9] = temp2;
            BlockCount++;
        }

        BlockType = (!BlockType);

    }

    public void DestroyBlocks()
    {
        Destroy(GameObject.Find(BlockArray[0].name));
        BlocksDestroyed++;
    }

    public void MoveArray()
    {
        for (int i = 0; i <= 8; i++)
        {
            BlockArray[i] = BlockArray[i + 1];
        }
    }

    private void Update()
    {
        if (BlockArray[0] != null)
        {

            if (Camera.transform.position.x - BlockArray[0].transform.position.x > 10)
            {
                // Destroy runs first because CreateBlocks shifts slot 0 out of the array.
                DestroyBlocks();
                CreateBlocks();
            }
        }
        else
        {
            // A ceiling block removed by a floor block's raycast leaves its slot empty; a new block
            // takes its place, keeping ten ahead.
            CreateBlocks();
        }
    }

}
