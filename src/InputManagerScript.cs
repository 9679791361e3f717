/*
 * Moves two Rigidbody2D balls: each frame both get a fixed horizontal speed, and taps, arrow keys
 * or swipes add a vertical kick, up for Ball and down for Ball2, only while that ball's BallScript
 * reports OnGround.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InputManagerScript : MonoBehaviour
{
	public float UpThrust;
	public float Velocity;
	GameObject Ball;
	GameObject Ball2;
	Rigidbody2D r;
	Rigidbody2D r2;
	float touchStartY;

	// Use this for initialization
	void Start ()
	{
		Ball = GameObject.Find ("Ball");
		r = Ball.GetComponent<Rigidbody2D> ();
		Ball2 = GameObject.Find ("Ball2");
		r2 = Ball2.GetComponent<Rigidbody2D> ();
	}

	// Update is called once per frame
	void Update ()
	{
		// Overwrites only x, keeping the vertical speed that jumps and gravity produce.
		r.velocity = new Vector2 (Velocity, r.velocity.y);
		r2.velocity = new Vector2 (Velocity, r2.velocity.y);
		if (!GameLogicScript.Instance.IsPaused) {
			for (int i = 0; i < Input.touchCount; i++) {
				if (Input.GetTouch (i).phase == TouchPhase.Began) {
					// The right half of the screen lifts Ball and the left half pushes Ball2 down;
					// a tap exactly at the midpoint does neither.
					if (Input.GetTouch (i).position.x > Screen.width / 2 && Ball.GetComponent<BallScript> ().OnGround) {
						r.velocity += new Vector2 (0, UpThrust);
					} else if (Input.GetTouch (i).position.x < Screen.width / 2 && Ball2.GetComponent<BallScript> ().OnGround) {
						r2.velocity += new Vector2 (0, -UpThrust);
					}
				}
			}
		}

		if (Input.GetKeyDown ("up") && Ball.GetComponent<BallScript> ().OnGround) {
			r.velocity += new Vector2 (0, UpThrust);
		}
		if (Input.GetKeyDown ("down") && Ball2.GetComponent<BallScript> ().OnGround) {
			r2.velocity += new Vector2 (0, -UpThrust);
		}

		if (Input.GetKeyDown (KeyCode.Space) && Ball2.GetComponent<BallScript> ().OnGround) {
			Time.timeScale %= 2;
		}
	}

	//осуществляется проверка touch эвентов
	public void CheckSwipe ()
	{
		for (int i = 0; i < Input.touchCount; i++) {
			Touch t = Input.GetTouch (i);

			float touchEndY = 0;

			// touchStartY is kept in a field so that a later Ended phase can compare against it;
			// with several touches, the latest Began overwrites it.
			if (t.phase == TouchPhase.Began) {
				touchStartY = t.position.y;
				touchEndY = touchStartY;
			} else if (t.phase == TouchPhase.Ended) {
				touchEndY = t.position.y;
				if (touchEndY > touchStartY && Ball.GetComponent<BallScript> ().OnGround) {
					r.velocity += new Vector2 (0, UpThrust);
				} else if (touchEndY < touchStartY && Ball2.GetComponent<BallScript> ().OnGround) {
					r2.velocity += new Vector2 (0, -UpThrust);
				}
			}
		}
			

	}
}
