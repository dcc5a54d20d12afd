// The start: plays the engine for the game scene (level 1): its objects, frames and typed input.
using System;
using UnityEngine;

public static class Host {
	
	/// <summary>
	/// Without a parent, the transform's parent stays null, which makes the object a root for Find
	/// paths and keeps it out of Print.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject o = new GameObject(name);
		o.transform.parent = parent?.transform;
		return o;
	}
	
	static GameUI Load()
	{
		// These are made before the scene clear below, so afterwards GameUI holds them only as
		// references and not in the scene list.
		GameObject shark = new GameObject("Shark"){tag = "Player"}, croco = new GameObject("Croco"){tag = "Player2"};
		foreach(GameObject prefab in new GameObject[]{shark, croco})
		{
			prefab.AddComponent<AudioSource>();
			prefab.AddComponent<CollisonDetect>();
		}
		// Prefabs are assets, not scene objects.
		GameObject.scene.Clear();
		GameObject root = Make("UI Root");
		foreach(string name in "Time Score Tip".Split(' '))
			Make(name, root).AddComponent<UILabel>();
		foreach(string name in "Pause PausePlane Gift1".Split(' '))
			Make(name, root);
		// Result sits under GameOverPlane, so deactivating the plane also hides Result from Find
		// and Print.
		Make("Result", Make("GameOverPlane", root)).AddComponent<UISprite>();
		Make("Slider", root).AddComponent<UISlider>();
		// These sit outside UI Root, so Print never lists them and tests check them with
		// GameObject.Find.
		Make("TestSlider").AddComponent<TestSlider>();
		Make("Move_Turn_Joystick").AddComponent<EasyJoystick>();
		Make("New button").AddComponent<EasyButton>();
		GameObject game = Make("GameUI");
		game.AddComponent<AudioSource>();
		GameUI ui = game.AddComponent<GameUI>();
		ui.sharkPrefeb = shark;
		ui.crocoPrefeb = croco;
		ui.adsource = new AudioClip[]{new AudioClip(), new AudioClip()};
		// This is set before Awake, so code reading the level during Awake or Start sees 1.
		Application.loadedLevel = 1;
		// Every active object gets Awake before any object gets Start.
		Send("Awake");
		Send("Start");
		return ui;
	}
	
	static void Send(string message)
	{
		// Send loops over a snapshot, so handlers may add objects or clear the scene mid-pass, and
		// objects added during a pass get messages only from the next Send.
		foreach(GameObject o in GameObject.scene.ToArray())
			if(o.activeInHierarchy)
				o.SendMessage(message);
	}
	
	// Frames of 0.02 s, until a level load empties the scene.
	static void Play(float seconds)
	{
		// The frame count is rounded, so 2.1 s gives 105 frames and 0.02 s gives one, and a
		// LoadLevel that clears the scene ends the loop early.
		for(int i = 0; i < Math.Round(seconds / 0.02f) && GameObject.scene.Count > 0; i++)
		{
			// With timeScale 0, as in a pause, deltaTime is 0, time stands still and FixedUpdate
			// is skipped, while Update still runs.
			Time.deltaTime = 0.02f * Time.timeScale;
			Time.time += Time.deltaTime;
			Send("Update");
			if(Time.timeScale > 0)
				Send("FixedUpdate");
			// A typed key counts as down for one frame only.
			Input.down = KeyCode.None;
		}
	}
	
	// Each active object under UI Root, the only parent here, then the level.
	static void Print()
	{
		string screen = "";
		foreach(GameObject o in GameObject.scene.FindAll(o => o.activeInHierarchy && o.transform.parent != null))
		{
			// The first value found wins: label text, then sprite name, then slider value printed
			// as 0.5 or 1. An object with none prints its name alone.
			string value = o.GetComponent<UILabel>()?.text ?? o.GetComponent<UISprite>()?.spriteName ?? o.GetComponent<UISlider>()?.value.ToString("0.##");
			screen += o.name + (value == null ? " " : "=" + value + " ");
		}
		Console.WriteLine(screen + "level=" + Application.loadedLevel);
	}
	
	public static void Main(string[] args)
	{
		// The menu's part: it saves the choice.
		if(args.Length > 0)
			PlayerPrefs.SetInt("player", int.Parse(args[0]));
		GameUI ui = Load();
		Print();
		string line;
		// The loop ends when a message loads another level, such as the menu, or when input runs
		// out.
		while(Application.loadedLevel == 1 && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split(' ');
			// Numbers are tried first, so a numeric word plays seconds and never reaches the key
			// parse, while a key name such as Escape is held for one frame.
			if(float.TryParse(words[0], out float seconds))
				Play(seconds);
			else if(Enum.TryParse(words[0], out Input.down))
				Play(0.02f);
			else if(words[0] == "SetScore")
				ui.SetScore(int.Parse(words[1]));
			else if(words[0] == "ShowTip")
				ui.ShowTip(words[1], int.Parse(words[2]));
			else
				ui.gameObject.SendMessage(words[0]);
			// An empty scene while the level is still 1 means level 1 was reloaded, as a restart
			// does, so the scene is rebuilt and the new GameUI taken.
			if(GameObject.scene.Count == 0 && Application.loadedLevel == 1)
				ui = Load();
			Print();
		}
	}
}
