// The start: plays Unity's part for Diey's scripts and no more. It builds the five scenes in code, runs the scripts'
// messages and frames, and turns typed commands into touches, clicks, tilt and keys (see README).
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public static class Host
{
	static readonly Action[] scenes = { StartScreen, DiceTable, Settings, DiceSize, Help };

	public static void Main()
	{
		Start();
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null && Do(line))
		{
		}
		PlayerPrefs.Save();
		Console.WriteLine("quit");
	}

	// The app starts on a phone lying flat.
	public static void Start()
	{
		Application.quit = false;
		Input.acceleration = new Vector3(0, 0, -1);
		Load(0);
	}

	public static bool Do(string line)
	{
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault())
		{
			case null:
				break;
			case "tap":
				var seen = SeenAt(w[1]);
				if (seen == null)
					Console.WriteLine(w[1] + " is not seen");
				else
				{
					Input.touches.Add(new Touch { position = seen.Value, phase = TouchPhase.Began });
					Frame();
				}
				break;
			case "click":
				GUI.click = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
				Frame();
				break;
			case "tilt":
				Input.acceleration = new Vector3(float.Parse(w[1]), float.Parse(w[2]), float.Parse(w[3]));
				break;
			case "key":
				Input.key = Enum.Parse<KeyCode>(w[1]);
				Frame();
				break;
			case "wait":
				for (float t = 0; t < float.Parse(w[1]) && !Application.quit; t += Time.deltaTime)
					Frame();
				break;
			case "look":
				Look();
				break;
			case "quit":
				return false;
			default:
				Console.WriteLine("commands: tap NAME, click X Y, tilt X Y Z, key NAME, wait SECONDS, look, quit");
				break;
		}
		return !Application.quit;
	}

	static List<MonoBehaviour> Scripts() => GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

	static void Frame()
	{
		var scripts = Scripts();
		foreach (var m in scripts.Where(m => !m.awake))
		{
			m.awake = true;
			m.Send("Awake");
			if (m.enabled)
				m.Send("OnEnable");
		}
		foreach (var m in scripts.Where(m => m.enabled && !m.started))
		{
			m.started = true;
			m.Send("Start");
		}
		foreach (var m in scripts.Where(m => m.enabled))
			m.Send("Update");
		foreach (var i in MonoBehaviour.invokes.Where(i => i.time <= Time.time).ToList())
		{
			MonoBehaviour.invokes.Remove(i);
			i.script.Send(i.method);
		}
		Physics.Step(Time.deltaTime);
		DrawGUI();
		if (GUI.click != null)
		{
			GUI.click = null;
			DrawGUI();
		}
		Input.touches.Clear();
		Input.key = null;
		Time.time += Time.deltaTime;
		if (Application.levelToLoad >= 0)
			Load(Application.levelToLoad);
	}

	// One OnGUI pass: with the click, if there is one, then again to draw what it changed.
	static void DrawGUI()
	{
		GUI.drawn.Clear();
		foreach (var m in Scripts().Where(m => m.enabled && m.started))
		{
			GUI.changed = false;
			m.Send("OnGUI");
		}
	}

	static void Load(int level)
	{
		foreach (var m in Scripts().Where(m => m.enabled && m.awake))
			m.Send("OnDisable");
		GameObject.scene.Clear();
		MonoBehaviour.invokes.Clear();
		Resources.assets.Clear();
		Application.levelToLoad = -1;
		Application.loadedLevel = level;
		Console.WriteLine("level " + level + " loaded");
		scenes[level]();
		Frame();
	}

	// The screen point where the object is seen: the first point of its top that a touch there would hit.
	static Vector3? SeenAt(string name)
	{
		var c = GameObject.Find(name)?.collider;
		for (int i = 0; c != null && i < 25; i++)
		{
			var p = Camera.main.WorldToScreenPoint(c.transform.position + new Vector3((i % 5 - 2) * 0.4f * c.Half.x, 0, (i / 5 - 2) * 0.4f * c.Half.z));
			if (Physics.Raycast(Camera.main.ScreenPointToRay(p), out var hit) && hit.collider == c)
				return p;
		}
		return null;
	}

	static void Look()
	{
		Console.WriteLine($"level {Application.loadedLevel}; screen {Screen.width}x{Screen.height}, "
			+ (Screen.sleepTimeout == SleepTimeout.NeverSleep ? "stays awake" : "may sleep") + $"; volume {AudioListener.volume:F2}");
		foreach (var g in GameObject.scene)
		{
			string s = $"{g.name} [{g.tag}] at {g.transform.position} scale {g.transform.localScale}";
			if (g.renderer != null)
				s += $" texture {g.renderer.material.mainTexture} colour {g.renderer.material.color}";
			if (g.rigidbody != null)
				s += $" {g.rigidbody.constraints} velocity {g.rigidbody.velocity} spin {g.rigidbody.angularVelocity}";
			Console.WriteLine(s);
		}
		GUI.drawn.ForEach(Console.WriteLine);
	}

	static GameObject MainCamera()
	{
		var g = new GameObject("Main Camera") { tag = "MainCamera" };
		g.transform.position = new Vector3(0, 100, 0);
		g.AddComponent<UnityEngine.Camera>();
		return g;
	}

	static GameObject Box(string name, float x, float y, float z, float width, float height, float depth, string tag = "Untagged", GameObject parent = null)
	{
		var g = new GameObject(name, parent) { tag = tag };
		g.transform.localPosition = new Vector3(x, y, z);
		g.AddComponent<Collider>().size = new Vector3(width, height, depth);
		return g;
	}

	// A die: 0.02 wide before the scale "Scale" (100) makes it 2.
	static GameObject Die(float y)
	{
		var g = Box("dice", 0, y, 0, 0.02f, 0.02f, 0.02f, "dice");
		g.AddComponent<Renderer>();
		g.AddComponent<Rigidbody>();
		return g;
	}

	static Texture[] Textures(string name, int count) => Enumerable.Range(0, count).Select(i => new Texture { name = name + i }).ToArray();

	// A prefab under Resources: buttons laid out from first, step apart.
	static void Menu(string name, float x, float z, float stepX, float stepZ, params string[] buttons)
	{
		var menu = new GameObject(name);
		for (int i = 0; i < buttons.Length; i++)
			Box(buttons[i], x + stepX * i, 0, z + stepZ * i, 5, 1, 3, "Untagged", menu);
		menu.Leave();
		Resources.assets[name] = menu;
	}

	static void StartScreen()
	{
		MainCamera().AddComponent<mainScene>();
		Box("Background", 0, 0, 0, 40, 1, 64);
		Box("btnStart", 0, 1, -10, 12, 1, 5);
	}

	// The table inside thick walls and a lid, so that thrown and lifted dice stay on it (the camera, at y 100,
	// is inside the walls and the lid, so touches pass through them); the buttons below it; the die prefab,
	// whose disabled BetterAccelometer gets the die's collisions, as disabled scripts do in Unity.
	static void DiceTable()
	{
		var camera = MainCamera();
		BetterAccelometer Sounds(GameObject g)
		{
			var b = g.AddComponent<BetterAccelometer>();
			b.snd = new AudioClip { name = "snd" };
			b.dice2dice = new AudioClip { name = "dice2dice" };
			return b;
		}
		var table = Sounds(camera);
		camera.AddComponent<ChartboostAds>();
		camera.AddComponent<AdmobAds>();
		Box("Table", 0, -1, 0, 200, 2, 200).AddComponent<Renderer>();
		Box("WallLeft", -36, 50, 0, 40, 200, 200, "wall");
		Box("WallRight", 36, 50, 0, 40, 200, 200, "wall");
		Box("WallFar", 0, 50, 42, 200, 200, 40, "wall");
		Box("WallNear", 0, 50, -42, 200, 200, 40, "wall");
		Box("WallTop", 0, 130, 0, 200, 60, 200, "wall");
		string[] buttons = { "btnRollAll", "btnSettings", "btnHelp", "btnQuit" };
		for (int i = 0; i < buttons.Length; i++)
			Box(buttons[i], -14.4f + 9.6f * i, 1, -28, 8, 1, 4);
		table.prefab = Die(0);
		table.prefab.Leave();
		Sounds(table.prefab).enabled = false;
		table.diceTexture = Textures("diceTexture", 7);
		table.bgTexture = Textures("bgTexture", 6);
		Menu("PopupMenu", -4, 8, 0, -4, "Roll", "Freeze", "Delete", "ChangeColor", "Cancel");
		Menu("PopupMenuFrozen", -4, 4, 0, -8, "UnFreeze", "CancelFrozen");
		Menu("ColorSelector", -15, 0, 6, 0, "blue", "green", "purple", "red", "white", "multi");
	}

	static void Settings()
	{
		var camera = MainCamera();
		var settings = camera.AddComponent<SettingsMenu>();
		settings.textureForBtn = Textures("btnDice", 7);
		settings.textureForBgBtn = Textures("btnBg", 6);
		camera.AddComponent<ChartboostAds>();
	}

	static void DiceSize()
	{
		MainCamera().AddComponent<SizeChanger>();
		Box("Floor", 0, -1, 0, 200, 2, 200);
		Die(5);
	}

	static void Help()
	{
		var camera = MainCamera();
		camera.AddComponent<help>();
		camera.AddComponent<ChartboostAds>();
		Box("btnDone", 0, 1, -26, 12, 1, 5);
	}
}
