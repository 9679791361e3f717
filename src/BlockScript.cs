/*
 * Scores a point when a ball passes a block and ends the game when a ball hits one. Each unscored
 * block casts a vertical ray through its own x every frame. Floor blocks look down for "Ball", and
 * ceiling blocks look up for "Ball2". A pass adds to the score and plays a sound. After 0.2 s it
 * hides the block and shows a tinted copy of the "+1" object for one second.
 */
using UnityEngine;

public class BlockScript : MonoBehaviour
{
    private GameObject Camera;
    private GameObject ball;
    private GameObject ball2;
    public GameObject temp;

    private bool isPassed = false;//checks whether the block has already been passed

    public static bool isGodModeOn = false; //to let the ball pass through the block

    GameObject AnimSprite;
    Animator anim;

    public AudioClip sound2;
    public AudioClip sound1;

    void Start ()
    {
        Camera = GameObject.Find("Main Camera");

        ball = GameObject.Find("Ball");

        ball2 = GameObject.Find("Ball2");

        AnimSprite = GameObject.Find("+1");

        anim = GameObject.Find("+1").GetComponent<Animator>();

    }

  
    void Update ()
    {

        // code for checking whether it is passed or not 
        if (gameObject.tag == "type1" && !isPassed)
        {

            // Casts down from y = 4.5; a ceiling block that is the first collider hit is
            // destroyed.
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(gameObject.transform.position.x, 4.50f), Vector2.down, 100);

            if (hit.collider.tag =="type2")
            {
                Destroy(hit.collider.gameObject);

            }

            // The point counts only when the ball is the first collider under the ray and the
            // block's color is not that exact green.
            if (hit.collider.name == "Ball" && gameObject.GetComponent<SpriteRenderer>().color != new Color(0.2f, 0.4f, 0.2f, 1f) )
            {
             
                GameLogicScript.Instance.Score += 1;
                // Set before the delayed hide, so the block scores at most once.
                isPassed = true;

                gameObject.GetComponent<AudioSource>().PlayOneShot(sound2, 1);

                Invoke("PlayDestroyAnim", .2f);

            }
        }
        if(gameObject.tag=="type2" && !isPassed)
        {
            RaycastHit2D hit = Physics2D.Raycast(new Vector2(gameObject.transform.position.x, 1f), Vector2.up, 100);
          

            if (hit.collider.name == "Ball2" && gameObject.GetComponent<SpriteRenderer>().color != new Color(0.2f, 0.4f, 0.2f, 1f))
            {

                GameLogicScript.Instance.Score += 1;
                isPassed = true;

                gameObject.GetComponent<AudioSource>().PlayOneShot(sound2, 1);
              

                Invoke("PlayDestroyAnim", .2f);

            }

        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
       

        // With god mode on, the block becomes a trigger after this first contact, letting the ball
        // pass through it from then on.
        if (isGodModeOn)
        {
            gameObject.GetComponent<PolygonCollider2D>().isTrigger = true;
        }
        else
        {
            GameLogicScript.Instance.EndGame();
            gameObject.GetComponent<AudioSource>().PlayOneShot(sound1, 1);
        }

    }

    public void PlayDestroyAnim()
    {

        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.GetComponent<PolygonCollider2D>().enabled = false;

       

        // The clone is stored in temp so DestroySprite can remove it one second later.
        temp = Instantiate(AnimSprite);
        temp.GetComponent<SpriteRenderer>().color = new Color(0.3f, 0.7f, 0.1f, 1f);
        temp.transform.position = gameObject.transform.position;
        Invoke("DestroySprite", 1);

    }

    public void DestroySprite()
    {
        Destroy(temp);
    }

}
