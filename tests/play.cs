// The tests' shared helper: a fresh engine stand-in with the start's level builders, and the host's moves.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test runs through this shared engine state, which is why the assembly turns off parallel
/// test runs.
/// </summary>
public static class play
{
	// A fresh engine and data folder (or the given one) with the level loaded as the start loads it.
	public static void Load(string level, string folder = null)
	{
		// Clears whatever the previous test left in the engine before the level loads.
		Host.Reset();
		// Passing the folder from Saved carries its written values into the level loaded next;
		// otherwise each load starts with an empty data folder.
		Application.dataPath = folder ?? Directory.CreateTempSubdirectory().FullName;
		scenes.Register();
		Application.LoadLevel(level);
	}

	// The stage with the ship in play: regenerated and past its invulnerable time, the schedule stopped.
	public static player_move_script Ready()
	{
		Load("stage_01");
		// The schedule is stopped so no enemy spawns while a test runs.
		Get<enemy_schedule_script>("game_master").play_game = false;
		Run(1.5f);
		var player = Get<player_move_script>("player_01");
		// After 1.5 s the ship is still invulnerable and blinking, so the body's visibility flips
		// within one frame.
		bool shown = player.main_body.gameObject.activeSelf;
		Host.Frame();
		Assert.True(player.is_imotal && shown != player.main_body.gameObject.activeSelf);
		Run(1.5f);
		Assert.False(player.is_imotal);
		Assert.True(player.hit_collider.activeSelf && player.main_body.gameObject.activeSelf);
		return player;
	}

	/// <summary>
	/// At 60 frames per second, rounded: 1.5 s is 90 frames and 0.12 s is 7.
	/// </summary>
	public static void Run(float seconds) => Host.Frames((int)Math.Round(seconds * 60));

	public static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

	public static GameObject Spawn(GameObject prefab, float x = 0, float z = 0) =>
		(GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, 0, z), Quaternion.identity);

	// What the engine's collider sends to the object that moved into other.
	public static void Hit(GameObject mover, GameObject other) =>
		mover.SendMessage("OnControllerColliderHit", new ControllerColliderHit(other, mover.transform.position));

	// The scene's objects of that name (all of them carry one of these tags).
	public static GameObject[] All(string name) => new[] { "BLUE", "RED", "Untagged", "BOSS" }
		.SelectMany(GameObject.FindGameObjectsWithTag).Where(g => g.name == name).ToArray();

	// Each value lies within tolerance of the one expected.
	public static void Near(float tolerance, float[] expected, params float[] actual)
	{
		Assert.Equal(expected.Length, actual.Length);
		for (int i = 0; i < expected.Length; i++)
			Assert.True(Math.Abs(expected[i] - actual[i]) < tolerance, $"value {i}: expected {expected[i]}, got {actual[i]}");
	}

	// A press that lasts one frame.
	public static void Press(string button)
	{
		// Released after one frame, so scripts see the button down for that frame only.
		Input.SetButton(button, true);
		Host.Frame();
		Input.SetButton(button, false);
	}

	// Values written into the data file before a level starts, by the game's own save script.
	public static string Saved(params (string key, int value)[] values)
	{
		Load("main_title");
		var save = Get<save_load_script>("seva_load_master");
		// One frame first, so the save script has started before any value is written.
		Host.Frame();
		foreach (var (key, value) in values) save.SaveInt(key, value);
		return Application.dataPath;
	}
}
