using UnityEngine;

public class buletscript : MonoBehaviour {

	//variable
	public GameObject Fire;
	//bullet instantiate then after 4 sec bullet is destroyed
	void Start () {	
		// Lifetime cap of 4 s; at 110 units per second a bullet travels about 440 units.
		Destroy (gameObject, 4);
	}
	//if car is hit then it will disappear
	void OnTriggerEnter (Collider col)
	{
		// Hit cars are tagged Respawn or bus; the fire effect outlives the car and is removed
		// after 8 s.
		if (col.gameObject.tag == "Respawn" || col.gameObject.tag == "bus") 
		{
			GameObject g=Instantiate (Fire, col.gameObject.transform.position, Quaternion.identity) as GameObject;
			Destroy (col.gameObject);
			Destroy(g,8);
			Destroy (gameObject);
		}
	}
	void Update () {
		transform.Translate (Vector3.forward * 110 *Time.deltaTime);
	}
}
