/*
 * Counts a gem when an object tagged "ball" touches its trigger, plays the pickup sound and shows
 * a copy of the "+1" object for one second; a gem touched by a block is hidden instead.
 */
using UnityEngine;

public class GemScript : MonoBehaviour
{
    public AudioClip CoinPickUpSound;

    GameObject AnimSprite;
    public GameObject temp;
    Animator anim;

    void Start()
    {

        AnimSprite = GameObject.Find("+1");

        anim = GameObject.Find("+1").GetComponent<Animator>();

    }


    void Update()
    {


    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        //count the gem when colliding with the ball
        if (collision.gameObject.tag == "ball")
        {

            GameLogicScript.Instance.Gems++;
            gameObject.GetComponent<AudioSource>().PlayOneShot(CoinPickUpSound);

            PlayDestroyAnim(); //show the "+1" animation
        }

        //if any platform collides with gem hide it
        if (collision.gameObject.tag == "type1" || collision.gameObject.tag == "type2")
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
            // Hiding the sprite and disabling the collider, rather than destroying, leaves the
            // object for the generator to destroy later.
            gameObject.GetComponent<PolygonCollider2D>().enabled = false;
        }

    }
    public void PlayDestroyAnim()
    {

        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.GetComponent<PolygonCollider2D>().enabled = false;

       
        //show the animation
        temp = Instantiate(AnimSprite);
        temp.transform.position = gameObject.transform.position;
        // Invoke runs on scaled time, so this delay stops while the game is paused.
        Invoke("DestroySprite", 1);

    }

    public void DestroySprite()
    {
        Debug.Log(temp);
        Destroy(temp);
    }
}
