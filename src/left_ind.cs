/*
 * The first collider entering this trigger, if tagged Player, makes the linked car signal and
 * steer left.
 */
using UnityEngine;

public class left_ind : MonoBehaviour {

	//variables
	public GameObject car;
	private bool turn=false;
	void Start () {
		
	}
	void OnTriggerEnter(Collider col)
	{
		if (!turn) {
			turn=true;
			if (col.gameObject.tag == "Player"){
					car.GetComponent<Traffic_AI>().Switch=1;//left indecator
				}
			}
	}
	void Update () {
	
	}
}
