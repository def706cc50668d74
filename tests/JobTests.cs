/*
 * Drives game scripts through a simulated engine and checks their behaviour. Each test builds
 * objects with Make, or loads the splash and game scenes through Play. It then advances time with
 * Engine.Step, which takes one step of the given seconds, or Engine.Run, which runs a span.
 * Finally it asserts on transforms, PlayerPrefs, UI text and component state. The Enemy and Kill
 * helpers only work once Play has loaded the game scene, because they clone the prefab of a
 * spawner found in that scene. Parallel runs are disabled for the assembly because Engine,
 * PlayerPrefs, Time and the UI culture are static state that every test shares.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests
{
	public JobTests()
	{
		// xUnit builds a new instance for every test, so this reset runs before each one.
		Engine.Reset();
		// The culture is pinned to en-US so that Localisation picks the English strings that other
		// tests assert, such as "Paused" and "Day 2". The culture-specific tests override it
		// afterwards.
		CultureInfo.CurrentUICulture = new CultureInfo("en-US");
	}

	/// <summary>
	/// The tag defaults to "Untagged" and the position to the origin. Scenes.Make is always given
	/// null as its fourth argument.
	/// </summary>
	static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0) => Scenes.Make(name, tag, null, x, y, z);

	/// <summary>Starts scene 1 on the given day, behind the splash's licence check.</summary>
	static ObjectivesSystem Play(int day)
	{
		// The day is written before the load so that the game scene starts on it. The prefs are
		// zero-based: Play(1) shows "Day 2".
		PlayerPrefs.SetInt("CurrentDay", day);
		// The scenes are registered in this order, so the splash becomes level 0 and the game
		// becomes level 1.
		Engine.scenes.Add(Scenes.Splash);
		Engine.scenes.Add(Scenes.Game);
		Application.LoadLevel(1);
		// The load takes effect during a step. Like the audio test, this steps twice before
		// looking up objects in the new scene.
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		return Object.FindObjectOfType<ObjectivesSystem>();
	}

	/// <summary>
	/// The clone comes from the first EnemySpawner found and is always placed at y = 0.
	/// </summary>
	static GameObject Enemy(float x, float z) => Object.Instantiate(Object.FindObjectOfType<EnemySpawner>().spawnedObject[0], new Vector3(x, 0, z), Quaternion.identity);

	static void Kill(params GameObject[] enemies)
	{
		// A dose of 100 takes a fresh EnemyHealth from 100 to zero. DontRequireReceiver lets
		// objects without a handler be passed in.
		foreach (var enemy in enemies)
			enemy.SendMessage("ApplyDamage", 100f, SendMessageOptions.DontRequireReceiver);
		// There is a single step after all the damage, so several deaths land in the same step,
		// which the hunting-day test depends on.
		Engine.Step(0.02f);
	}

	/// <summary>
	/// The cases are: no installer with a licence required stays on level 0 and shows the error;
	/// the store installer passes and loads level 1; with no licence required, level 1 loads
	/// anyway.
	/// </summary>
	[Theory]
	[InlineData(null, true, 0)]
	[InlineData("com.android.vending", true, 1)]
	[InlineData(null, false, 1)]
	public void Start_runs_the_licence_check_after_the_splash(string installer, bool requireLicense, int level)
	{
		AndroidJavaObject.installer = installer;
		Engine.scenes.Add(Scenes.Splash);
		Engine.scenes.Add(Scenes.Game);
		Application.LoadLevel(0);
		Engine.Step(0.02f);
		// requireLicense can only be set after the first step, once the splash's
		// LevelLoadByTimeLeft exists.
		Object.FindObjectOfType<LevelLoadByTimeLeft>().requireLicense = requireLicense;
		// At 5.9 s the splash is still showing, and by 6.1 s the load has happened, so the switch
		// falls within that 0.2 s window.
		Engine.Run(5.9f);
		Assert.Equal(0, Application.loadedLevel);
		Engine.Run(0.2f);
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(level == 0, Engine.screen.SequenceEqual(new[] { "License error.\nIt looks like you have not purchased the game!" }));
		Assert.Equal(level == 1, Object.FindObjectOfType<ObjectivesSystem>() != null);
	}

	[Fact]
	public void Audio_survives_a_load_and_follows_the_new_camera()
	{
		// Level 0 is a factory that builds a camera at (5, 6, 7). The camera at (1, 2, 3) exists
		// only in the current scene.
		Engine.scenes.Add(() => Make("Camera", "MainCamera", 5, 6, 7));
		Make("Camera", "MainCamera", 1, 2, 3);
		var audio = Make("Audio").AddComponent<AudioPlayer>();
		Engine.Step(0.02f);
		Assert.Equal(new Vector3(1, 2, 3), audio.transform.position);
		Application.LoadLevel(0);
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		// Unity's bool conversion of an object is true only while it is not destroyed, so the
		// player survived the load.
		Assert.True(audio);
		Assert.Equal(new Vector3(5, 6, 7), audio.transform.position);
	}

	[Fact]
	public void Sound_settings_start_on_read_back_and_save_the_toggles()
	{
		var speaker = Make("Speaker");
		var sounds = speaker.AddComponent<AudioVolume>();
		sounds.sounds = true;
		sounds.source = speaker.AddComponent<AudioSource>();
		Engine.Step(0.02f);
		// With no saved settings, the first start writes 1 to all three keys.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { "SoundsSaved", "UseMusic", "UseSounds" }.Select(PlayerPrefs.GetInt));
		Assert.True(sounds.source.enabled);

		// The pref is changed behind the component's back. Two steps later the source is off, so
		// AudioVolume reads the prefs again while it runs.
		PlayerPrefs.SetInt("UseSounds", 0);
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		Assert.False(sounds.source.enabled);

		// The menu instance reads music on and sounds off from the prefs left by the steps above.
		var menu = Make("Menu").AddComponent<AudioVolume>();
		menu.UImusic = menu.gameObject.AddComponent<Toggle>();
		menu.UIsounds = menu.gameObject.AddComponent<Toggle>();
		Engine.Step(0.02f);
		Assert.True(menu.UImusic.isOn);
		Assert.False(menu.UIsounds.isOn);
		// Flipping the toggle is saved back as UseMusic = 0 after one step.
		menu.UImusic.isOn = false;
		Engine.Step(0.02f);
		Assert.Equal(0, PlayerPrefs.GetInt("UseMusic"));
	}

	[Fact]
	public void Bullet_flies_forward_falls_and_is_gone_within_three_seconds()
	{
		var bullet = Make("Bullet").AddComponent<Bullet>();
		// After 0.1 s the bullet has moved forward along +z and dropped by less than 0.1 units.
		Engine.Step(0.1f);
		Assert.True(bullet.transform.position.z > 0 && bullet.transform.position.y < 0 && bullet.transform.position.y > -0.1f);
		// With 0.1 + 2.95 = 3.05 s elapsed, the bullet must already be destroyed.
		Engine.Run(2.95f);
		Assert.False(bullet);
	}

	[Fact]
	public void Bullet_hit_damages_through_masked_layers_makes_effects_and_pushes_bodies()
	{
		// The enemy's unit box is centred at z = 1.25, so its front face is at 0.75, where the
		// blood effect is expected.
		var enemy = Make("Enemy", "Enemy", 0, 0, 1.25f);
		enemy.AddComponent<BoxCollider>();
		var health = enemy.AddComponent<EnemyHealth>();
		var glass = Make("Glass", "Concrete", 0, 0, 0.3f);
		glass.AddComponent<BoxCollider>().size = new Vector3(1, 1, 0.1f);
		// The glass stands in the bullet's path on layer 8. With layermask = 1 << 8 = 256 the hit
		// still lands on the enemy behind it, so colliders on the masked layer do not stop the
		// shot.
		glass.layer = 8;
		var crate = Make("Crate", "Concrete", 5, 0, 1.25f);
		crate.AddComponent<BoxCollider>();
		var body = crate.AddComponent<Rigidbody>();
		Bullet Fire(float x)
		{
			var bullet = Make("Bullet", "Untagged", x).AddComponent<Bullet>();
			bullet.layermask = 1 << 8;
			bullet.enemyHitEffect = Engine.Prefab(Make("Blood", "Blood"));
			bullet.concreteHitEffect = Engine.Prefab(Make("Dust", "Dust"));
			return bullet;
		}
		var shot = Fire(0);
		var push = Fire(5);
		Engine.Step(0.02f);
		// One hit takes health from 100 to 65, which is 35 damage.
		Assert.Equal(65, health.health);
		Assert.Equal(new Vector3(0, 0, 0.75f), GameObject.FindGameObjectWithTag("Blood").transform.position);
		// The crate is tagged "Concrete", so this bullet makes dust instead of blood and pushes
		// the crate's Rigidbody along +z.
		Assert.Equal(new Vector3(5, 0, 0.75f), GameObject.FindGameObjectWithTag("Dust").transform.position);
		Assert.True(body.velocity.z > 0);
		// Both bullets must be destroyed within the same 0.02 s step in which they hit.
		Assert.False(shot || push);
	}

	[Fact]
	public void Camera_eases_to_its_target_within_its_bounds()
	{
		var cam = Make("Camera").AddComponent<CamController>();
		cam.target = Make("Target", "Untagged", 80, 0, 10).transform;
		Engine.Step(0.1f);
		// After one 0.1 s step the camera is halfway to the target at (80, 0, 10): (40, 0, 5).
		Assert.Equal(new Vector3(40, 0, 5), cam.transform.position);
		Engine.Run(5);
		// Over 5 more seconds z settles at 10, while x stops at the bound of 50.
		Assert.Equal(50, cam.transform.position.x);
		Assert.Equal(10, cam.transform.position.z, 3);
	}

	[Fact]
	public void Clamp_keeps_x_and_z_in_bounds_and_leaves_y()
	{
		var clamp = Make("Body", "Untagged", 60, 70, -70).AddComponent<ClampPosition>();
		Engine.Step(0.02f);
		// Starting from (60, 70, -70), x and z are clamped to ±50 and y keeps 70.
		Assert.Equal(new Vector3(50, 70, -50), clamp.transform.position);
	}

	[Fact]
	public void Enemy_walks_to_the_player_and_attacks_on_its_delay_but_not_while_paused()
	{
		// EnemyHealth on the player supplies the 100 health that the enemy's attacks reduce.
		var player = Make("Player", "Player").AddComponent<EnemyHealth>();
		var enemy = Make("Enemy", "Enemy", 0, 0, 4);
		enemy.AddComponent<NavMeshAgent>();
		var ai = enemy.AddComponent<EnemyAI>();
		ai.animation = enemy.AddComponent<Animation>();
		ai.walkAnim = new AnimationClip { name = "walk" };
		ai.attackAnim = new AnimationClip { name = "attack" };
		ai.source = enemy.AddComponent<AudioSource>();
		ai.attack = new AudioClip();
		Engine.Run(1);
		// After 1 s the enemy stops at z = 1.5, still walking and without having attacked.
		Assert.Equal(1.5f, enemy.transform.position.z, 3);
		Assert.Equal("walk", ai.animation.playing);
		Assert.Equal(100, player.health);
		Engine.Run(1.05f);
		// By 2.05 s it has attacked once: 15 damage, the attack animation and one attack clip.
		Assert.Equal(85, player.health);
		Assert.Equal("attack", ai.animation.playing);
		Assert.Equal(new[] { ai.attack }, ai.source.played);
		Engine.Run(1.9f);
		Time.timeScale = 0.01f;
		// While the time scale is 0.01, 10 s of running brings no attack. One step after it
		// returns to 1, the second 15-point hit lands, taking health from 85 to 70.
		Engine.Run(10);
		Assert.Equal(85, player.health);
		Time.timeScale = 1;
		Engine.Step(0.02f);
		Assert.Equal(70, player.health);
	}

	[Fact]
	public void Enemy_dies_at_zero_health_tells_the_managers_and_can_drop_any_loot()
	{
		// Day 0 is the hunting day. Its first objective starts at 10 and counts down once per
		// kill.
		var day = Play(0);
		var spawning = Object.FindObjectOfType<EnemySpawnerManager>();
		var enemy = Enemy(0, 20);
		var health = enemy.GetComponent<EnemyHealth>();
		// 60 damage leaves 40 health and plays the hit clip exactly once.
		enemy.SendMessage("ApplyDamage", 60f, SendMessageOptions.DontRequireReceiver);
		Engine.Step(0.02f);
		Assert.Equal(40, health.health);
		Assert.Single(health.source.played, health.hit);
		Kill(enemy);
		Assert.False(enemy);
		Assert.NotNull(GameObject.FindGameObjectWithTag("DeadEnemy"));
		Assert.Equal(9, day.objectives[0].value);
		// This enemy was not spawned by the manager, so its death takes the manager's count from 0
		// to -1.
		Assert.Equal(-1, spawning.enemyCount);
		Assert.InRange(PlayerPrefs.GetFloat("CurrentScore"), 10, 99);

		// Loot is random, so killing 100 enemies in one step is used to get at least one medkit.
		Kill(Enumerable.Range(0, 100).Select(i => Enemy(i, 20)).ToArray());
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Medkit"));
	}

	[Fact]
	public void Spawner_spawns_only_over_ground_and_any_of_its_prefabs()
	{
		// The ground's top lies at y = 0 and covers x and z from -5 to 5. Only the spawner at the
		// origin stands over it.
		Make("Ground", "Ground", 0, -0.5f, 0).AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
		Make("Roof", "Untagged", 20, 5, 0).AddComponent<BoxCollider>();
		var open = Make("Open").AddComponent<EnemySpawner>();
		var roofed = Make("Roofed", "Untagged", 20).AddComponent<EnemySpawner>();
		// Presetting true on the roofed spawner shows that canSpawn is recomputed at start: a roof
		// overhead clears it, and so does empty space below.
		roofed.canSpawn = true;
		var nothing = Make("Nothing", "Untagged", 40).AddComponent<EnemySpawner>();
		open.spawnedObject = new[] { Engine.Prefab(Make("A", "A")), Engine.Prefab(Make("B", "B")) };
		Engine.Step(0.02f);
		Assert.Equal(new[] { true, false, false }, new[] { open.canSpawn, roofed.canSpawn, nothing.canSpawn });
		// Ten spawns from a two-prefab list are relied on to produce a "B" at least once.
		for (int i = 0; i < 10; i++)
			open.Spawn();
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("B"));
	}

	[Fact]
	public void Spawning_stops_at_the_limit_and_each_kill_scores()
	{
		Make("GameManager", "GameManager");
		Make("Ground", "Ground", 0, -0.5f, 0).AddComponent<BoxCollider>().size = new Vector3(10, 1, 10);
		var enemy = Engine.Prefab(Make("Enemy", "Enemy"));
		enemy.AddComponent<EnemyHealth>();
		var manager = Make("EnemySpawnManager", "EnemySpawnManager");
		var spawning = manager.AddComponent<EnemySpawnerManager>();
		spawning.scores = manager.AddComponent<Scores>();
		spawning.maxEnemyCount = 3;
		spawning.spawnRate = 1;
		// Both spawners stand over the ground at x = ±2.
		spawning.spawners = new[] { -2, 2 }.Select(x => Make("Spawner", "Untagged", x).AddComponent<EnemySpawner>()).ToArray();
		foreach (var spawner in spawning.spawners)
			spawner.spawnedObject = new[] { enemy };
		// At a rate of 1 per second, 5.5 s would allow five spawns, but the count stops at
		// maxEnemyCount = 3.
		Engine.Run(5.5f);
		var enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.Equal(3, enemies.Length);
		Assert.Equal(3, spawning.enemyCount);
		Kill(enemies[0]);
		Assert.Equal(2, spawning.enemyCount);
		float score = PlayerPrefs.GetFloat("CurrentScore");
		Assert.InRange(score, 10, 99);
		Kill(enemies[1]);
		// Each kill lowers the count and adds between 10 and 99 to CurrentScore.
		Assert.InRange(PlayerPrefs.GetFloat("CurrentScore") - score, 10, 99);
	}

	[Fact]
	public void Energy_regenerates_drives_the_bar_and_is_used_and_refilled()
	{
		var energy = Make("Player").AddComponent<Energy>();
		energy.energySlider = Make("Bar").AddComponent<Image>();
		energy.energy = 40;
		energy.regenerationSpeed = 10;
		Engine.Run(1);
		// Regeneration adds 10 per second to the starting 40, giving 50. A fill of 0.5 means the
		// bar's maximum is 100.
		Assert.Equal(50, energy.energy, 3);
		Assert.Equal(0.5f, energy.energySlider.fillAmount, 3);
		energy.UseEnergy(30);
		Assert.Equal(20, energy.energy, 3);
		// ApplyEnergy refills the energy, and the bar shows full after the next step.
		energy.ApplyEnergy();
		Engine.Step(0.02f);
		Assert.Equal(1, energy.energySlider.fillAmount);
	}

	[Fact]
	public void Footsteps_come_faster_with_speed_and_never_repeat_a_clip()
	{
		var body = Make("Player");
		var rigid = body.AddComponent<Rigidbody>();
		var steps = body.AddComponent<Footsteps>();
		steps.footsteps = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		steps.source = body.AddComponent<AudioSource>();
		Engine.Run(1);
		// While standing still, no step sounds play.
		Assert.Empty(steps.source.played);
		rigid.velocity = new Vector3(2, 0, 0);
		Engine.Run(2);
		int slow = steps.source.played.Count;
		rigid.velocity = new Vector3(8, 0, 0);
		Engine.Run(2);
		// Over the same 2 s, speed 8 must add more than twice as many steps as speed 2.
		Assert.True(steps.source.played.Count - slow > 2 * slow);
		// Each clip is compared with the one before it: no two consecutive clips may be the same.
		Assert.DoesNotContain(true, steps.source.played.Zip(steps.source.played.Skip(1), (a, b) => a == b));
	}

	[Fact]
	public void Game_manager_pauses_ends_keeps_high_scores_resets_and_loads()
	{
		PlayerPrefs.SetFloat("CurrentScore", 40);
		PlayerPrefs.SetFloat("HighestScore", 70);
		Play(0);
		var game = Object.FindObjectOfType<GameManager>();
		Assert.Equal("Score: 40\nBest: 70", game.scores.text);
		game.Pause();
		Engine.Step(0.02f);
		// The order is main canvas, paused canvas, radar, end screen. Pausing shows only the
		// paused canvas and sets the time scale to 0.001.
		Assert.Equal(new[] { false, true, false, false }, new[] { game.mainCanvas, game.pausedCanvas, game.radar, game.end }.Select(o => o.activeSelf));
		Assert.Equal(0.001f, Time.timeScale);
		Assert.Equal("Paused", GameObject.FindObjectOfType<Localisation>().GetComponent<Text>().text);
		game.Unpause();
		Assert.Equal(new[] { true, false, true, false }, new[] { game.mainCanvas, game.pausedCanvas, game.radar, game.end }.Select(o => o.activeSelf));
		Assert.Equal(1, Time.timeScale);

		game.GameEnd();
		Assert.True(game.end.activeSelf);
		// A score of 40 below the best of 70 leaves the best unchanged. A score of 90 replaces it,
		// and the label is updated.
		Assert.Equal(70, PlayerPrefs.GetFloat("HighestScore"));
		PlayerPrefs.SetFloat("CurrentScore", 90);
		game.GameEnd();
		Assert.Equal(90, PlayerPrefs.GetFloat("HighestScore"));
		Assert.Equal("Score: 90\nBest: 90", game.scores.text);

		// A reset zeroes HighestScore and reloads level 1, destroying this manager.
		game.ResetProgressGame();
		Engine.Step(0.02f);
		Assert.False(game);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetFloat("HighestScore"));
		Engine.Step(0.02f);
		game = Object.FindObjectOfType<GameManager>();
		// Loading level 0 from the manager also restores the time scale to 1.
		game.LoadLevel(0);
		Engine.Step(0.02f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
		Play(0);
		Object.FindObjectOfType<GameManager>().Exit();
		// After Exit, running the engine no longer advances Time.time.
		float time = Time.time;
		Engine.Run(1);
		Assert.Equal(time, Time.time);
	}

	[Theory]
	[InlineData("ru-RU", "Привет")]
	[InlineData("de-DE", "Hello")]
	public void Text_follows_the_system_language(string culture, string shown)
	{
		// ru-RU selects the rus string. Any other culture, here de-DE, falls back to eng.
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		var localisation = Make("Title").AddComponent<Localisation>();
		localisation.gameObject.AddComponent<Text>();
		localisation.rus = "Привет";
		localisation.eng = "Hello";
		Engine.Step(0.02f);
		Assert.Equal(shown, localisation.GetComponent<Text>().text);
	}

	[Fact]
	public void Box_spins_and_counts_once_when_the_player_touches_it()
	{
		// Day 2 is the box day. Its objective (index 2) starts at 3 boxes.
		var day = Play(2);
		day.StartGame();
		var box = Object.FindObjectOfType<ObjectiveTrigge>();
		var turned = box.transform.eulerAngles;
		Engine.Step(0.02f);
		// The box turns on its own every step.
		Assert.NotEqual(turned, box.transform.eulerAngles);
		GameObject.FindGameObjectWithTag("Player").transform.position = box.transform.position;
		Engine.Step(0.02f);
		Assert.False(box);
		// Touching the box destroys it and counts once, updating the task text.
		Assert.Equal(2, day.objectives[2].value);
		Assert.Equal("Find 2 box(es)", day.taskText.text);
	}

	[Fact]
	public void Surviving_day_counts_down_completes_and_leads_to_the_next_day()
	{
		var day = Play(1);
		// Before StartGame the day shows the objectives canvas, hides the main one and runs at a
		// time scale of 0.01.
		Assert.Equal(new[] { "Day 2", "Survive for a minute." }, new[] { day.dayNum.text, day.objectiveText.text });
		Assert.True(day.objectivesCanvas.activeSelf && !day.mainCanvas.activeSelf);
		Assert.Equal(0.01f, Time.timeScale);
		day.StartGame();
		Engine.Run(1);
		// The day counts down from 60 s, so about 1 s in the text shows 0:58.9.
		Assert.StartsWith("Time left: 0:58.9", day.taskText.text);
		Engine.Run(60);
		Assert.True(day.objectivesComplete.activeSelf && !day.allTaskComplete.activeSelf);
		// 75.5 s is 1 min 15.5 s, which formats as "1:15.500".
		Assert.Equal("1:15.500", day.FloatToTime(75.5f, "0:00.000"));
		day.LoadLevel(1);
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		// Completing the day moved CurrentDay on, so the reload shows Day 3.
		Assert.Equal("Day 3", Object.FindObjectOfType<ObjectivesSystem>().dayNum.text);
	}

	[Fact]
	public void Hunting_day_completes_when_two_enemies_die_in_one_frame()
	{
		var day = Play(0);
		day.StartGame();
		// Starting from 1, two deaths in one step carry the counter past zero and must still
		// complete the day.
		day.objectives[0].value = 1;
		Kill(Enemy(0, 20), Enemy(5, 20));
		Engine.Step(0.02f);
		Assert.True(day.objectivesComplete.activeSelf);
		day.Exit();
		// Completion moved CurrentDay from 0 to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentDay"));
	}

	[Fact]
	public void Box_day_ignores_kills_and_as_the_last_day_shows_all_complete()
	{
		var day = Play(2);
		day.StartGame();
		Kill(Enemy(0, 20));
		// Kills leave the box counter at 3.
		Assert.Equal(3, day.objectives[2].value);
		foreach (var box in Object.FindObjectsOfType<ObjectiveTrigge>())
		{
			GameObject.FindGameObjectWithTag("Player").transform.position = box.transform.position;
			Engine.Step(0.02f);
		}
		Engine.Step(0.02f);
		// As the last day, completion shows allTaskComplete instead of objectivesComplete and
		// leaves CurrentDay at 2.
		Assert.True(day.allTaskComplete.activeSelf && !day.objectivesComplete.activeSelf);
		day.Exit();
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentDay"));
	}

	[Fact]
	public void Days_speak_russian_on_a_russian_system()
	{
		CultureInfo.CurrentUICulture = new CultureInfo("ru-RU");
		var day = Play(0);
		Assert.Equal(new[] { "День 1", "Убей 10 врагов.", "Убить врагов: 10" }, new[] { day.dayNum.text, day.objectiveText.text, day.taskText.text });
	}

	[Fact]
	public void Radar_marker_follows_its_target_within_range_and_goes_with_it()
	{
		Play(0);
		var enemy = Enemy(0, 30);
		Engine.Step(0.02f);
		var marker = Object.FindObjectOfType<RadarTarget>();
		// A marker is created under the "Radar"-tagged object and placed on the enemy.
		Assert.Equal(GameObject.FindGameObjectWithTag("Radar").transform, marker.transform.parent);
		Assert.True((enemy.transform.position - marker.transform.position).magnitude < 0.01f);
		Assert.True(marker.transform.GetChild(0).gameObject.activeSelf);
		enemy.transform.position = new Vector3(0, 0, 50);
		Engine.Step(0.02f);
		Assert.True((enemy.transform.position - marker.transform.position).magnitude < 0.01f);
		// At z = 50 the marker still follows, but hides its first child as out of range.
		Assert.False(marker.transform.GetChild(0).gameObject.activeSelf);
		Object.Destroy(enemy);
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		// Two steps after the enemy is destroyed, its marker is gone too.
		Assert.False(marker);
	}
}
