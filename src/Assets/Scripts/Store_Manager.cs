/*
 * Runs the plane store and the shared cash and life counters, all saved in PlayerPrefs. Awake
 * seeds missing keys and loads owned planes and health, Start fills the UI from them, and Update
 * polls a time-based life bonus and re-reads saved cash every frame. The static plane_number is
 * the browsed plane: the click, next and previous handlers change it, and plane_selection then
 * shows that plane, its price or owned state, and its four stat sliders. Cash purchases deduct
 * prices_Val and persist ownership as "plane_N" flags. When cash is short, the request goes to the
 * Android activity, whose success handlers mark the plane owned.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;

public class Store_Manager : MonoBehaviour{

	/// <summary>
	/// Plane display objects indexed by plane number; deactive_players keeps only one of them
	/// active.
	/// </summary>
	public GameObject[] players;
	/// <summary>
	/// Browsed plane index, shared through the class; Awake resets it to 0 on every scene load.
	/// </summary>
	public static int plane_number;

	/// <summary>
	/// Four sliders paired by index with Accessories_percent labels; plane_acessaries writes both
	/// for the browsed plane.
	/// </summary>
	public GameObject[] Accessories_slider;
	public GameObject[] Accessories_percent;
	/// <summary>
	/// Labels on the level panel that repeat the browsed plane's four stat percentages, without
	/// sliders.
	/// </summary>
	public GameObject[] level_Accessories_percent;

	public GameObject level;
	public GameObject ad_life_dialogue;
	public GameObject store_dialogue;
	public GameObject select_to_level;

	public Text plane_Price;
	/// <summary>
	/// Indexed by plane number; entries 1 to 4 are the cash prices that buy_plane checks and
	/// deducts.
	/// </summary>
	public int[] prices_Val;
	public GameObject owned;
	public GameObject price_container;
	public Image priceUnit;

	/// <summary>
	/// Ownership flags per plane index (1 = owned), loaded from the "plane_N" keys; index 0 is
	/// never loaded, and plane_prices treats plane 0 as owned anyway.
	/// </summary>
	private int[] owned_Plane = new int[7];

	public Text[] cash_Menu;
	/// <summary>
	/// In-memory copy of "p_Cash", overwritten from PlayerPrefs each Update, so purchases check the
	/// last synced value.
	/// </summary>
	private int cash;
	public GameObject alert_cash;
	public GameObject cash_not_enough;
	public Text life_cash_menu;
	public Text life_cash_Store;
	public Text life_cash_Levels;
	public GameObject inapp_cash_dialogue;
	/// <summary>
	/// Life total; 30000 is the starting value written to "health_Index" on first run, before the
	/// saved value replaces it.
	/// </summary>
	private int health_val = 30000;
	/// <summary>
	/// Last Store_Manager to run Awake; select_level_dialogue calls through it.
	/// </summary>
	public static Store_Manager instance;
	public GameObject next;
	public GameObject previous;


	/// <summary>
	/// Coin bundle sizes; nothing in this class adds them.
	/// </summary>
	public static int CoinBundle1_amount = 30000;
	public static int CoinBundle2_amount = 80000;
	public static int CoinBundle3_amount = 200000;

	/// <summary>
	/// Life added by reward_life_bundle1_inapp and reward_life_bundle2_inapp.
	/// </summary>
	public static int healthBundle1_amount = 40000;
	public static int healthBundle2_amount = 100000;

	public static int fuel_amount = 11;

	/// <summary>
	/// Inspector switch that marks planes 1 to 4 owned in PlayerPrefs on every Awake.
	/// </summary>
	public bool buy_All_plane;

	//bonus;
	private static DateTime thisTime;
	/// <summary>
	/// Start of the current bonus period. It is stored with DateTime.ToString and read back with
	/// Convert.ToDateTime, so both depend on the current culture's date format.
	/// </summary>
	private static DateTime lastTime;
	private static TimeSpan diffTime;

    //view with coin reward;
	public static bool coin_reward;
   

	/// <summary>
	/// Awake runs before Start, so the PlayerPrefs keys and health_val are ready when Start builds
	/// the UI.
	/// </summary>
	private void Awake(){
        instance = this;
		plane_number = 0;

		// This writes the saved keys permanently, so the planes stay owned even after the switch
		// is turned off.
		if (buy_All_plane) {
			PlayerPrefs.SetInt("plane_1",1);
			PlayerPrefs.SetInt("plane_2",1);
			PlayerPrefs.SetInt("plane_3",1);
			PlayerPrefs.SetInt("plane_4",1);
		}

		// GetInt returns 0 for a missing key, so a plane never bought reads as not owned.
		owned_Plane[1] = PlayerPrefs.GetInt("plane_1");
		owned_Plane[2] = PlayerPrefs.GetInt("plane_2");
		owned_Plane[3] = PlayerPrefs.GetInt("plane_3");
		owned_Plane[4] = PlayerPrefs.GetInt("plane_4");

		//setting health value;
		if(!PlayerPrefs.HasKey("health_Index")){
			// Seeding happens before the read below, so a first run starts with the default 30000
			// life.
			PlayerPrefs.SetInt("health_Index",health_val);
		}

		if(!PlayerPrefs.HasKey("p_Cash")){
			PlayerPrefs.SetInt("p_Cash",0);
		}

		if(PlayerPrefs.HasKey("health_Index")){
			health_val = PlayerPrefs.GetInt("health_Index");
		}
		
		
		// Only the first run stamps the clock here; later runs load the saved time in Start.
		if(!PlayerPrefs.HasKey("lastTime")) {
			thisTime = System.DateTime.Now;
			PlayerPrefs.SetString("lastTime",thisTime.ToString());
			lastTime = System.Convert.ToDateTime(PlayerPrefs.GetString("lastTime"));
		}
	}

	private void showAdmobBanner(){
		if(PlayerPrefs.GetString("AdStatus") == "true"){
		}
	}

	private void hideAdmobBanner(){
	}

	//caluculate Bonus life;
	private void caluculate_Time_for_bonus(){
		// Rounds the time since lastTime to whole minutes and counts full 6-minute periods.
		// Example: 20 minutes gives (20 - 20 % 6) / 6 = 3 periods, which adds 30000 life.
		thisTime = System.DateTime.Now;
		diffTime = thisTime - lastTime;
		//Timediff in hours;
		double temp_Hours = diffTime.TotalHours;
		//minutes;
		temp_Hours = System.Math.Round(temp_Hours*60);
		// Whole periods only: 5 minutes gives 0, and 8 minutes gives (8 - 2) / 6 = 1.
		double temp_Six_min_bar = ((temp_Hours-(temp_Hours % 6))/6);

		// With zero periods lastTime is not reset, so elapsed time keeps building until a full
		// period passes.
		if(temp_Six_min_bar % 1 == 0 && temp_Six_min_bar!= 0){
			// Resetting to now drops the leftover minutes. A 45-minute gap gives 7 periods, pays
			// out 3, and discards the rest.
			lastTime = thisTime;
			PlayerPrefs.SetString("lastTime",lastTime.ToString());
			int temp_bar_Number = System.Convert.ToInt32(temp_Six_min_bar);

			// The payout is capped at 3 periods, so at most 30000 life per grant however long the
			// gap.
			temp_bar_Number = Mathf.Clamp(temp_bar_Number,1,3);		
			//minimum bar for single value;
			if(temp_bar_Number <= 1){
				temp_bar_Number = 1;
			}

			// Each period is worth 10000 life.
			Update_Life(10000 * temp_bar_Number);
		}
	}

	//Buy coins through video ads;
	public void buy_Coins_From_View_add(){
		// Plays the sound and raises coin_reward; no cash is added here.
		click_sound();
		coin_reward = true;
	}

	//Buy coins through inapp purchase;
	public void buy_CoinBundle1(){
		click_sound();
	}

	public void buy_CoinBundle2(){
		click_sound();
	}

	
	public void buy_CoinBundle3(){
		click_sound();
	}
    
	public GameObject[] purchase_c_bundle2;
	public GameObject[] purchase_c_bundle3;
	public GameObject buy_button;
	
	/// <summary>
	/// Adds the amount to cash, saves it, clears coin_reward and closes the purchase dialogue. A
	/// negative amount lowers the balance and is not checked.
	/// </summary>
	public void Update_Cash(int pass_coins){
		coin_reward = false;
		cash += pass_coins;
		PlayerPrefs.SetInt("p_Cash",cash);
		inapp_cash_dialogue.SetActive(false);
	}

	//Update Life;
	private void Update_Life(int bar_Number){
		// Saves the new total before the check below. If the sum drops to 0 or less, the in-memory
		// value is clamped to 0 but the saved key keeps the unclamped number.
		health_val += bar_Number;
		PlayerPrefs.SetInt("health_Index",health_val);
		
		// Any positive total updates the three life labels and hides the out-of-life dialogue.
		if(health_val > 0){
			life_cash_menu.text = health_val.ToString();
			life_cash_Store.text = health_val.ToString();
            life_cash_Levels.text = health_val.ToString();
			if(ad_life_dialogue.activeInHierarchy){
				ad_life_dialogue.SetActive(false);
			}
		}
		else{
			// At zero or below, all labels show 0 and the dialogue opens, prompting the player to
			// get more life.
			health_val = 0;
			life_cash_menu.text = health_val.ToString();
			life_cash_Store.text = health_val.ToString();
            life_cash_Levels.text = health_val.ToString();
			if(!ad_life_dialogue.activeInHierarchy){
				ad_life_dialogue.SetActive(true);
			}
		}		
	}

	//Buy life bundle inapp;
	public void buy_life_bundle1_inapp(){
		click_sound();
	}

	public void buy_life_bundle2_inapp(){
		click_sound();
	}

	/// <summary>
	/// Adds healthBundle1_amount (40000), then hides the life dialogue.
	/// </summary>
	public void reward_life_bundle1_inapp(){
		Update_Life(healthBundle1_amount);
		ad_life_dialogue.SetActive(false);
		hideAdmobBanner();
	}
	
	public void reward_life_bundle2_inapp(){
		Update_Life(healthBundle2_amount);
		ad_life_dialogue.SetActive(false);
		hideAdmobBanner();
	}

	// Buy life bundle through video rewards
	public void buy_life_From_View_add(){
		click_sound();
		coin_reward = false;
		
	}

	//add life after reward;
	public void reward_life(){
		// A fixed 10000 life; close_ad_life_dialogue also plays the click sound and hides the
		// dialogue.
		Update_Life(10000);
		close_ad_life_dialogue();
		hideAdmobBanner();
		
	}
	/// <summary>
	/// The bundle rewards add fixed amounts: 50000 here and 100000 below. These are separate from
	/// the static healthBundle values.
	/// </summary>
	public void reward_life_Bundle1(){
		Update_Life(50000);
		close_ad_life_dialogue();
		hideAdmobBanner();
		
	}
	public void reward_life_Bundle2(){
		Update_Life(100000);
		close_ad_life_dialogue();		
		hideAdmobBanner();
		
	}

	//add life after losing the life;
	public void close_ad_life_dialogue(){
		click_sound();
		ad_life_dialogue.SetActive(false);
		hideAdmobBanner();
	}

	public void Show_ad_life_dialogue(){
		click_sound();
		ad_life_dialogue.SetActive(true);
	}

	/// <summary>
	/// Shows an ad, swaps the store panel for the level panel and copies the browsed plane's stats
	/// onto it. It then tells the "Main_Menu" object which level button to trigger.
	/// </summary>
	public void select_level_dialogue(){
		Admanager.Instance.ShowAD();
		click_sound();
		store_dialogue.SetActive(false);
		level.SetActive(true);
		instance.active_plane_acessaries();
		GameObject p_Select = GameObject.Find("Main_Menu");
		// A new game always targets level 1. A continued game picks the button for the highest
		// unlocked level; level 7 and any unlisted value broadcast nothing. DontRequireReceiver
		// avoids an error when no child handles the message.
		if(!Game_Manager.isLevel_Continue){
			p_Select.transform.BroadcastMessage("level1_Button",SendMessageOptions.DontRequireReceiver);
		}
		else{
			switch(Game_Manager.current_Level_unlocked){
				case 2:
				p_Select.transform.BroadcastMessage("level2_Button",SendMessageOptions.DontRequireReceiver);
				break;
				case 3:
				p_Select.transform.BroadcastMessage("level3_Button",SendMessageOptions.DontRequireReceiver);
				break;
				case 4:
				p_Select.transform.BroadcastMessage("level4_Button",SendMessageOptions.DontRequireReceiver);
				break;
				case 5 :
				p_Select.transform.BroadcastMessage("level5_Button",SendMessageOptions.DontRequireReceiver);
				break;
				case 6:
				p_Select.transform.BroadcastMessage("level6_Button",SendMessageOptions.DontRequireReceiver);
				break;
				case 7:
				break;
			}

		}
	}

	/// <summary>
	/// Builds the store UI from the state Awake loaded.
	/// </summary>
	private void Start(){
		// Each bundle has two button variants, and the "AdStatus" string picks which one is
		// visible; inapp_cash repeats this choice when the dialogue opens.
		if(PlayerPrefs.GetString("AdStatus") == "true"){
			purchase_c_bundle2[0].SetActive(true);
			purchase_c_bundle2[1].SetActive(false);
			purchase_c_bundle3[0].SetActive(true);
			purchase_c_bundle3[1].SetActive(false);
		}
		else{
			purchase_c_bundle2[0].SetActive(false);
			purchase_c_bundle2[1].SetActive(true);
			purchase_c_bundle3[0].SetActive(false);
			purchase_c_bundle3[1].SetActive(true);
		}
        
		// Loads the saved bonus clock, so the Update bonus check measures from the last grant or
		// first launch.
		if(PlayerPrefs.HasKey("lastTime")){
			lastTime = System.Convert.ToDateTime(PlayerPrefs.GetString("lastTime"));
		}
        
        // Below 10000 life, the value is zeroed and the life dialogue is shown. Example: a saved
        // 5000 displays as 0, though the saved key stays 5000 until the next Update_Life.
        if(health_val >= 10000){
			life_cash_menu.text = health_val.ToString();
			life_cash_Store.text = health_val.ToString();
            life_cash_Levels.text = health_val.ToString();
			ad_life_dialogue.SetActive(false);
		}
		else{
			health_val = 0;
			life_cash_menu.text = health_val.ToString();
			life_cash_Store.text = health_val.ToString();
            life_cash_Levels.text = health_val.ToString();
			ad_life_dialogue.SetActive(true);
		}
		
		// plane_number is 0 after Awake, so the store opens on plane 0 with its stats, price state
		// and the previous button hidden.
		plane_acessaries(plane_number);
		players[plane_number].SetActive(true);
		previous.SetActive(false);
		plane_prices(plane_number);
			cash_Menu[0].text = cash.ToString();
			cash_Menu[1].text = cash.ToString();
			cash_Menu[2].text = cash.ToString();
        alert_cash.SetActive(false);

	}

	private void Update() {
		// The bonus check runs every frame, so a period is granted as soon as it elapses while
		// this object is active.
		caluculate_Time_for_bonus();
		//check initial cash value;
		cash = PlayerPrefs.GetInt("p_Cash");

		if(cash_Menu[0].text != cash.ToString() && cash_Menu[1].text != cash.ToString() && cash_Menu[2].text != cash.ToString()){
			cash_Menu[0].text = cash.ToString();
			cash_Menu[1].text = cash.ToString();
			cash_Menu[2].text = cash.ToString();
		}

		// Hides the arrow at either end: players[0] is the first plane, and players[4] is treated
		// as the last.
		if(players[0].activeInHierarchy){
			previous.SetActive(false);
		}

		if(players[4].activeInHierarchy){
			next.SetActive(false);
		}

	}

	public void active_plane_acessaries(){
		plane_acessaries_level(plane_number);
	}

	//buy button;
	public void buy_plane(){
		// Only planes 1 to 4 can be bought; 0, 5 and 6 do nothing.
		click_sound();
		switch(plane_number){
			case 0:
			break;
			case 1:
				// With enough cash, the price is deducted and cash and ownership are saved. The UI
				// then switches to owned, and select_to_level appears only when
				// Menu_Manager.isPlay is set.
				if(cash >= prices_Val[1]){
					cash -= prices_Val[1];
					PlayerPrefs.SetInt("p_Cash",cash);
					owned_Plane[1] = 1;
					PlayerPrefs.SetInt("plane_1",owned_Plane[1]);
					owned.SetActive(true);
					if(Menu_Manager.isPlay){
						select_to_level.SetActive(true);
					}
					price_container.SetActive(false);

				}
				else{
					 // Short of cash, the current Android activity's PlayVideo method is called
					 // with the plane number as a string; later success arrives through the
					 // BuyPlane*Success methods.
					 using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
						 using(AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")){
							 currentActivity.Call("PlayVideo","1");
						 }
					 }
				}
			break;
			case 2:
				if(cash >= prices_Val[2]){
					cash -= prices_Val[2];
					PlayerPrefs.SetInt("p_Cash",cash);
					owned_Plane[2] = 1;
					PlayerPrefs.SetInt("plane_2",owned_Plane[2]);
					owned.SetActive(true);
					if(Menu_Manager.isPlay){
						select_to_level.SetActive(true);
					}
					price_container.SetActive(false);
				}
				else{
					 using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
						 using(AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")){
							 currentActivity.Call("PlayVideo","2");
						 }
					 }
				}
			break;
			case 3:
				if(cash >= prices_Val[3]){
					cash -= prices_Val[3];
					PlayerPrefs.SetInt("p_Cash",cash);
					owned_Plane[3] = 1;
					PlayerPrefs.SetInt("plane_3",owned_Plane[3]);
					owned.SetActive(true);
					if(Menu_Manager.isPlay){
						select_to_level.SetActive(true);
					}
					price_container.SetActive(false);
				}
				else{
					 using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
						 using(AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")){
							 currentActivity.Call("PlayVideo","3");
						 }
					 }
				}
			break;
			case 4:
				if(cash >= prices_Val[4]){
					cash -= prices_Val[4];
					PlayerPrefs.SetInt("p_Cash",cash);
					owned_Plane[4] = 1;
					PlayerPrefs.SetInt("plane_4",owned_Plane[4]);
					owned.SetActive(true);
					if(Menu_Manager.isPlay){
						select_to_level.SetActive(true);
					}
					price_container.SetActive(false);
				}
				else{
					 using(AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
						 using(AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity")){
							 currentActivity.Call("PlayVideo","4");
						 }
					 }
				}
			break;
			case 5:
			break;
			case 6:
			break;
		}
	}

	/// <summary>
	/// Marks owned_Plane[3] and the "plane_3" key owned and swaps the price display for the owned
	/// state. The buy button is hidden only in play mode.
	/// </summary>
	public void BuyPlane5Success(){
		owned_Plane[3] = 1;
		PlayerPrefs.SetInt("plane_3",owned_Plane[3]);
		owned.SetActive(true);
		if(Menu_Manager.isPlay){
			select_to_level.SetActive(true);
			buy_button.SetActive(false);
		}
		price_container.SetActive(false);
	}

	public void BuyPlane6Success(){
		owned_Plane[4] = 1;
		PlayerPrefs.SetInt("plane_4",owned_Plane[4]);
		owned.SetActive(true);
		if(Menu_Manager.isPlay){
			select_to_level.SetActive(true);
			buy_button.SetActive(false);
		}
		price_container.SetActive(false);
	}

	/// <summary>
	/// Marks the plane owned and updates the UI without checking Menu_Manager.isPlay, so
	/// select_to_level always appears.
	/// </summary>
	public void BuyPlaneSuccess(string planeNumber){
		// Throws on a non-numeric string. A number outside 0 to 6 throws on the owned_Plane index;
		// the key is built from the string as passed.
		int planeNum = int.Parse(planeNumber);
		owned_Plane[planeNum] = 1;
		PlayerPrefs.SetInt("plane_" + planeNumber, owned_Plane[planeNum]);
		owned.SetActive(true);
		select_to_level.SetActive(true);
		buy_button.SetActive(false);
		price_container.SetActive(false);
	}

	/// <summary>
	/// Hides the cash alert and resets the not-enough-cash label's message.
	/// </summary>
	private void disable_Alert(){
		alert_cash.SetActive(false);
		cash_not_enough.GetComponent<Text>().text = "没有足够的金钱 !";
	}
	//Plane selection;
	private void plane_acessaries(int p_number){
		// Sets each stat slider and its text label to the same fixed percentage for planes 0 to 6;
		// any other number leaves them unchanged.
		switch(p_number){
			case 0:
				Accessories_slider[0].GetComponent<Slider>().value = 50f;
				Accessories_percent[0].GetComponent<Text>().text = "50 %";
				
				Accessories_slider[1].GetComponent<Slider>().value = 30f;
				Accessories_percent[1].GetComponent<Text>().text = "30 %";

				Accessories_slider[2].GetComponent<Slider>().value = 40f;
				Accessories_percent[2].GetComponent<Text>().text = "40 %";
				
				Accessories_slider[3].GetComponent<Slider>().value = 55f;
				Accessories_percent[3].GetComponent<Text>().text = "55 %";
			break;

			case 1:
				Accessories_slider[0].GetComponent<Slider>().value = 60f;
				Accessories_percent[0].GetComponent<Text>().text = "60 %";
				
				Accessories_slider[1].GetComponent<Slider>().value = 40f;
				Accessories_percent[1].GetComponent<Text>().text = "40 %";

				Accessories_slider[2].GetComponent<Slider>().value = 60f;
				Accessories_percent[2].GetComponent<Text>().text = "60 %";

				Accessories_slider[3].GetComponent<Slider>().value = 60f;
				Accessories_percent[3].GetComponent<Text>().text = "60 %";
			break;
			case 2:
				Accessories_slider[0].GetComponent<Slider>().value = 65f;
				Accessories_percent[0].GetComponent<Text>().text = "65 %";
				
				Accessories_slider[1].GetComponent<Slider>().value = 60f;
				Accessories_percent[1].GetComponent<Text>().text = "60 %";
				
				Accessories_slider[2].GetComponent<Slider>().value = 70f;
				Accessories_percent[2].GetComponent<Text>().text = "70 %";

				Accessories_slider[3].GetComponent<Slider>().value = 50f;
				Accessories_percent[3].GetComponent<Text>().text = "50 %";
			break;
			case 3:
				Accessories_slider[0].GetComponent<Slider>().value = 80f;
				Accessories_percent[0].GetComponent<Text>().text = "80 %";
				
				Accessories_slider[1].GetComponent<Slider>().value = 50f;
				Accessories_percent[1].GetComponent<Text>().text = "50 %";
				
				Accessories_slider[2].GetComponent<Slider>().value = 80f;
				Accessories_percent[2].GetComponent<Text>().text = "80 %";

				Accessories_slider[3].GetComponent<Slider>().value = 80f;
				Accessories_percent[3].GetComponent<Text>().text = "80 %";
			break;

			case 4:
				Accessories_slider[0].GetComponent<Slider>().value = 85f;
				Accessories_percent[0].GetComponent<Text>().text = "85 %";
				
				Accessories_slider[1].GetComponent<Slider>().value = 60f;
				Accessories_percent[1].GetComponent<Text>().text = "60 %";
				
				Accessories_slider[2].GetComponent<Slider>().value = 80f;
				Accessories_percent[2].GetComponent<Text>().text = "80 %";
				
				Accessories_slider[3].GetComponent<Slider>().value = 70f;
				Accessories_percent[3].GetComponent<Text>().text = "70 %";
			break;
			case 5:
				Accessories_slider[0].GetComponent<Slider>().value = 90f;
				Accessories_percent[0].GetComponent<Text>().text = "90 %";
				
				Accessories_slider[1].GetComponent<Slider>().value = 85f;
				Accessories_percent[1].GetComponent<Text>().text = "85 %";
				
				Accessories_slider[2].GetComponent<Slider>().value = 90f;
				Accessories_percent[2].GetComponent<Text>().text = "90 %";

				Accessories_slider[3].GetComponent<Slider>().value = 80f;
				Accessories_percent[3].GetComponent<Text>().text = "80 %";
			break;
			case 6:
				Accessories_slider[0].GetComponent<Slider>().value = 100f;
				Accessories_percent[0].GetComponent<Text>().text = "100 %";
				
				Accessories_slider[1].GetComponent<Slider>().value = 85f;
				Accessories_percent[1].GetComponent<Text>().text = "85 %";
				
				Accessories_slider[2].GetComponent<Slider>().value = 95f;
				Accessories_percent[2].GetComponent<Text>().text = "95 %";

						Accessories_slider[3].GetComponent<Slider>().value = 85f;
				Accessories_percent[3].GetComponent<Text>().text = "85 %";
			break;
				
		}
	}

	public void plane_price_refresh(){
		plane_prices(plane_number);
	}
	/// <summary>
	/// Chooses what the buy area shows for a plane. An unowned plane shows its price and the buy
	/// button. An owned plane shows the owned marker, and Menu_Manager.isPlay decides whether
	/// select_to_level or the buy button appears. Numbers outside 0 to 4 change nothing.
	/// </summary>
	private void plane_prices(int p_price){
		switch(p_price){
			// Plane 0 is always treated as owned, whatever owned_Plane[0] holds.
			case 0:
				plane_Price.text = prices_Val[0].ToString();
				priceUnit.enabled = true;
				owned.SetActive(true);
				if(Menu_Manager.isPlay){
					select_to_level.SetActive(true);
					buy_button.SetActive(false);
				}
				else{
					select_to_level.SetActive(false);
					buy_button.SetActive(true);
				}
				price_container.SetActive(false);
			break;
			case 1:
		 	// 0 means not bought; priceUnit is hidden for priced planes but shown for plane 0.
		 	if(owned_Plane[1] == 0){
				    plane_Price.text = prices_Val[1].ToString();
					priceUnit.enabled = false;
					owned.SetActive(false);
					select_to_level.SetActive(false);
					buy_button.SetActive(true);
					price_container.SetActive(true);
					
				}
				else{
					owned.SetActive(true);
					if(Menu_Manager.isPlay){
						select_to_level.SetActive(true);
						buy_button.SetActive(false);
					}
					else{
						select_to_level.SetActive(false);
						buy_button.SetActive(true);
					}
					price_container.SetActive(false);
					
				}
			break;
			case 2:
				if(owned_Plane[2] == 0){
				     plane_Price.text = prices_Val[2].ToString();
					 priceUnit.enabled = false;
					owned.SetActive(false);
					select_to_level.SetActive(false);
					buy_button.SetActive(true);
					price_container.SetActive(true);
				}
				else{
					owned.SetActive(true);
					price_container.SetActive(false);
					if(Menu_Manager.isPlay){
						select_to_level.SetActive(true);
						buy_button.SetActive(false);
					}
					else{
						select_to_level.SetActive(false);
						buy_button.SetActive(true);
					}
				}
			break;
			case 3:
				if(owned_Plane[3] == 0){
				   plane_Price.text = prices_Val[3].ToString();
					priceUnit.enabled = false;
					owned.SetActive(false);
					select_to_level.SetActive(false);
					buy_button.SetActive(true);
					price_container.SetActive(true);
				}
				else{
					owned.SetActive(true);
					price_container.SetActive(false);
					if(Menu_Manager.isPlay){
						select_to_level.SetActive(true);
						buy_button.SetActive(false);
					}
					else{
						select_to_level.SetActive(false);
						buy_button.SetActive(true);
					}
				}
			break;
			case 4:
				if(owned_Plane[4] == 0){
				   plane_Price.text = prices_Val[4].ToString();
					priceUnit.enabled = false;
					owned.SetActive(false);
					select_to_level.SetActive(false);
					buy_button.SetActive(true);
					price_container.SetActive(true);
				}
				else{
					owned.SetActive(true);
					price_container.SetActive(false);
					if(Menu_Manager.isPlay){
						select_to_level.SetActive(true);
						buy_button.SetActive(false);
					}
					else{
						select_to_level.SetActive(false);
						buy_button.SetActive(true);
					}
				}
			break;
				
		}
	}

	/// <summary>
	/// Called when leaving the store. If the browsed plane is owned it stays shown; otherwise the
	/// view falls back to plane 0 and plane_number is reset, so an unowned plane is not carried
	/// forward.
	/// </summary>
	public void enable_plane_OnBack(){
		switch(plane_number){
			case 0:
			
			break;
			case 1:
				// Owned planes stay active, and all other display objects are turned off.
				if(owned_Plane[1] == 1){
					players[1].SetActive(true);
					deactive_players(1);
				}
				else{
					deactive_players(0);
					players[0].SetActive(true);
					plane_number = 0;
				}
			break;
			case 2:
				if(owned_Plane[2] == 1){
					players[2].SetActive(true);
					deactive_players(2);
				}
				else{
					deactive_players(0);
					players[0].SetActive(true);
					plane_number = 0;
				}
			break;
			case 3:
				if(owned_Plane[3] == 1){
					players[3].SetActive(true);
					deactive_players(3);
				}
				else{
					deactive_players(0);
					players[0].SetActive(true);
					plane_number = 0;
				}
			break;
			case 4:
				if(owned_Plane[4] == 1){
					players[4].SetActive(true);
					deactive_players(4);
				}
				else{
					deactive_players(0);
					players[0].SetActive(true);
					plane_number = 0;
				}
			break;
		}
	}
	/// <summary>
	/// Shows the plane at plane_number and refreshes its price state and stats. It handles 0 to 4
	/// only; for 5 or 6 nothing is refreshed.
	/// </summary>
	private void plane_selection(){
		switch(plane_number){
			case 0:
				players[0].SetActive(true);
				plane_prices(0);
				plane_acessaries(0);
				deactive_players(0);
			break;
			case 1:
				players[1].SetActive(true);
				plane_prices(1);
				plane_acessaries(1);
				deactive_players(1);
			break;
			case 2:
				players[2].SetActive(true);
				plane_prices(2);
				plane_acessaries(2);
				deactive_players(2);
			break;
			case 3:
				players[3].SetActive(true);
				plane_prices(3);
				plane_acessaries(3);
				deactive_players(3);
			break;
			case 4:
				players[4].SetActive(true);
				plane_prices(4);
				plane_acessaries(4);
				deactive_players(4);
			break;
		}
	}

	/// <summary>
	/// Turns off every plane object except the one at the given index; that one keeps its current
	/// active state.
	/// </summary>
	private void deactive_players(int execpt_p_number){
		foreach(GameObject p in players){
			// The comparison is by reference, so the same object placed twice in the array would
			// stay active in both slots.
			if(p != players[execpt_p_number]){
				p.SetActive(false);
			}
		}
		
	}
	
	public void plane0_click(){
		click_sound();
		plane_number = 0;
		plane_selection();
		
	}

	public void plane1_click(){
		click_sound();
		plane_number = 1;
		plane_selection();
	}
	
	public void plane2_click(){
		click_sound();
		plane_number = 2;
		plane_selection();
	}

	public void plane3_click(){
		click_sound();
		plane_number = 3;
		plane_selection();
	}

	public void plane4_click(){
		click_sound();
		plane_number = 4;
		plane_selection();
		
	}
	
	/// <summary>
	/// plane_selection has no case for 5 or 6, so these handlers only change plane_number and play
	/// the sound.
	/// </summary>
	public void plane5_click(){
		click_sound();
		plane_number = 5;
		plane_selection();
		
	}

	public void plane6_click(){
		click_sound();
		plane_number = 6;
		plane_selection();
		
	}

	//menu
	public void inapp_cash(){
		// Refreshes the bundle button variants from "AdStatus" before opening, since the value may
		// have changed since Start.
		click_sound();
		if(PlayerPrefs.GetString("AdStatus") == "true"){
			purchase_c_bundle2[0].SetActive(true);
			purchase_c_bundle2[1].SetActive(false);
			purchase_c_bundle3[0].SetActive(true);
			purchase_c_bundle3[1].SetActive(false);
		}
		else{
			purchase_c_bundle2[0].SetActive(false);
			purchase_c_bundle2[1].SetActive(true);
			purchase_c_bundle3[0].SetActive(false);
			purchase_c_bundle3[1].SetActive(true);
		}
		
		inapp_cash_dialogue.SetActive(true);
	}

	public void close_inapp_dialogue(){
		click_sound();
		inapp_cash_dialogue.SetActive(false);
	}

	public void close_Purchase_life_dialogue(){
		click_sound();
		ad_life_dialogue.SetActive(false);
	}

	/// <summary>
	/// Copies the same percentages used by plane_acessaries onto the level panel for planes 0 to 4;
	/// other numbers leave the labels unchanged.
	/// </summary>
	private void plane_acessaries_level(int p_number){
		switch(p_number){
			case 0:
				level_Accessories_percent[0].GetComponent<Text>().text = "50 %";
				level_Accessories_percent[1].GetComponent<Text>().text = "30 %";
				level_Accessories_percent[2].GetComponent<Text>().text = "40 %";
				level_Accessories_percent[3].GetComponent<Text>().text = "55 %";
			break;

			case 1:
				level_Accessories_percent[0].GetComponent<Text>().text = "60 %";
				level_Accessories_percent[1].GetComponent<Text>().text = "40 %";
				level_Accessories_percent[2].GetComponent<Text>().text = "60 %";
				level_Accessories_percent[3].GetComponent<Text>().text = "60 %";
			break;
			case 2:
				level_Accessories_percent[0].GetComponent<Text>().text = "65 %";
				level_Accessories_percent[1].GetComponent<Text>().text = "60 %";
				level_Accessories_percent[2].GetComponent<Text>().text = "70 %";
				level_Accessories_percent[3].GetComponent<Text>().text = "50 %";
			break;
			case 3:
				level_Accessories_percent[0].GetComponent<Text>().text = "80 %";
				level_Accessories_percent[1].GetComponent<Text>().text = "50 %";
				level_Accessories_percent[2].GetComponent<Text>().text = "80 %";
				level_Accessories_percent[3].GetComponent<Text>().text = "80 %";
			break;
			case 4:
				level_Accessories_percent[0].GetComponent<Text>().text = "85 %";
				level_Accessories_percent[1].GetComponent<Text>().text = "60 %";
				level_Accessories_percent[2].GetComponent<Text>().text = "80 %";
				level_Accessories_percent[3].GetComponent<Text>().text = "70 %";
			break;

		}
	}

	

	/// <summary>
	/// Arrow states are set from the index before the step. With 5 players, moving from 3 hits 3
	/// &gt;= 5 - 2, so next is hidden as plane 4 appears.
	/// </summary>
	public void Next_player(){
		players[plane_number].SetActive(false);
		// This bound check decides only the arrows; stepping still happens even at the last index.
		if(plane_number >= players.Length - 2){
			next.SetActive(false);
			previous.SetActive(true);
		}
		else{
			next.SetActive(true);
			previous.SetActive(true);
		}
		plane_number += 1;
		players[plane_number].SetActive(true);
		plane_selection();
		click_sound();
	}

	/// <summary>
	/// Mirror of Next_player: moving from 1 or below hides previous, because the step lands on
	/// plane 0.
	/// </summary>
	public void Previous_player(){
		players[plane_number].SetActive(false);
		// Uses the index before the decrement, so 1 means the step lands on 0.
		if(plane_number <= 1){
			previous.SetActive(false);
			next.SetActive(true);
		}
		else{
			previous.SetActive(true);
			next.SetActive(true);
		}
		plane_number -= 1;
		players[plane_number].SetActive(true);
		plane_selection();
		click_sound();
	}

	/// <summary>
	/// Every button handler routes its click sound through here to the PlaySound singleton.
	/// </summary>
	private void click_sound(){
		PlaySound.instance.PlayButtonSound();
	}
}
