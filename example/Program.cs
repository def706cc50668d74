// The host's part: the build's two scenes, made as the editor's scene files would make them, and
// the frame loop run on the stand-in for the Unity engine.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>Scene 0: the splash, with the licence check on, as shipped for the store.</summary>
	public static void Splash()
	{
		Make("Main Camera", "MainCamera");
		// The script's requireLicense is set before any of its callbacks run, because a scene is
		// built at a frame's end and its scripts get Awake only at the next frame's start.
		Make("Splash").AddComponent<LevelLoadByTimeLeft>().requireLicense = true;
	}

	/// <summary>Scene 1: one day of the game.</summary>
	public static void Game()
	{
		// The player starts at y = 1, so its default unit box spans y 0.5 to 1.5, half a unit
		// above the ground's top face at y = 0.
		var player = Make("Player", "Player", null, 0, 1, 0);
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>();
		player.AddComponent<ClampPosition>();
		// The energy bar's Image sits on its own root object, not under a canvas, and its fill
		// starts at 1.
		player.AddComponent<Energy>().energySlider = Make("EnergyBar").AddComponent<Image>();
		var steps = player.AddComponent<Footsteps>();
		steps.footsteps = new[] { Asset<AudioClip>("step1"), Asset<AudioClip>("step2"), Asset<AudioClip>("step3") };
		steps.source = player.AddComponent<AudioSource>();

		Make("Main Camera", "MainCamera", null, 0, 20, -10).AddComponent<CamController>().target = player.transform;

		var audio = Make("Audio");
		audio.AddComponent<AudioPlayer>();
		var volume = audio.AddComponent<AudioVolume>();
		volume.music = true;
		volume.source = audio.AddComponent<AudioSource>();

		// The ground is a 100 by 100 slab centred at y = -0.5 with height 1, so its top is at y =
		// 0; its x and z run from -50 to 50, which covers the spawners at ±30 and the box
		// positions at up to ±25.
		Make("Ground", "Ground", null, 0, -0.5f, 0).AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);

		var radar = Make("Radar", "Radar");
		var mainCanvas = Make("MainCanvas");
		var pausedCanvas = Make("PausedCanvas");
		var endCanvas = Make("EndCanvas");
		var objectivesCanvas = Make("ObjectivesCanvas");
		var objectivesComplete = Make("ObjectivesComplete");
		var allTaskComplete = Make("AllTaskComplete");
		// An inactive parent hides its children too, so Title and Scores, made under these
		// canvases, are skipped by searches and by Main's final listing while their canvas stays
		// off.
		foreach (var hidden in new[] { pausedCanvas, endCanvas, objectivesComplete, allTaskComplete })
			hidden.SetActive(false);
		// Text.text starts as "" rather than null, because AddComponent fills null public string
		// fields.
		var title = Make("Title", "Untagged", pausedCanvas.transform).AddComponent<Text>();
		var localisation = title.gameObject.AddComponent<Localisation>();
		localisation.rus = "Пауза";
		localisation.eng = "Paused";

		var manager = Make("GameManager", "GameManager");
		var game = manager.AddComponent<GameManager>();
		game.mainCanvas = mainCanvas;
		game.pausedCanvas = pausedCanvas;
		game.radar = radar;
		game.end = endCanvas;
		game.scores = Make("Scores", "Untagged", endCanvas.transform).AddComponent<Text>();
		game.rusScore = "Очки: ";
		game.engScore = "Score: ";
		game.rusHighScore = "Рекорд: ";
		game.engHighScore = "Best: ";

		// Prefab marks the box as an asset, so it and anything under it get no callbacks, no
		// physics and no search hits; only copies made by Instantiate take part. Components added
		// after the Prefab call still belong to the template.
		var box = Engine.Prefab(Make("Box"));
		box.AddComponent<BoxCollider>().isTrigger = true;
		box.AddComponent<ObjectiveTrigge>();

		var days = manager.AddComponent<ObjectivesSystem>();
		// Each day's value matches the number in its texts (10 enemies, 60 seconds, 3 boxes), and
		// the finding day lists exactly three box positions.
		days.objectives = new[]
		{
			Day(ObjectivesSystem.ObjectiveType.hunting, 10, "Убей 10 врагов.", "Destroy 10 enemies."),
			Day(ObjectivesSystem.ObjectiveType.surviving, 60, "Продержись минуту.", "Survive for a minute."),
			Day(ObjectivesSystem.ObjectiveType.findingBox, 3, "Найди 3 ящика.", "Find 3 boxes.",
				new Vector3(10, 0.5f, 10), new Vector3(-20, 0.5f, 5), new Vector3(15, 0.5f, -25)),
		};
		days.objectiveText = Make("Objective", "Untagged", objectivesCanvas.transform).AddComponent<Text>();
		days.dayNum = Make("Day", "Untagged", objectivesCanvas.transform).AddComponent<Text>();
		days.taskText = Make("Task", "Untagged", mainCanvas.transform).AddComponent<Text>();
		days.mainCanvas = mainCanvas;
		days.objectivesCanvas = objectivesCanvas;
		days.objectivesComplete = objectivesComplete;
		days.allTaskComplete = allTaskComplete;
		days.findingObject = box;

		// Marker and Dot below are children of this prefab, so they are also out of the scene and
		// are cloned with every copy.
		var enemy = Engine.Prefab(Make("Enemy", "Enemy"));
		enemy.AddComponent<BoxCollider>();
		enemy.AddComponent<NavMeshAgent>();
		var ai = enemy.AddComponent<EnemyAI>();
		ai.animation = enemy.AddComponent<Animation>();
		ai.walkAnim = Asset<AnimationClip>("walk");
		ai.attackAnim = Asset<AnimationClip>("attack");
		ai.source = enemy.AddComponent<AudioSource>();
		ai.attack = Asset<AudioClip>("bite");
		var health = enemy.AddComponent<EnemyHealth>();
		// Both scripts share the enemy's single AudioSource. Instantiate remaps such references,
		// so each copy gets its own.
		health.source = ai.source;
		health.hit = Asset<AudioClip>("hit");
		health.replaceObj = Engine.Prefab(Make("DeadEnemy", "DeadEnemy"));
		health.loot = new[] { Engine.Prefab(Make("Ammo", "Ammo")), Engine.Prefab(Make("Medkit", "Medkit")) };
		var marker = Make("Marker", "Untagged", enemy.transform).AddComponent<RadarTarget>();
		Make("Dot", "Untagged", marker.transform);

		var spawnManager = Make("EnemySpawnManager", "EnemySpawnManager");
		var spawning = spawnManager.AddComponent<EnemySpawnerManager>();
		spawning.scores = spawnManager.AddComponent<Scores>();
		// The pairing puts four spawners, at x and z of (-30,-30), (-30,30), (30,-30) and (30,30),
		// in that order, each spawning the enemy prefab.
		spawning.spawners = new[] { -30, 30 }.SelectMany(x => new[] { -30, 30 }, (x, z) =>
		{
			var spawner = Make("Spawner", "Untagged", null, x, 0, z).AddComponent<EnemySpawner>();
			spawner.spawnedObject = new[] { enemy };
			return spawner;
		}).ToArray();
	}

	/// <summary>
	/// x, y and z are world coordinates even under a parent, because setting parent keeps a
	/// transform's stored world position.
	/// </summary>
	public static GameObject Make(string name, string tag = "Untagged", Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var made = new GameObject(name) { tag = tag };
		made.transform.position = new Vector3(x, y, z);
		made.transform.parent = parent;
		return made;
	}

	/// <summary>
	/// Gives a bare named object of type T. Since it is not a GameObject, it never joins the scene
	/// list.
	/// </summary>
	static T Asset<T>(string name) where T : Object, new() => new T { name = name };

	/// <summary>
	/// A day given no box positions gets an empty findingObjectPos array through params, not null.
	/// </summary>
	static ObjectivesSystem.Objective Day(ObjectivesSystem.ObjectiveType type, int value, string rus, string eng, params Vector3[] boxes) =>
		new ObjectivesSystem.Objective { objectiveType = type, value = value, rusText = rus, engText = eng, findingObjectPos = boxes };
}

static class Program
{
	static void Main()
	{
		// The order sets the level indices: Splash is level 0 and Game is level 1.
		Engine.scenes.Add(Scenes.Splash);
		Engine.scenes.Add(Scenes.Game);
		// LoadLevel only records the index. The first frame runs with no objects, its EndFrame
		// builds the splash, and the splash's scripts wake on the second frame.
		Application.LoadLevel(0);
		// Eight seconds is Math.Round(8 × 60) = 480 frames of 1/60 s, or fewer if the game quits;
		// PlayerPrefs are written to the file afterwards.
		Engine.Run(8);
		// screen is cleared before each OnGUI pass, so these are the last frame's labels only.
		foreach (var label in Engine.screen)
			System.Console.WriteLine(label);
		// Only texts on live, active objects are listed.
		foreach (var text in Object.FindObjectsOfType<Text>())
			System.Console.WriteLine(text.text);
	}
}
