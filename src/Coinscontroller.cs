using UnityEngine;

public class Coinscontroller : MonoBehaviour {

	private GameObject[] coins;
	public static bool recreate_coin;

	// Use this for initialization
	void Start () {
		coins = GameObject.FindGameObjectsWithTag("coin");
		recreate_coin = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Set from outside when the player passes the end point; it is cleared after one pass so
		// coins are reactivated once per loop.
		if(recreate_coin)
		{
			for(int i=0;i<coins.Length;i++)
			{
				coins[i].SetActive(true);
			}
			recreate_coin = false;
		}
	}
}
