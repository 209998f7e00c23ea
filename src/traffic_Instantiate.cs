/*
 * Spawns traffic: starting one second after start, once per second it places a random car prefab
 * at a random path's position.
 */
using UnityEngine;

public class traffic_Instantiate : MonoBehaviour {
	public GameObject[] cars;
	public Transform[] paths;
	private GameObject g;
	private int r;
	private int time_r=0;
	private float time;
	private float time_inc;
	public int sw=0;
	public static int Switch_T=0;
	// Use this for initialization
	void Start () {
		time=0.5f;
		time_r = 0 ;
		time_inc = 3;
		InvokeRepeating("generatecars",1,1);
	}
	// Generate cars in random position
	void generatecars()
	{
		// Integer Random.Range excludes its maximum, so indices stay within the array.
		int path_r=Random.Range(0,paths.Length);
		int cars_r=Random.Range(0,cars.Length);
		Instantiate(cars[cars_r],paths[path_r].position,cars[cars_r].transform.rotation);   
	}
	void Update () {
	
	}
	
}
