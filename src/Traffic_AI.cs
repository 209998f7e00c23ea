using UnityEngine;

public class Traffic_AI : MonoBehaviour {

	//variables
	public GameObject left_ind;
	public GameObject right_ind;
	private GameObject player;
	public bool is_stop;
	public float dis;
	public int move;
	private bool is_invoked;
	private bool turn;
	public int Switch;
	private float ind_time=1;

	void Start () {
		// Random.Range with ints excludes the max, so move is 0, 1 or 2 and one car in three can
		// change lane.
		move=Random.Range(0,3);
		//only cars with move == 1 change lane
		right_ind.SetActive(false);
		left_ind.SetActive (false);
		is_stop=false;
		//avoid calling more time
		is_invoked=true;
		turn=true;
		if(player==null)
		{
			player=GameObject.FindGameObjectWithTag("Player");
		}
		//reset the rotation to 0
		transform.eulerAngles = Vector3.up * 0;
	}

	/// <summary>
	/// it will blink the left indecator
	/// </summary>
	void Left_Indecator()
	{
			right_ind.SetActive(false);
			//at start time we will reset the indecator timer
			if (ind_time <= 1.5f) 
			{ind_time = 2f;}
			//and after that we will on and off it
			else if (ind_time <= 2f && ind_time > 1.8) {  
			left_ind.SetActive (false);
			ind_time -= 1 * Time.deltaTime;}
			else if (ind_time <= 1.8 && ind_time > 1.5f) {  
			left_ind.SetActive (true);
			ind_time -= 1 * Time.deltaTime;}
        
	
	}
	/// <summary>
    /// it will blink the right indecator
 	/// </summary>
	void Right_Indecator()
	{
			left_ind.SetActive(false);
			//at start time we will reset the indecator timer
			if (ind_time <= 1.5f) 
			{ind_time = 2f;}
			//and after that we will on and off it
			else if (ind_time <= 2f && ind_time > 1.8) {  
			right_ind.SetActive (false);
			ind_time -= 1 * Time.deltaTime;}
			else if (ind_time <= 1.8 && ind_time > 1.5f) {  
			right_ind.SetActive (true);
			ind_time -= 1 * Time.deltaTime;}
        
	
	}
	/// <summary>
    /// this function use with delay time
 	/// </summary>
	void cancelturn()
	{
		print("turn "+gameObject);
		turn=false;
	}
	/// <summary>
	/// Cars only run their lane-change logic within 80 units of the player, or 120 while boosting,
	/// and only while x is in [1127, 1145).
	/// </summary>
	void Update () {
	
		if (!Controler_script.is_stop) {
			transform.Translate (Vector3.forward * 20 * Time.deltaTime, Space.World);
			if (move == 1) {
				// player comes from the Player tag in Start; with no tagged object this throws.
				dis = Vector3.Distance (player.transform.position, transform.position);
				float maxdis = 0;
				if (Mybike.is_boost == false) {
					maxdis = 80;
				} else {
					maxdis = 120;
				}
				if (dis < maxdis) {
					if (transform.position.x >= 1127f) {
						if (transform.position.x < 1145f) {
							if (is_invoked == true) {
								is_invoked = false; 
								if (gameObject.tag == "bus") {
									print ("tag is " + gameObject);
									// A bus steers for 2 s, other cars for 3 s, before turn goes
									// false for good.
									Invoke ("cancelturn", 2f);
								} else {
									Invoke ("cancelturn", 3);
								}
							}
							
							if (turn == true) { 
			
									// Switch is 0 until a left_ind or right_ind trigger sets it,
									// and then the car keeps going straight.
									if (Switch == 1) {
									// will make indecator sign to on
											Left_Indecator();
									} else if (Switch == 2) {
									// will make indecator sign to on
											Right_Indecator();
									}
									if (Switch == 2) {
											transform.Translate (Vector3.right * 9 * Time.deltaTime);
											// Translate uses local space while the car is yawed 10
											// degrees, so the sideways step is along the rotated
											// axis.
											transform.eulerAngles = Vector3.up * 10;
									} else if (Switch == 1) {
											transform.Translate (Vector3.left * 9 * Time.deltaTime);
											transform.eulerAngles = Vector3.up * -10;
									}	
								
							}else{//turn finished, car goes straight again
								transform.eulerAngles = Vector3.up * 0;}
						}
					}
				}
			}
		}
	}
}
