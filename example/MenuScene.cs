// Does Unity's part for the menu scene: builds its objects, runs its frames and hands the user's clicks, keys and typing to the scripts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene with no editor and drives it from the console. Build makes each object by
/// reflection: it walks the public fields of the scripts on Main_Menu and SliderMgr and fills each
/// GameObject, component or listed array field with an object named after the field. Main then runs
/// one frame, so every script gets Awake and Start. After that it reads one command per line,
/// passes it to Run and lets Print show what changed. The scene dictionary ties these steps
/// together, and shownActive and shownText keep the printed state from one Print call to the next.
/// </summary>
public static class MenuScene {

	//fields of the two managers that mean the same object
	static readonly Dictionary<string, string> sameObject = new Dictionary<string, string> {
		{ "store_dialogue", "store_obj" }, { "level", "levelsDialogue" }
	};

	/// <summary>
	/// An array field named here gets this many elements, and each element is its own object named
	/// after the field plus its index; for example, players becomes players0 to players4, which is
	/// why inactive lists those names.
	/// </summary>
	static readonly Dictionary<string, int> arraySizes = new Dictionary<string, int> {
		{ "players", 5 }, { "levels_buttons", 6 }, { "levels_disable_buttons", 6 }, { "mission", 6 },
		{ "plane_images", 3 }, { "cash_Menu", 3 }, { "Accessories_slider", 4 }, { "Accessories_percent", 4 },
		{ "level_Accessories_percent", 4 }, { "purchase_c_bundle2", 2 }, { "purchase_c_bundle3", 2 }
	};

	//components the scripts look up themselves
	static readonly Dictionary<string, Type> lookedUp = new Dictionary<string, Type> {
		{ "menu", typeof(Animation) }, { "store_obj", typeof(Animation) }, { "quitDialogue", typeof(Animation) },
		{ "levelsDialogue", typeof(Animation) }, { "settingDialogue", typeof(Animation) },
		{ "Accessories_slider", typeof(Slider) }, { "Accessories_percent", typeof(Text) },
		{ "level_Accessories_percent", typeof(Text) }, { "cash_not_enough", typeof(Text) }
	};

	/// <summary>
	/// Objects are switched off only after every field is filled, so each name here must already
	/// exist, or scene[name] throws.
	/// </summary>
	static readonly string[] inactive = {
		"store_obj", "levelsDialogue", "settingDialogue", "quitDialogue", "loading", "temploading", "inapp_cash_dialogue",
		"video_panel", "bg_Store_Sprite", "ToastImage", "ToastText", "start_disable", "UnLockBoard", "loadingSlider",
		"players0", "players1", "players2", "players3", "players4"
	};

