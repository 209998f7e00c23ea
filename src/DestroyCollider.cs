/*
 * Destroys any object tagged Respawn or bus that enters this trigger.
 */
using UnityEngine;

public class DestroyCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider coldr)
	{
		if(coldr.gameObject.tag=="Respawn" || coldr.gameObject.tag == "bus")
			Destroy (coldr.gameObject);
	}
}
