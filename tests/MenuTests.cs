/*
 * Drives the menu scene through whole user flows and checks what would be seen and what gets
 * saved. Each test calls Open, which writes the saved keys to a temporary file, clears the player
 * loop, points PlayerPrefs at the file, builds the scene with MenuScene.Build and runs its first
 * frame. The test then calls Menu_Manager and Store_Manager directly or sends MenuScene.Run
 * commands. The player loop, PlayerPrefs, the console and the game statics are shared by the whole
 * process, so tests run one at a time and the constructor resets the statics.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//each test builds the menu scene as the example does and drives it as a user would
public class MenuTests : IDisposable {
	readonly string prefs = Path.GetTempFileName();
	/// <summary>
	/// Captures everything printed to the console, so tests can assert on the Android calls, sounds
	/// and scene loads that the engine prints.
	/// </summary>
	readonly StringWriter output = new StringWriter();
	Dictionary<string, GameObject> scene;

	Menu_Manager menu { get { return Menu_Manager.instance; } }
	Store_Manager store { get { return Store_Manager.instance; } }

	/// <summary>
	/// These statics outlive a test, and resetting them stops one test's sound or level-return
	/// state from leaking into the next. A test that needs another value sets it after construction
	/// and before Open.
	/// </summary>
	public MenuTests(){
		Console.SetOut(output);
		MyAudioSettings.background = 1;
		MyAudioSettings.soundEffects = 1;
		Game_Manager.isLevel_Continue = false;
		Game_Manager.current_Level_unlocked = 0;
	}

	public void Dispose(){
		File.Delete(prefs);
	}

	//a new scene and its first frame, over the saved keys (the file as it is when null)
	void Open(string savedKeys = ""){
		// Null keeps the file as an earlier Open left it, so a test can reopen over what the
		// previous scene saved. An empty string writes an empty file, which gives a first start
		// with no keys.
		if (savedKeys != null) {
			File.WriteAllText(prefs, savedKeys);
		}
		// Reset comes first so that the old scene's scripts, invokes and coroutines are gone.
		// Setting the path then drops the cached keys, so the file is read anew.
		PlayerLoop.Reset();
		PlayerPrefs.path = prefs;
		scene = MenuScene.Build();
		// This frame runs Awake and then Start on every script that Build added, and moves the
		// clock forward by a thirtieth of a second.
		PlayerLoop.RunFrame(1f / 30);
	}

	void Do(params string[] commands){
		foreach (string command in commands) {
			MenuScene.Run(scene, command);
		}
	}

	//the objects named first are shown, those named second hidden
	void Showing(string shown, string hidden){
		// Empty names are dropped, so "" checks nothing; activeSelf tests the object's own flag
		// and ignores whether a parent is hidden.
		Assert.All(shown.Split(' ', StringSplitOptions.RemoveEmptyEntries), name => Assert.True(scene[name].activeSelf, name + " shown"));
		Assert.All(hidden.Split(' ', StringSplitOptions.RemoveEmptyEntries), name => Assert.False(scene[name].activeSelf, name + " hidden"));
	}

	string Text(string name){
		return scene[name].GetComponent<Text>().text;
	}

	void AssertLife(int life){
		Assert.Equal(life, PlayerPrefs.GetInt("health_Index"));
		Assert.All(new[] { "life_cash_menu", "life_cash_Store", "life_cash_Levels" }, t => Assert.Equal(life.ToString(), Text(t)));
	}

	[Fact]
	public void FirstStart_SavesDefaultsAndShowsPlaneZeroAndLevelOne(){
		Open();
		//read back from the file
		PlayerPrefs.path = prefs;
		Assert.Equal(1, PlayerPrefs.GetInt("level_Unlocked"));
		Assert.Equal(0, PlayerPrefs.GetInt("level_played"));
		Assert.Equal(0, PlayerPrefs.GetInt("p_Cash"));
		Assert.Equal("true", PlayerPrefs.GetString("AdStatus"));
		AssertLife(30000);
		Showing("players0 menu static_plane", "players1 previous store_obj");
		Assert.Equal("50 %", Text("Accessories_percent0"));
		Assert.Equal("55 %", Text("Accessories_percent3"));
		Assert.Equal("1", Text("level_Number_Text"));
		Assert.Equal("花费 : 10000", Text("missions_Text"));
	}

	[Fact]
	public void Play_ShowsAnAdThenOpensTheStore(){
		Open();
		menu.play();
		Assert.Contains("[Android] currentActivity.ShowAD()", output.ToString());
		// The temporary loading screen is up 1.5 s after play, and by 3.1 s the store has replaced
		// the menu.
		Do("wait 1.5");
		Showing("temploading", "");
		Do("wait 1.6");
		Showing("store_obj container_Slider", "menu static_plane temploading");
	}

	[Fact]
	public void BrowsePlanes_ShowsPlanePriceAndAccessoriesWithArrowsAtTheEnds(){
		Open();
		store.Next_player();
		Showing("players1 previous next price_container", "players0 owned");
		Assert.Equal("20000", Text("plane_Price"));
		Assert.Equal("60 %", Text("Accessories_percent0"));
		Do("Store_Manager Next_player", "Store_Manager Next_player", "Store_Manager Next_player");
		Assert.Equal("80000", Text("plane_Price"));
		Showing("", "next");
		store.plane2_click();
		Showing("players2", "players4");
		Assert.Equal("40000", Text("plane_Price"));
		Assert.Equal("70 %", Text("Accessories_percent2"));
		store.Previous_player();
		store.Previous_player();
		Showing("players0 owned", "previous price_container");
	}

	[Fact]
	public void BuyPlane_TakesThePriceOrAsksForAVideo(){
		// Plane 1 costs 20000, so 30000 drops to 10000 and plane_1 is saved as owned.
		Open("p_Cash=30000");
		Do("Store_Manager Next_player", "Store_Manager buy_plane");
		Assert.Equal(10000, PlayerPrefs.GetInt("p_Cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("plane_1"));
		Showing("owned", "price_container");

		// Plane 2 costs 40000, more than the 10000 left, so no cash is taken and the activity is
		// asked for PlayVideo(2). That call returns nothing here, so plane_2 stays 0.
		Do("Store_Manager Next_player", "Store_Manager buy_plane");
		Assert.Equal(10000, PlayerPrefs.GetInt("p_Cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("plane_2"));
		Showing("", "owned");
		Assert.Contains("[Android] currentActivity.PlayVideo(2)", output.ToString());
	}

	[Fact]
	public void Coins_UpdateCashClosesTheDialogueAndTheTextsFollow(){
		Open();
		store.inapp_cash();
		// With AdStatus "true", as a first start saves it, bundles 20 and 30 show; with "false"
		// below, bundles 21 and 31 show instead.
		Showing("inapp_cash_dialogue purchase_c_bundle20 purchase_c_bundle30", "purchase_c_bundle21");
		store.Update_Cash(30000);
		Do("wait 0.1");
		Assert.Equal(30000, PlayerPrefs.GetInt("p_Cash"));
		Showing("", "inapp_cash_dialogue");
		Assert.All(new[] { "cash_Menu0", "cash_Menu1", "cash_Menu2" }, t => Assert.Equal("30000", Text(t)));

		PlayerPrefs.SetString("AdStatus", "false");
		store.inapp_cash();
		Showing("purchase_c_bundle21 purchase_c_bundle31", "purchase_c_bundle20");
	}

	[Fact]
	public void Life_RewardsAddToLifeAndTheDialogueOpensAndCloses(){
		Open();
		// Starting from 30000, the rewards add 10000, 50000, 100000, 40000 and 100000, giving
		// 40000, 90000, 190000, 230000 and 330000.
		store.reward_life();
		AssertLife(40000);
		store.reward_life_Bundle1();
		AssertLife(90000);
		store.reward_life_Bundle2();
		AssertLife(190000);
		store.reward_life_bundle1_inapp();
		AssertLife(230000);
		store.reward_life_bundle2_inapp();
		AssertLife(330000);
		store.Show_ad_life_dialogue();
		Showing("ad_life_dialogue", "");
		store.close_ad_life_dialogue();
		Showing("", "ad_life_dialogue");
	}

	[Fact]
	public void PurchaseCallbacks_OwnTheirPlane(){
		Open();
		// By the saved keys, "2" owns plane_2, BuyPlane5Success owns plane_3 and BuyPlane6Success
		// owns plane_4, while plane_1 stays unowned.
		store.BuyPlaneSuccess("2");
		store.BuyPlane5Success();
		store.BuyPlane6Success();
		Assert.Equal(new[] { 0, 1, 1, 1 }, new[] { 1, 2, 3, 4 }.Select(p => PlayerPrefs.GetInt("plane_" + p)));
		store.plane2_click();
		Showing("owned", "price_container");
	}

	[Fact]
	public void LevelSelection_TypesTheMissionAndLocksLevelsNotYetUnlocked(){
		Open();
		// The mission text is typed out over time: one character after the first frame, and the
		// whole line two seconds later.
		Do("Menu_Manager play", "wait 3.1", "Store_Manager select_level_dialogue");
		Showing("levelsDialogue start", "store_obj start_disable");
		Assert.Equal("1", Text("level_Number_Text"));
		Assert.Equal("击", Text("mission0"));
		Do("wait 2");
		Assert.Equal("击落五架敌机", Text("mission0"));

		// Level 2 is beyond level_Unlocked 1, so the disabled start button and the unlock board
		// show and the cost text is empty.
		menu.level2_Button();
		Assert.Equal("2", Text("level_Number_Text"));
		Assert.Equal("", Text("missions_Text"));
		Showing("start_disable UnLockBoard levels_buttons1", "start levels_buttons0");
		Assert.False(scene["mission0"].GetComponent<Text>().enabled);
		Do("wait 2");
		Assert.Equal("摧毁敌方雷达站", Text("mission1"));

		menu.levelToMenu();
		Do("wait 1.1");
		Showing("store_obj", "levelsDialogue");
	}

	[Fact]
	public void LevelSelection_OpensAnUnlockedLevel(){
		Open("level_Unlocked=4\nlevel_played=3");
		menu.level4_Button();
		Showing("start levels_buttons3", "start_disable UnLockBoard locked_levels");
		Assert.Equal("花费 : 30000", Text("missions_Text"));
	}

	[Fact]
	public void ComingBackFromALevel_StartsInTheStoreAndPicksThatLevel(){
		Game_Manager.isLevel_Continue = true;
		Game_Manager.current_Level_unlocked = 3;
		Open();
		Showing("store_obj", "menu static_plane");
		Do("wait 1.1");
		Showing("container_Slider", "");
		store.select_level_dialogue();
		Assert.Equal("3", Text("level_Number_Text"));
	}

	[Fact]
	public void LoadLevel_LoadsTheNextSceneTwoSecondsLater(){
		Open();
		menu.load_level();
		Showing("loading", "");
		// Scene 2 is loaded between 1.9 s and 2.1 s after load_level, and the loading slider
		// shows; startLevel then loads index 1 at once.
		Do("wait 1.9");
		Assert.Equal(-1, SceneManager.loadedScene);
		Do("wait 0.2");
		Assert.Equal(2, SceneManager.loadedScene);
		Showing("loadingSlider", "");
		menu.startLevel();
		Assert.Equal(1, SceneManager.loadedScene);
	}

	[Fact]
	public void LoadLevel_WithTooLittleLifeAsksForLife(){
		Open("health_Index=5000");
		Assert.Equal("0", Text("life_cash_menu"));
		// The dialogue is closed first, so seeing it again proves that load_level opened it; no
		// scene is loaded even after 2 s.
		store.close_ad_life_dialogue();
		menu.load_level();
		Showing("ad_life_dialogue", "loading");
		Do("wait 2.1");
		Assert.Equal(-1, SceneManager.loadedScene);
	}

	[Fact]
	public void Settings_SaveSoundAndMusicAndANewSceneRestoresThem(){
		Open();
		menu.setting();
		Showing("settingDialogue", "menu");
		menu.MenuSound_click(false);
		menu.MenuMusic_click(false);
		Assert.Equal(0, PlayerPrefs.GetInt("SFX"));
		Assert.Equal(0, PlayerPrefs.GetInt("BackgroundSound"));
		Showing("soundOff musicOff", "soundOn musicOn");
		Assert.True(scene["planeSound"].GetComponent<AudioSource>().mute && scene["flySound"].GetComponent<AudioSource>().mute);
		Assert.False(scene["bgMusic"].GetComponent<AudioSource>().isPlaying);
		// Cleared so that the reopened scene can be checked to print nothing, since restoring
		// muted sound plays nothing.
		output.GetStringBuilder().Clear();
		menu.backToMenu();
		Do("wait 1.1");
		Showing("menu static_plane", "settingDialogue");

		MyAudioSettings.background = 1;
		MyAudioSettings.soundEffects = 1;
		Open(null);
		Showing("soundOff musicOff", "soundOn musicOn");
		Assert.Equal("", output.ToString());
		menu.MenuMusic_click(true);
		menu.MenuSound_click(true);
		Assert.False(scene["planeSound"].GetComponent<AudioSource>().mute);
		Assert.Equal("[Sound] bgMusic\n", output.ToString());
	}

	[Theory]
	[InlineData("", 0)]
	[InlineData("plane_1=1", 1)]
	public void StoreToMenu_PutsBackPlaneZeroUnlessTheShownPlaneIsOwned(string savedKeys, int planeShown){
		Open(savedKeys);
		// Next_player shows plane 1 in the store. Back on the menu, plane 1 stays only when
		// plane_1 is owned; otherwise plane 0 returns.
		Do("Menu_Manager play", "wait 3.1", "Store_Manager Next_player", "Menu_Manager storeToMenu", "wait 1.1");
		Showing("menu static_plane players" + planeShown, "store_obj players" + (1 - planeShown));
	}

	[Fact]
	public void Escape_OnTheMenuOpensTheQuitDialogue(){
		Open();
		Do("key Escape");
		Showing("quitDialogue", "menu");
		Do("wait 2.5", "key Escape", "wait 1.1");
		Showing("menu", "quitDialogue");

		Do("wait 1", "key Escape", "Menu_Manager noButton", "wait 1.1");
		Showing("menu", "quitDialogue");
		Do("wait 1", "key Escape", "Menu_Manager yesButton");
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void Escape_GoesBackOneScreen(){
		Open();
		Do("Menu_Manager play", "wait 4.1", "Store_Manager select_level_dialogue", "key Escape", "wait 1.1");
		Showing("store_obj", "levelsDialogue");
		Do("wait 1", "key Escape", "wait 1.1");
		Showing("menu", "store_obj");
		Do("wait 1", "Menu_Manager setting", "key Escape", "wait 1.1");
		Showing("menu", "settingDialogue");
	}

	[Fact]
	public void RedeemCode_CoinsOnceAndTheToastHides(){
		Open();
		Do("Menu_Manager DuiHuan", "type duihuanma nothing", "Menu_Manager DuiHuan");
		Showing("", "ToastText");
		Assert.Equal(0, PlayerPrefs.GetInt("p_Cash"));

		// The first redemption adds 1000, and the second adds nothing and shows the used-code
		// toast.
		Do("type duihuanma wQVxqwbIDUK8gcit", "Menu_Manager DuiHuan", "Menu_Manager DuiHuan");
		Assert.Equal(1000, PlayerPrefs.GetInt("p_Cash"));
		Assert.Equal("兑换码已使用", Text("ToastText"));
		Do("wait 1.9");
		Showing("ToastText", "");
		Do("wait 0.2");
		Showing("", "ToastText");
	}

	[Theory]
	[InlineData("", "恭喜你获得飞机一架", 1)]
	[InlineData("plane_1=1", "您已拥有此飞机", 0)]
	public void RedeemCode_PlaneOwnsPlaneOneOnce(string savedKeys, string toast, int codeUsed){
		Open(savedKeys);
		// Plane_1 ends up owned either way, but DHM2 is saved as used only when the code gave the
		// plane; it stays 0 when plane_1 was already owned.
		Do("type duihuanma 0tbRibpR6HAuslIZ", "Menu_Manager DuiHuan");
		Assert.Equal(toast, Text("ToastText"));
		Showing("ToastImage", "");
		Assert.Equal(1, PlayerPrefs.GetInt("plane_1"));
		Assert.Equal(codeUsed, PlayerPrefs.GetInt("DHM2"));
		Do("Store_Manager plane1_click");
		Showing("owned", "");
	}

	[Theory]
	[InlineData(5, 30000)]
	[InlineData(13, 50000)]
	[InlineData(60, 60000)]
	public void BonusLife_AddsABarFor6MinutesAwayUpTo3(int minutesAway, int life){
		// Each full 6 minutes away adds 10000, at most 3 times: 5 minutes adds nothing, 13 minutes
		// adds 2 bars to reach 50000, and 60 minutes would give 10 bars but stops at 3, reaching
		// 60000.
		DateTime away = DateTime.Now.AddMinutes(-minutesAway);
		Open("health_Index=30000\nlastTime=" + away);
		AssertLife(life);
		// lastTime is rewritten only when life was added; otherwise the saved time is left as it
		// was.
		Assert.Equal(life == 30000, PlayerPrefs.GetString("lastTime") == away.ToString());
	}
}
