using UnityEngine;

public class getcoins : MonoBehaviour {
	public bool is_green=false;
	public bool is_red=false;
	public static int coin_nitro = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	//if player is collid with coin then it will collect
	void OnTriggerEnter (Collider col){
		if (col.gameObject.tag == "Player") {

			// Green wins if both flags are set: green 5, red 10, otherwise 2.
			if(is_green)//green coins
			{GameGUI.coin_count +=5;}
			else if(is_red)//red coins
			{GameGUI.coin_count+=10;}
			else//default or blue coins
			{GameGUI.coin_count+=2;}

			// Deactivated rather than destroyed, so the coin can only be collected once unless
			// re-enabled.
			gameObject.SetActive(false);
		}
	}
}
