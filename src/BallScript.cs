/*
 * Keeps OnGround in step with contact against colliders tagged "floor", and at start gives the
 * ball its red color with its trail hidden.
 */
using UnityEngine;

public class BallScript : MonoBehaviour
{
    public bool OnGround = false;


    private void Start()
    {
        GetComponent<SpriteRenderer>().color = new Color(0.74f, 0.07f, 0.07f, 1f);
        GetComponent<TrailRenderer>().startColor = new Color(0.74f, 0.07f, 0.07f, 1f);
        // The trail stays off until the start screen's StartGame turns it on.
        GetComponent<TrailRenderer>().enabled = false;

    }


    private void Update()
    {

       
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("floor"))
        {
            OnGround = true;
        }
       
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.CompareTag("floor"))
        {
            OnGround = false;
        }

       
    }


}
