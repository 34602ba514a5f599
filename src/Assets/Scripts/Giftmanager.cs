using UnityEngine;

public class Giftmanager : MonoBehaviour {

	public static Giftmanager instance;

	//shown when a locked level is picked
	public GameObject UnLockBoard;

	void Awake(){
		instance = this;
	}
}
