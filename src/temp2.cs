using UnityEngine;

public class temp2 : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Same world-space speed of 20 as Traffic_AI, so this object stays level with traffic
		// cars.
		transform.Translate (Vector3.forward * 20 * Time.deltaTime, Space.World);

	}
}
