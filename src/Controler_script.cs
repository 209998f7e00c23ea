/*
 * Trigger for two track markers, told apart by this object's own tag. Entering end_point sends the
 * player back to the start and resumes traffic and coins. Entering traffic_end stops traffic
 * spawning and sets the shared is_stop flag.
 */
using UnityEngine;

public class Controler_script : MonoBehaviour {

	
	private GameObject player;
	public Transform strt_point;
	public Transform end_traffic;
	private GameObject trafic;
	public GameObject[] coin;
	public static bool is_stop;
	

	// Use this for initialization
	void Start () {
		player= GameObject.FindGameObjectWithTag("Player");
		trafic = player.transform.FindChild("Traffic_Inc").gameObject;
		is_stop = false;

	}
	
	void OnTriggerEnter (Collider col){

        if (col.tag == "Player")
        {

            if (this.gameObject.tag == "end_point")
            {
                // Only z is reset, so the player keeps its lateral position and height.
                player.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, strt_point.position.z);

                trafic.GetComponent<traffic_Instantiate>().enabled = true;
                trafic.GetComponent<traffic_Instantiate>().InvokeRepeating("generatecars", 0, 0.7f);
                is_stop = false;
                Coinscontroller.recreate_coin = true;

            }

            if (this.gameObject.tag == "traffic_end")
            {
                print("traffic end");
                is_stop = true;
                // CancelInvoke with no arguments stops every pending Invoke on that component,
                // including the generatecars repetition.
                trafic.GetComponent<traffic_Instantiate>().CancelInvoke();
                trafic.GetComponent<traffic_Instantiate>().enabled = false;
            }

        }

	
	}
}