	//the menu scene's objects by name, with its scripts on Main_Menu and SliderMgr; its frames are not run yet
	public static Dictionary<string, GameObject> Build(){
		Dictionary<string, GameObject> scene = new Dictionary<string, GameObject>();
		// Six of the scripts share Main_Menu; only sliderMgr has its own object.
		GameObject main = Add(scene, "Main_Menu");
		Menu_Manager menu = main.AddComponent<Menu_Manager>();
		Store_Manager store = main.AddComponent<Store_Manager>();
		MonoBehaviour[] scripts = {
			menu, store, main.AddComponent<MyAudioSettings>(), main.AddComponent<Admanager>(), main.AddComponent<PlaySound>(),
			main.AddComponent<Giftmanager>(), Add(scene, "SliderMgr").AddComponent<sliderMgr>()
		};
		foreach (MonoBehaviour script in scripts) {
			foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				// Field names pass through sameObject first, so store_dialogue and store_obj both
				// land on the store_obj entry.
				string name = sameObject.GetValueOrDefault(field.Name, field.Name);
				if (arraySizes.ContainsKey(name)) {
					Array parts = Array.CreateInstance(field.FieldType.GetElementType(), arraySizes[name]);
					for (int i = 0; i < parts.Length; i++) {
						// The lookedUp key is the bare field name, so each element, such as
						// Accessories_slider0 to Accessories_slider3, gets the listed extra
						// component.
						parts.SetValue(Part(scene, name + i, parts.GetType().GetElementType(), name), i);
					}
					field.SetValue(script, parts);
				} else if (field.FieldType == typeof(GameObject) || field.FieldType.IsSubclassOf(typeof(Component))) {
					field.SetValue(script, Part(scene, name, field.FieldType, name));
				}
			}
		}
		// This data is set after the reflection pass and before the first frame, so the scripts
		// see it in Awake and Start.
		menu.all_objective_text = new string[] { "击落五架敌机", "摧毁敌方雷达站", "护送运输机", "拦截敌方轰炸机", "摧毁敌方航母", "击败敌方王牌" };
		store.prices_Val = new int[] { 0, 20000, 40000, 60000, 80000 };
		foreach (string name in inactive) {
			scene[name].SetActive(false);
		}
		return scene;
	}

	//a field's object, made on first use with the component its type needs; only GameObject fields share one
	static object Part(Dictionary<string, GameObject> scene, string name, Type type, string field){
		GameObject shared;
		// A name that already exists returns the existing GameObject itself, whatever type was
		// asked for.
		if (scene.TryGetValue(name, out shared)) {
			return shared;
		}
		GameObject part = Add(scene, name);
		if (lookedUp.ContainsKey(field)) {
			part.AddComponent(lookedUp[field]);
		}
		// A GameObject field gets the bare object; a component field gets a new component of the
		// field's type.
		return type == typeof(GameObject) ? part : part.AddComponent(type);
	}

	static GameObject Add(Dictionary<string, GameObject> scene, string name){
		return scene[name] = new GameObject(name);
	}

	//one command: "Script method [argument]", "key Escape", "type field [text]" or "wait seconds"
	public static void Run(Dictionary<string, GameObject> scene, string command){
		// The split stops at three parts, so text after the second word stays whole: "type field
		// two words" gives field and "two words".
		string[] words = command.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return;
		}
		switch (words[0]) {
		case "wait":
			// Seconds become 30 fps frames: "wait 0.5" runs 15 frames, and anything below 1/60
			// runs none. InvariantCulture makes "0.5" parse the same in every locale.
			for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 30); i > 0; i--) {
				PlayerLoop.RunFrame(1f / 30);
			}
			break;
		case "key":
			// A pressed key counts only during the next frame, so one frame runs right away.
			PlayerLoop.Press(Enum.Parse<KeyCode>(words[1]));
			PlayerLoop.RunFrame(1f / 30);
			break;
		case "type":
			// Typing only sets the text; no frame runs and no script is told.
			scene[words[1]].GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
			break;
		default:
			// The script type is looked up by its plain name in the scripts' assembly. Only public
			// methods are found. No frame runs after the call, so any Invokes or coroutines it
			// starts wait for a later wait or key command.
			Type type = typeof(Menu_Manager).Assembly.GetType(words[0]);
			Component script = scene["Main_Menu"].GetComponent(type) ?? scene["SliderMgr"].GetComponent(type);
			MethodInfo method = type.GetMethod(words[1]);
			// A third word is converted to the type of the first parameter; for example, "5"
			// becomes the int 5.
			object[] args = words.Length > 2 ? new object[] { Convert.ChangeType(words[2], method.GetParameters()[0].ParameterType) } : null;
			method.Invoke(script, args);
			break;
		}
	}

	/// <summary>
	/// These persist across calls, so each Print shows only what differs from the previous one.
	/// </summary>
	static readonly HashSet<GameObject> shownActive = new HashSet<GameObject>();
	static readonly Dictionary<GameObject, string> shownText = new Dictionary<GameObject, string>();

	//what changed on the screen since the last print: +name, -name, and name: text
	static void Print(Dictionary<string, GameObject> scene){
		string changed = "";
		foreach (GameObject part in scene.Values) {
			if (part.activeSelf != shownActive.Contains(part)) {
				changed += (part.activeSelf ? " +" : " -") + part.name;
				// Add fails when the object is already listed, and then the object is removed, so
				// the set always matches what was last printed.
				if (!shownActive.Add(part)) {
					shownActive.Remove(part);
				}
			}
		}
		if (changed != "") {
			// The first character is the leading space of the first entry, so it is dropped.
			Console.WriteLine(changed.Substring(1));
		}
		foreach (GameObject part in scene.Values) {
			Text text = part.GetComponent<Text>();
			// A missing entry counts as "", so a Text that is still empty is never printed.
			if (text != null && text.text != shownText.GetValueOrDefault(part, "")) {
				Console.WriteLine(part.name + ": " + text.text);
				shownText[part] = text.text;
			}
		}
	}

	public static void Main(string[] args){
		//coming back from a finished level
		if (args.Length == 2 && args[0] == "continue") {
			// These are set before Build and the first frame, so the scripts can read them in
			// Awake or Start.
			Game_Manager.isLevel_Continue = true;
			Game_Manager.current_Level_unlocked = int.Parse(args[1]);
		}
		Dictionary<string, GameObject> scene = Build();
		// This first frame runs Awake, then Start, for every script added in Build, and then their
		// Update.
		PlayerLoop.RunFrame(1f / 30);
		Print(scene);
		string command;
		// The loop ends at the end of input or once a script calls Application.Quit.
		while (!Application.quitRequested && (command = Console.ReadLine()) != null) {
			Console.WriteLine("> " + command);
			Run(scene, command);
			Print(scene);
		}
	}
}
