using UnityEngine;

public class Game_Manager : MonoBehaviour {

	//set by the level scenes on coming back to the menu
	public static bool isLevel_Continue;
	public static int current_Level_unlocked;
}
