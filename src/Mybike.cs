/*
 * Drives the player's bike: each physics step sets its velocity from speed and device tilt, and
 * collisions with certain tags end the run. speed_down sets cruise speed from the saved bike_no
 * and plays the normal sound. speed_up sets 80 and the boost sound while a press starts with
 * GameGUI.fuel_val above zero. is_boost is static and tracks which of the two is active.
 */
using UnityEngine;

public class Mybike : MonoBehaviour
{

	public GameObject backwheel;
	public float speed;
	public AudioClip normal_sound;
	public AudioClip boost_sound;
	private bool boost;
	public static bool is_boost;
	private float temp;
	private Vector3 movement;

	// Use this for initialization
	void Start ()
	{

				boost = false;
				speed_down ();
				temp = 0.2f;
		
	}

	void OnCollisionEnter (Collision col)
	{


				// A hit ends the run: it flags GameGUI.is_Over, banks the run's coins into
				// total_coins, mutes audio and freezes time.
				if (col.collider.tag == "side" || col.collider.tag == "Respawn" || col.collider.tag == "bus") {
						print ("Colides");
						GameGUI.is_Over = true;
						PlayerPrefs.SetInt ("total_coins", PlayerPrefs.GetInt ("total_coins") + GameGUI.coin_count);
						audio.volume = 0f;
						Time.timeScale = 0f;
				}
		}
	
	void speed_up ()
	{

				is_boost = true;
				speed = 80f;
				audio.clip = boost_sound;
				audio.Play ();
		
	}

	void speed_down ()
	{

		// bike_no 0 gives 40, 1 gives 44, and any other value gives 48.
		if (PlayerPrefs.GetInt ("bike_no") == 0) {
			speed = 40f;
		} else if (PlayerPrefs.GetInt ("bike_no") == 1) {
			speed = 44f;
		} else {
			speed = 48f;
		}
				
				audio.clip = normal_sound;
				audio.Play ();
				is_boost = false;
		
	}

	// Update is called once per frame
	void Update ()
	{

		backwheel.transform.Rotate (Vector3.right * 2);

		// Once fuel is gone, a boost ends and the bike goes back to cruise.
		if (GameGUI.fuel_val <= 0 && is_boost) {
			speed_down();
		}
		
		if (Input.GetMouseButtonDown (0)) {
			
			if(GameGUI.fuel_val >0)
			{
				speed_up ();
			}
		} else if (Input.GetMouseButtonUp (0)) {
						speed_down ();
				}
		
	}

	void FixedUpdate ()
	{

				
						
						// A tilt within ±0.02 counts as level. A tilt of 0.5 gives movement
						// (0.5,0,1), a yaw of 5° and a roll of -20°. At speed 40 the velocity is
						// (20,0,40).
						if (Input.acceleration.x > 0.02f || Input.acceleration.x < -0.02f) {
				movement = new Vector3(Input.acceleration.x,0,1);
								transform.eulerAngles = new Vector3(0,Input.acceleration.x * 10, (Input.acceleration.x * -40));
						} else {
								movement = new Vector3 (0, 0, 1);
						}
						rigidbody.velocity = movement*speed;
		

				
				
		}
}
