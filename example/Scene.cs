using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The scene, built in code as Unity would load it: the GUI object with every screen, each public
/// field wired to an object named after it under its panel, the map prefabs and the player.
/// </summary>
public static class Scene {
	public static GameObject gui;
	
	public static GameObject Build() {
		Engine.Clear();
		Messenger.Cleanup();
		// The player comes first, so a press on the HUD reaches it before the HUD's own Update.
		GameObject player = new GameObject("_Player");
		player.AddComponent<Camera>();
		player.AddComponent<AudioSource>();
		Player playerScript = player.AddComponent<Player>();
		playerScript.medkitSound = new AudioClip { name = "medkit" };
		playerScript.gangster = new GameObject("gangster");
		playerScript.gangster.tag = "Gangsters";
		playerScript.gangster.SetActive(false);
		playerScript.gangster.AddComponent<Animation>();
		playerScript.gangster.AddComponent<GangsterAnimNew>();
		playerScript.gangster.AddComponent<Gangster>();
		playerScript.gangster.AddComponent<Collider>().radius = 1;
		gui = new GameObject("GUI");
		MenuSniperNew menu = gui.AddComponent<MenuSniperNew>();
		StoreSniperNew store = gui.AddComponent<StoreSniperNew>();
		LevelSniper level = gui.AddComponent<LevelSniper>();
		WeaponSniperNew weapon = gui.AddComponent<WeaponSniperNew>();
		PlaySniperNew play = gui.AddComponent<PlaySniperNew>();
		GameOverSniper gameOver = gui.AddComponent<GameOverSniper>();
		ExitSniper exit = gui.AddComponent<ExitSniper>();
		MsgSniper msg = gui.AddComponent<MsgSniper>();
		
		Wire(menu, null, 0, "menuObj");
		Wire(store, null, 4, "storeObj", "dLight", "map1Skybox", "map23Skybox", "maps");
		Wire(store, store.storeObj, 0, "levelObj", "weaponObj", "settingObj", "shopObj", "rankObj");
		Wire(store, store.levelObj, 4, "mapSelected", "mapss", "unlock1", "unlock2");
		Wire(store, store.rankObj, 0, "rank1", "rank2", "rank3", "rank4");
		Wire(store, store.settingObj, 0);
		Wire(level, store.levelObj, 18);
		Wire(weapon, store.weaponObj, 9, "weaponsObjs");
		Wire(weapon, store.weaponObj, 5, "dmgs", "frates");
		Wire(weapon, store.weaponObj, 3);
		Wire(play, null, 0, "playObj");
		Wire(play, play.playObj, 0);
		gameOver.playObj = play.playObj;
		Wire(gameOver, null, 0, "gameOverObj");
		Wire(gameOver, gameOver.gameOverObj, 3);
		Wire(exit, null, 0);
		Wire(msg, null, 0);
		menu.guiObjs = new GameObject[] { store.storeObj, play.playObj, gameOver.gameOverObj, exit.exitSniperObj };
		
		for (int i = 0; i < 4; i++) {
			store.maps[i].tag = "MAP";
			store.maps[i].SetActive(false);
			store.mapss[i].transform.position = new Vector3(i + 1, 0, 0);
		}
		for (int i = 0; i < 9; i++)
			weapon.weaponsObjs[i].transform.position = new Vector3(i + 1, 0, 0);
		for (int i = 0; i < 18; i++) {
			level.levels[i].AddComponent<UISlicedSprite>();
			for (int j = 0; j < 3; j++)
				((GameObject)Make(typeof(GameObject), "stars", level.stars[i])).AddComponent<UISprite>();
		}
		store.defenseCount.label = store.defenseCount.gameObject.AddComponent<UILabel>();
		Slider(store.sensitivity, "OnSensitivity");
		Slider(play.cameraFovS, "DoCameraFovS");
		
		return gui;
	}
	
	static void Slider(UISlider slider, string functionName) {
		slider.eventReceiver = gui;
		slider.functionName = functionName;
	}
	
	// Gives each of script's public fields that are still empty (or only those named) an object named
	// after the field under parent; arrays get size of them, numbered from 1.
	static void Wire(MonoBehaviour script, GameObject parent, int size, params string[] only) {
		foreach (FieldInfo f in script.GetType().GetFields()) {
			if (f.IsStatic || f.GetValue(script) != null || (only.Length > 0 && Array.IndexOf(only, f.Name) < 0))
				continue;
			if (f.FieldType.IsArray) {
				Array items = Array.CreateInstance(f.FieldType.GetElementType(), size);
				for (int i = 0; i < size; i++)
					items.SetValue(Make(f.FieldType.GetElementType(), f.Name + (i + 1), parent), i);
				f.SetValue(script, items);
			} else {
				f.SetValue(script, Make(f.FieldType, f.Name, parent));
			}
		}
	}
	
	static object Make(Type type, string name, GameObject parent) {
		if (type == typeof(Material))
			return new Material { name = name };
		GameObject go = new GameObject(name);
		if (parent)
			go.transform.parent = parent.transform;
		return type == typeof(GameObject) ? go : (object)go.AddComponent(type);
	}
}
