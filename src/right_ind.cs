/*
 * The first collider entering this trigger, if tagged Player, makes the linked car signal and
 * steer right.
 */
using UnityEngine;

public class right_ind : MonoBehaviour {

	//variable
	public GameObject car;
	private bool turn=false;
	void Start () {
		
	}
	void OnTriggerEnter(Collider col)
	{
		if (!turn) {
			turn=true;
			if (col.gameObject.tag == "Player"){
					car.GetComponent<Traffic_AI>().Switch=2;// right inocator
					
				}
			}
	}
	void Update () {
	
	}
}
