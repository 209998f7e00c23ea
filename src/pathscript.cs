using UnityEngine;

public class pathscript : MonoBehaviour {

	//variables
	public Transform path;

	void Start () {
		// initializing path to find object path in 
		path=GameObject.FindGameObjectWithTag("Player").transform.FindChild("Traffic_Inc").transform;
	}
	//this path is used to match Z vlaue of the car with the main car 
	void Update () {
		// Only z follows the player's child; x and y stay where the lane was placed.
		transform.position =new Vector3(transform.position.x,transform.position.y,path.position.z);
	}
}
