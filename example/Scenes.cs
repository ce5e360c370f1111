// Builds in code the scene objects that Unity would load from the game's scenes, with the fields
// the scenes set; art is a blank placeholder. The example and the tests share it.
using System;
using System.Collections.Generic;
using System.Reflection;
using MLSpace;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	public static GameObject Obj(string name, GameObject parent = null, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform, false);
		}
		if (tag != null)
		{
			go.tag = tag;
		}
		go.SetActive(active);
		return go;
	}

	// Adds T to a new object and fills its empty engine-typed fields.
	public static T Make<T>(string name, GameObject parent = null, string tag = null) where T : Component
	{
		return Fill(Obj(name, parent, tag).AddComponent<T>());
	}

	public static GameObject Box(GameObject go, bool trigger = false)
	{
		go.AddComponent<BoxCollider>().isTrigger = trigger;
		return go;
	}

	// Each empty public or [SerializeField] field whose type is the engine's or a plug-in's gets a
	// placeholder: an inactive child object, a child holding that component, or a blank asset;
	// arrays get 13 of them.
	public static T Fill<T>(T c) where T : Component
	{
		for (Type t = c.GetType(); t.Namespace != "UnityEngine"; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.GetValue(c) == null)
				{
					Type e = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
					if (e == typeof(Vector3))
					{
						f.SetValue(c, new Vector3[13]);
					}
					else if (Placeable(e))
					{
						object value = f.FieldType.IsArray ? Array.CreateInstance(e, 13) : Placeholder(e, f.Name, c.gameObject);
						for (int i = 0; f.FieldType.IsArray && i < 13; i++)
						{
							((Array)value).SetValue(Placeholder(e, f.Name + i, c.gameObject), i);
						}
						f.SetValue(c, value);
					}
				}
			}
		}
		return c;
	}

	static bool Placeable(Type e)
	{
		return (e.Namespace ?? "").StartsWith("UnityEngine") && e != typeof(Component) && e != typeof(MonoBehaviour) || e == typeof(CnControls.SimpleJoystick) || e == typeof(bl_MiniMapItem) || e == typeof(bl_MiniMap) || e == typeof(DragRecognizer);
	}

	static object Placeholder(Type e, string name, GameObject parent)
	{
		if (!typeof(Component).IsAssignableFrom(e) && e != typeof(GameObject))
		{
			return e == typeof(AudioClip) ? new AudioClip { length = 1f } : Activator.CreateInstance(e);
		}
		GameObject go = Obj(name, parent, null, e != typeof(GameObject));
		if (e == typeof(GameObject) || e == typeof(Transform))
		{
			return e == typeof(GameObject) ? go : go.transform;
		}
		if (e == typeof(Button))
		{
			go.AddComponent<Image>();
		}
		return e == typeof(AudioSource) ? Fill(go.AddComponent<AudioSource>()) : go.AddComponent(e);
	}

	public static void Register()
	{
		EngineHost.RegisterScene("Splash", () => Splash());
		EngineHost.RegisterScene("Menu", () => MenuScene(MenuManager.MenuStates.MAINMENU));
		EngineHost.RegisterScene("TutorialMode", () => TutorialMode());
		EngineHost.RegisterResource("pickUp", EngineHost.MakePrefab(Obj("PickUpEffect")));
	}

	public static GameState Splash()
	{
		return Make<GameState>("GameState");
	}

	static readonly Type[] screenTypes = { typeof(MainMenuController), typeof(CharacterSelectionController), typeof(ModeSelectionController), typeof(LevelSelectionController), typeof(LoadingController), typeof(RateUsController), typeof(PopUpController), typeof(LevelCompleteController), typeof(LevelWinScreen), typeof(LevelCompleteController), null };

	// MenuManager with a screen for every state; only the shown one is active.
	public static MenuManager Menu(MenuManager.MenuStates? shown)
	{
		MenuManager menu = Make<MenuManager>("MenuManager");
		menu.screens = new GameObject[screenTypes.Length];
		for (int i = 0; i < screenTypes.Length; i++)
		{
			GameObject screen = menu.screens[i] = Obj(((MenuManager.MenuStates)i).ToString(), menu.gameObject, null, (int?)shown == i);
			screen.AddComponent<Image>();
			if (screenTypes[i] != null)
			{
				Fill((Component)screen.AddComponent(screenTypes[i]));
			}
		}
		menu.screens[(int)MenuManager.MenuStates.LEVELFAILED].GetComponent<LevelCompleteController>().isFailure = true;
		foreach (MenuManager.MenuStates s in new[] { MenuManager.MenuStates.LEVELCOMPLETE, MenuManager.MenuStates.LEVELFAILED })
		{
			// The time bonus once the timer has run out.
			menu.screens[(int)s].GetComponent<LevelCompleteController>().timeBonus.text = "0";
		}
		menu.screens[(int)MenuManager.MenuStates.MODE].GetComponent<ModeSelectionController>().scale = Obj("Scale").AddComponent<TransitionScale>();
		return menu;
	}

	// The Menu scene: the menus and the tutorial's leaderboard, held by a TutorialScript that is
	// off there, as no tutorial runs in the menus.
	public static MenuManager MenuScene(MenuManager.MenuStates shown)
	{
		MenuManager menu = Menu(shown);
		Make<TutorialScript>("Tutorial").enabled = false;
		return menu;
	}

	// A weapon, inactive: held by parent, or a pick-up when there is none.
	public static WeaponInfo Weapon(WeaponInfo.weaponName name, GameObject parent = null)
	{
		WeaponInfo weapon = Make<WeaponInfo>(name.ToString(), parent);
		weapon.name = name;
		weapon.fireController = Fill(weapon.gameObject.AddComponent<FireController>());
		weapon.fireController.player = parent;
		weapon.gameObject.SetActive(false);
		return weapon;
	}

	// A player as the levels and prefabs hold it: input, health, movement, punches, a gun and the tutorial checks.
	public static PlayerController Player(string name = "Player", GameObject parent = null)
	{
		GameObject go = Box(Obj(name, parent, "Player"));
		go.AddComponent<PhotonView>();
		go.AddComponent<PlayerInputController>();
		go.AddComponent<Stats>();
		go.AddComponent<MLSpace.Player>();
		go.AddComponent<TPCharacter>();
		go.AddComponent<Animator>();
		Fill(go.AddComponent<HealthUI>());
		go.AddComponent<PlayerControl>();
		go.AddComponent<TriggerManagement>();
		go.AddComponent<AmmoController>();
		Fill(go.AddComponent<TutorialCollider>());
		InventoryGunController guns = Fill(go.AddComponent<InventoryGunController>());
		guns.guns = new WeaponInfo[] { Weapon(WeaponInfo.weaponName.AK47, go) };
		PlayerController player = Fill(go.AddComponent<PlayerController>());
		player.p_view = go.GetComponent<PhotonView>();
		player.playerData = new PlayerInfo("P1", 0, 0, 0, 0, 0, CharacterInfo.SpecialAbility.NONE);
		player.miniMapItem = go.AddComponent<bl_MiniMapItem>();
		return player;
	}

	public static NPCScript Enemy(string name = "Enemy", GameObject parent = null)
	{
		GameObject go = Box(Obj(name, parent, "NPC"));
		go.AddComponent<Stats>();
		go.AddComponent<TPCharacter>().isEnemy = true;
		go.AddComponent<bl_MiniMapItem>().enabled = false;
		Fill(go.AddComponent<OffLineBotController>());
		NPCScript npc = go.AddComponent<NPCScript>();
		npc.isEnemy = true;
		return npc;
	}

	// The match screen with the menus: HUD, inventory, pop-up, kill and spectating messages, and
	// the victory screen.
	public static MainMenuManger MatchScreen()
	{
		MenuManager menu = Menu(null);
		MainMenuManger main = Make<MainMenuManger>("MainMenuManger");
		main.inventoryController = Make<InventoryUIController>("Inventory", main.gameObject);
		main.inventoryController.menuManager = main;
		main.inventoryController.weaponButtons = new InventoryUIButtonData[0];
		List<InventoryButtonData> buttons = new List<InventoryButtonData>();
		for (int i = 0; i < 3; i++)
		{
			InventoryButtonData button = Make<InventoryButtonData>("Slot" + i, main.inventoryController.gameObject);
			button.inventoryController = main.inventoryController;
			buttons.Add(button);
		}
		main.inventoryController.inventoryButtons = buttons.ToArray();
		main.WinScreen = menu.screens[(int)MenuManager.MenuStates.VICTORY].GetComponent<LevelWinScreen>();
		main.popUpScreen.AddComponent<PopUpController>();
		return main;
	}

	// The story and endless levels: the levels with their player and enemies, the HUD, the
	// tutorial, the match screen and the level-complete menus.
	public static LevelController TutorialMode()
	{
		MainMenuManger main = MatchScreen();
		LevelController level = Obj("LevelController").AddComponent<LevelController>();
		level.hud = Obj("Hud").AddComponent<HudContol>();
		level.mainMenuManager = main;
		main.hud = level.hud.gameObject;
		level.camFollow = Make<SmoothFollow2>("Camera");
		level.guardsZone = Obj("GuardZone").AddComponent<NPCGuardZone>();
		level.levels = new GameObject[GameConstants.progressiveLevel - 1];
		for (int i = 0; i < level.levels.Length; i++)
		{
			LevelsDef def = Obj("Level" + (i + 1), null, null, false).AddComponent<LevelsDef>();
			PlayerController player = Player("Player", def.gameObject);
			def.player = player.gameObject;
			player.GetComponent<TutorialCollider>().hud = level.hud.gameObject;
			def.playerInputController = player.GetComponent<PlayerInputController>();
			def.enemies = new NPCScript[i == 0 ? 0 : 2];
			for (int e = 0; e < def.enemies.Length; e++)
			{
				def.enemies[e] = Enemy("Enemy" + e, def.gameObject);
				def.enemies[e].transform.position = new Vector3(3 * e - 1.5f, 0, 6);
			}
			def.isAllowZone = true;
			level.levels[i] = def.gameObject;
		}
		level.enemiesProgressiveLevelPos = Make<EnemiesSpawnPoints>("EnemyPoints");
		Obj("Point", level.enemiesProgressiveLevelPos.gameObject).transform.position = new Vector3(0, 0, 20);
		level.playerProgressiveLevelPos = Obj("PlayerPoints").AddComponent<PlanPoints>();
		level.playerProgressiveLevelPos.points = new Transform[] { Obj("Point").transform };
		level.spawnPlayer = EngineHost.MakePrefab(Player("PlayerPrefab").gameObject);
		level.spawnEnemy = EngineHost.MakePrefab(Enemy("EnemyPrefab").gameObject);
		level.spawnEnemy2 = EngineHost.MakePrefab(Enemy("EnemyPrefab2").gameObject);
		Fill(level);
		level.miniMapObj = level.miniMap.gameObject;

		TutorialScript tutorial = Make<TutorialScript>("Tutorial");
		tutorial.MainCanvas.SetActive(true);
		tutorial.joystick = level.joystick;
		tutorial.hud = level.hud.gameObject;
		tutorial.Gun = Box(Weapon(WeaponInfo.weaponName.AK47).gameObject, true);
		tutorial.Gun.transform.position = new Vector3(0, 0, 6);
		enableColliders zones = Make<enableColliders>("Zones");
		zones.enableLevels = new int[] { 1, GameConstants.punchTutorial, GameConstants.firingTutorial };
		// The punch tutorial's second zone lies past the first enemy.
		tutorial.punchCol = tutorial.punchCol1 = Obj("PunchZone2");
		foreach (GameObject zone in new[] { zones.collider1, zones.collider2, zones.collider3, tutorial.punchCol })
		{
			Box(zone, true).SetActive(false);
			zone.transform.position = new Vector3(0, 0, zone == tutorial.punchCol ? 7 : 4);
			zone.AddComponent<TutorialCollider>().hud = level.hud.gameObject;
		}
		Box(Obj("Checkpoint", null, "Checkpoint"), true).transform.position = new Vector3(0, 0, 12);
		TouchController touch = Make<TouchController>("Touch");
		touch.playerFollowScript = level.camFollow;
		return level;
	}
}
