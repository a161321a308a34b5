// The start: plays the host's part for one round of the game on the engine stand-in (stubs/):
// title, menu, a stage played until game over, and the title again with the new records.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Simulated seconds since Main began; Run adds a sixtieth per frame and Say stamps every line
	/// with it.
	/// </summary>
	static float clock;

	static void Say(string text) => Console.WriteLine($"[{clock,6:F2}s] {text}");

	/// <summary>
	/// Steps the host at a fixed 60 frames a second and calls each before every frame. It checks
	/// until before each frame, the first included, so Run(0.1f) gives about six frames, or fewer
	/// if until turns true.
	/// </summary>
	static void Run(float seconds, Action each = null, Func<bool> until = null)
	{
		for (float t = 0; t < seconds && !(until?.Invoke() ?? false); t += 1f / 60f)
		{
			each?.Invoke();
			Host.Frame();
			clock += 1f / 60f;
		}
	}

	/// <summary>
	/// Takes the first active object with that name or path; if none is found, the call throws
	/// instead of returning null.
	/// </summary>
	static T Script<T>(string name) => GameObject.Find(name).GetComponent<T>();

	/// <summary>
	/// Holds the button for hold seconds, then releases it and runs 0.1 s more, so the scripts see
	/// the release before the next input.
	/// </summary>
	static void Press(string button, float hold = 0.1f)
	{
		Input.SetButton(button, true);
		Run(hold);
		Input.SetButton(button, false);
		Run(0.1f);
	}

	static string Menu()
	{
		var menu = Script<select_menu_script>("menu_btn");
		// Position i counts only the active buttons, since Select comes after Where; the button
		// whose position equals selected_no is shown in brackets.
		var shown = menu.bottom_obj.Where(b => b.activeSelf).Select((b, i) => i == menu.selected_no ? $"[{b.name}]" : b.name);
		return string.Join(" ", shown);
	}

	static void Main()
	{
		// Points Application.dataPath at a temporary folder and empties it, so the round starts
		// with no files from an earlier run.
		Application.dataPath = Path.Combine(Path.GetTempPath(), "pw_example");
		if (Directory.Exists(Application.dataPath)) Directory.Delete(Application.dataPath, true);
		Directory.CreateDirectory(Application.dataPath);
		scenes.Register();

		Application.LoadLevel("main_title");
		Say("level " + Application.loadedLevelName);
		var title = Script<main_title_script>("title_master");
		Run(0.5f);
		Say($"logo fading in, alpha {title.zenrizo_rogo_mat.color.a:F2}");
		Press("space");
		Say("a key skips the logo");
		Run(1.6f);
		Say($"screen {title.screen_no}: logo alpha {title.zenrizo_rogo_mat.color.a:F2}, window {Screen.width}x{Screen.height}");
		TitleRecords();
		// Holds space for a single frame, so screen_no can be read while the key is still down.
		Input.SetButton("space", true);
		Run(1f / 60f);
		Say($"a key opens the menu: screen {title.screen_no}");
		Input.SetButton("space", false);
		Run(0.1f);
		Say($"screen {title.screen_no}, menu: {Menu()}");
		// Each axis push is held for 0.1 s and then returned to 0 for 0.1 s, so the menu script
		// sees one push followed by rest.
		Input.SetAxis("Vertical", -1);
		Run(0.1f);
		Input.SetAxis("Vertical", 0);
		Run(0.1f);
		Say($"down: {Menu()}");
		Input.SetAxis("Vertical", 1);
		Run(0.1f);
		Input.SetAxis("Vertical", 0);
		Run(0.1f);
		Say($"up: {Menu()}");
		Press("Fire1");
		Say("Fire1 on start: level " + Application.loadedLevelName);

		PlayStage();

		Say("the sign's time is up: level " + Application.loadedLevelName);
		Run(0.1f);
		TitleRecords();
		Say(Host.errors.Count == 0 ? "round over" : $"round over with {Host.errors.Count} script errors");
	}

	static void TitleRecords()
	{
		var view = Script<record_view_script>("record_view");
		Say($"records: high score {view.height_scre.text}, max combo {view.max_combo.text}, best boss time {view.min_boss.text}, plays {view.play_count.text}");
	}

	static void PlayStage()
	{
		var score = Script<scoer_count_script>("game_master");
		var combo = Script<combo_count_script>("gui_camera/combo_counter");
		string shown = "";
		bool fight = true, over = false;
		float since = 0;
		// Plays at most 60 s of the stage and ends early once the level is no longer stage_01.
		Run(60f, () =>
		{
			since += 1f / 60f;
			// From 20 s on, Steer gets fight false, which leaves the axis at 0 and both fire
			// buttons up.
			if (since > 20f && fight)
			{
				fight = false;
				Say("the player stops and stays in the line of fire");
			}
			var tagged = GameObject.FindGameObjectsWithTag("BLUE").Concat(GameObject.FindGameObjectsWithTag("RED")).ToList();
			Steer(fight, tagged);
			Collide(tagged);
			string now = $"score {score.scoer_text.text}, lives {score.remain_text.text}, combo {combo.bonus_text.text} (max {combo.max_combo})";
			if (now != shown) Say(shown = now);
			// over latches on the first frame the sign exists, so this line prints only once.
			if (!over && (over = GameObject.Find("gameover_sign(Clone)")))
				Say($"game over: the sign shows, the schedule stops ({!GameObject.Find("game_master").GetComponent<enemy_schedule_script>().play_game})");
		}, () => Application.loadedLevelName != "stage_01");
	}

	// Scripted input: line up under the nearest enemy and shoot it with its colour.
	static void Steer(bool fight, List<GameObject> tagged)
	{
		GameObject player = GameObject.Find("player_01");
		// Only enemies with hp left count; of those, the one with the smallest z is the target.
		GameObject target = tagged.Where(g => g.GetComponent<enemy_move_script>() && g.GetComponent<enemy_move_script>().my_hp > 0)
			.OrderBy(g => g.transform.position.z).FirstOrDefault();
		bool aim = fight && player && target;
		float dx = aim ? target.transform.position.x - player.transform.position.x : 0;
		// Within 0.3 of the target's x the axis rests at 0; beyond that it is full left or full
		// right.
		Input.SetAxis("Horizontal", Math.Abs(dx) < 0.3f ? 0 : Math.Sign(dx));
		Input.SetButton("Fire1", aim && target.tag == "BLUE");
		Input.SetButton("Fire2", aim && target.tag == "RED");
	}

	// The physics engine's part: the hits its colliders would report.
	static void Collide(List<GameObject> tagged)
	{
		var enemies = tagged.Where(g => g.GetComponent<enemy_move_script>()).Select(g => g.transform.Find("hit").gameObject).ToList();
		foreach (GameObject shot in tagged.Where(g => g.GetComponent<player_amo_script>()))
		{
			// A shot reports only the first enemy within 0.8, so there is at most one hit per shot
			// per frame.
			GameObject hit = enemies.FirstOrDefault(e => Near(shot, e, 0.8f));
			if (hit) shot.SendMessage("OnControllerColliderHit", new ControllerColliderHit(hit, shot.transform.position));
		}
		// Find skips inactive objects, so while hit_collider is off, as it is at the start, enemy
		// shots hit nothing.
		GameObject body = GameObject.Find("player_01/hit_collider");
		foreach (GameObject shot in tagged.Where(g => g.GetComponent<enemy_amo_script>()))
			if (body && Near(shot, body, 0.6f))
				shot.SendMessage("OnControllerColliderHit", new ControllerColliderHit(body, shot.transform.position));
	}

	static bool Near(GameObject a, GameObject b, float distance)
	{
		Vector3 d = a.transform.position - b.transform.position;
		// Distance in the x–z plane only: y is ignored, so the points (3, 9, 4) and (0, 0, 0) are
		// 5 apart.
		return Math.Sqrt(d.x * d.x + d.z * d.z) < distance;
	}
}
