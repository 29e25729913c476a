// Stand-in for the game's Unity scene files, which are not written: when the engine loads a level, this
// builds the objects that the scripts find, with the components the scene would give them, every object
// first and the scripts last. Every object has a renderer, shown unless built hidden; nothing is placed
// as the art would be. Tutorial and Leaderboards, whose scripts are not in this source, load empty.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	private const bool SHOWN = true;
	private const bool HIDDEN = false;

	private static List<Action> s_scripts;

	public static void Build(string p_level)
	{
		s_scripts = new List<Action>();
		switch (p_level)
		{
			case "MainMenu":
				BuildMainMenu();
				break;
			case "ZombieScene":
				BuildZombieScene();
				break;
			case "Achievements":
				BuildAchievements();
				break;
		}
		foreach (Action script in s_scripts) script();
	}

	private static void BuildMainMenu()
	{
		GameObject manager = Objects(SHOWN, "GameManager")[0];
		AudioSource music = manager.AddComponent<AudioSource>();
		music.clip = new AudioClip("menu_music", 1.0F);
		music.loop = true;
		music.Play();
		Script<GameManager>(manager, gameManager => gameManager.gameButtonClip = new AudioClip("button", 1.0F));

		Objects(SHOWN, "Bg_MainmenuTitle");
		Buttons(SHOWN, "Btn_Play", "Btn_Weapons", "Btn_Options", "Btn_SendFeedback", "Btn_Exit", "Btn_Credits",
			"Btn_Achievements", "Btn_Leaderboards", "Btn_GameHall");
		Objects(HIDDEN, "Bg_Options", "Bg_SendFeedback", "Bg_MoreApps", "Bg_RateApp", "Bg_Exit", "Bg_Credits", "Bg_Weapons",
			"Box_Weapon_CottonBud_Locked", "Box_Weapon_Toothpick_Locked", "Box_Weapon_Ballpen_Locked",
			"Box_Weapon_Pencil_Locked", "Box_Weapon_Balisong_Locked");
		Buttons(HIDDEN, "Btn_Options_Close", "Btn_BGM", "Btn_SFX", "Btn_Tutorial", "Btn_SendFeedback_No", "Btn_SendFeedback_Yes",
			"Btn_MoreApps_No", "Btn_MoreApps_Yes", "Btn_RateApp_No", "Btn_RateApp_Yes", "Btn_RateApp_Later",
			"Btn_Exit_No", "Btn_Exit_Yes", "Btn_Credits_Yes", "Btn_Wapons_Close",
			"Box_Weapon_BigKnife", "Box_Weapon_CottonBud", "Box_Weapon_Toothpick", "Box_Weapon_Ballpen",
			"Box_Weapon_Pencil", "Box_Weapon_Balisong");
		Script<ItemManager>(Objects(SHOWN, "ItemManager")[0], itemManager => itemManager.enabled = false);

		Label<UILabel>("UI Group SendFeedback/Label_SendFeedback");
		Label<UILabel>("UI Group MoreApps/Label_MoreApps");
		Label<UILabel>("UI Group RateApp/Label_RateApp");
		Label<UIAutoScrollLabel>("UI Group Credits/Label_Credits");
	}

	private static void BuildZombieScene()
	{
		GameObject mainCamera = Objects(SHOWN, "Main Camera")[0];
		mainCamera.tag = "MainCamera";
		mainCamera.AddComponent<Camera>();
		Script<ShakeScreenEffect>(mainCamera, null);

		GameObject core = Objects(SHOWN, "Core")[0];
		GameObject blood = Prefab("Blood");
		GameObject woodStab = Prefab("WoodStab");
		GameObject[] texts = Objects(SHOWN, "UI Score", "UI Score Shadow", "UI Score GameOver", "UI Score GameOver Shadow",
			"LetterBox1", "LetterBox2", "LetterBox3", "LetterBox4", "LetterBox5");
		foreach (GameObject text in texts) text.AddComponent<TextMesh>();

		Objects(SHOWN, "BG Score", "Background", "Bg_Pause_Menu");
		Buttons(SHOWN, "Btn_Pause", "Btn_Reset", "Btn_IGM_Home");
		Objects(HIDDEN, "Dim_Mask", "Bg_GameOver", "Img_Fail", "HighScoreText", "HighScoreTextShadow", "Bg_Inputname",
			"BG_Achievements", "BG_Achievements_Half");
		Buttons(HIDDEN, "Btn_SlideUp", "Btn_Home", "Btn_Reset_Fail", "Btn_Accept", "Btn_Up_Arrow", "Btn_Down_Arrow",
			"Btn_Left_Arrow", "Btn_Right_Arrow");
		Script<NameInput>(Objects(SHOWN, "NameInputCore")[0], null);

		GameObject[] arm = Objects(SHOWN, "Weapon Arm", "Weapon Holder", "Weapon");
		arm[1].transform.parent = arm[0].transform;
		arm[2].transform.parent = arm[1].transform;
		GameObject weapon = arm[2];
		weapon.AddComponent<Collider>();
		foreach (GameObject part in Objects(SHOWN, "Cottonbud", "Ballpen", "Balisong", "balisonghandleA", "balisonghandleB", "Pencil", "Toothpick"))
		{
			part.transform.parent = weapon.transform;
		}
		Script<WeaponController>(weapon, null);

		Colliders("Collider group", "Hand", "FPinkyCollider", "FRingCollider", "FMiddleCollider", "FIndexCollider", "FThumbCollider",
			"MPinkyCollider", "MRingCollider", "MMiddleCollider", "MIndexCollider", "MThumbCollider");
		Colliders("Sphere Collider Group", "Sphere", Numbered("SphereCollider", 1, 12));
		Colliders("Spaces Group", "Untagged", Numbered("SpacesM", 1, 5));
		Colliders("Spaces Group", "Untagged", Numbered("SpacesF", 1, 5));
		ZombieHand("F");
		ZombieHand("M");

		Label<UILabel>("UI Group Pop Up/lbl_popup_uil");
		Label<UILabel>("UI Group Pop Up/lbl_popup2_uil");

		Script<SoundManager>(core, soundManager =>
		{
			soundManager.bgmClip = new AudioClip("zombie_bgm", 1.0F);
			soundManager.gameOverClip = new AudioClip("game_over", 1.0F);
			soundManager.handClip = new AudioClip("hand", 1.0F);
			soundManager.handStabClip = new AudioClip("hand_stab", 1.0F);
			soundManager.woodClip = new AudioClip("wood", 1.0F);
			soundManager.achievementClip = new AudioClip("achievement", 1.0F);
			soundManager.buttonClip = new AudioClip("button", 1.0F);
		});
		Script<AchievementScript>(core, achievement => achievement.buttonSfxClip = new AudioClip("button", 1.0F));
		Script<CoreScript>(core, coreScript =>
		{
			coreScript.blood = blood;
			coreScript.woodStab = woodStab;
			coreScript.uiScore = texts[0];
			coreScript.uiScoreShadow = texts[1];
		});
	}

	private static void BuildAchievements()
	{
		Script<AchievementScript>(Objects(SHOWN, "Achievements")[0], achievement => achievement.buttonSfxClip = new AudioClip("button", 1.0F));
		Objects(SHOWN, "Ic_Achievement_1", "Ic_Achievement_2", "Ic_Achievement_3", "Ic_Achievement_4",
			"Lock_Achievement_List_3", "Lock_Achievement_List_4");
		Objects(HIDDEN, Numbered("Unlock_Achievement_List_", 1, 4));
		Buttons(SHOWN, "Page_Up", "Page_Down", "Btn_Back_Achievements");
		for (int row = 1; row <= 4; row++)
		{
			Label<UILabel>("UI Group Labels/lbl_ach" + row + "_uiL");
			Label<UILabel>("UI Group Labels/lbl_ach" + row + "_uiL_shade");
			Label<UILabel>("UI Group Labels/lbl_ach" + row + "_uiL_dsc");
		}
	}

	// the female or male hand: its fingers, the bones that cut them off and the palm, each animated
	private static void ZombieHand(string p_prefix)
	{
		Transform root = Objects(SHOWN, p_prefix + "Zombie_hand")[0].transform;
		Transform fingers = Animated(root, "fingers", "init", "hurt", "Take 001");
		foreach (string finger in new[] { "middle", "pinky", "pointer", "ring", "thumb" })
		{
			Child<SkinnedMeshRenderer>(fingers, p_prefix + "_zombie_" + finger, HIDDEN);
		}
		Transform bones = Child<MeshRenderer>(Child<MeshRenderer>(Child<MeshRenderer>(fingers, "boneArm", SHOWN), "bonewrist", SHOWN), "Dummy001", SHOWN);
		foreach (string bone in new[] { "Bone012", "Bone009", "Bone003", "Bone006", "Bone026" })
		{
			Animated(bones, bone, "cut");
		}
		Child<SkinnedMeshRenderer>(Animated(root, "hand", "init", "hurt", "Take 001"), p_prefix + "_zombie_hand", HIDDEN);
	}

	private static Transform Animated(Transform p_parent, string p_name, params string[] p_clips)
	{
		Transform animated = Child<MeshRenderer>(p_parent, p_name, SHOWN);
		Animation animation = animated.gameObject.AddComponent<Animation>();
		foreach (string name in p_clips)
		{
			// the last one is the default clip: Take 001, or the bone's only one
			animation.clip = new AnimationClip(name, 1.0F);
			animation.AddClip(animation.clip, name);
		}
		return animated;
	}

	private static Transform Child<T>(Transform p_parent, string p_name, bool p_isShown) where T : Renderer
	{
		GameObject child = new GameObject(p_name);
		child.AddComponent<T>().enabled = p_isShown;
		child.transform.parent = p_parent;
		return child.transform;
	}

	private static void Colliders(string p_group, string p_tag, params string[] p_names)
	{
		Transform group = (GameObject.Find(p_group) ?? Objects(SHOWN, p_group)[0]).transform;
		foreach (string name in p_names)
		{
			Transform collider = Child<MeshRenderer>(group, name, SHOWN);
			collider.gameObject.tag = p_tag;
			collider.gameObject.AddComponent<Collider>();
		}
	}

	private static void Label<T>(string p_path) where T : UILabel
	{
		string[] parts = p_path.Split('/');
		GameObject group = GameObject.Find(parts[0]) ?? Objects(SHOWN, parts[0])[0];
		Script<T>(Child<MeshRenderer>(group.transform, parts[1], SHOWN).gameObject, null);
	}

	private static GameObject Prefab(string p_name)
	{
		GameObject prefab = Objects(SHOWN, p_name)[0];
		prefab.tag = p_name;
		Engine.MakePrefab(prefab);
		return prefab;
	}

	private static void Buttons(bool p_isShown, params string[] p_names)
	{
		foreach (GameObject button in Objects(p_isShown, p_names)) Script<UIButton>(button, null);
	}

	private static GameObject[] Objects(bool p_isShown, params string[] p_names)
	{
		return Array.ConvertAll(p_names, name =>
		{
			GameObject go = new GameObject(name);
			go.AddComponent<MeshRenderer>().enabled = p_isShown;
			return go;
		});
	}

	private static string[] Numbered(string p_prefix, int p_first, int p_last)
	{
		List<string> names = new List<string>();
		for (int number = p_first; number <= p_last; number++) names.Add(p_prefix + number);
		return names.ToArray();
	}

	// the script is added once every object of the scene is there, with what the scene sets on it
	private static void Script<T>(GameObject p_go, Action<T> p_setup) where T : Component
	{
		s_scripts.Add(() => p_go.AddComponent<T>(p_setup));
	}
}
