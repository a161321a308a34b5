/*
 * Drives the Storn boss, the part-based boss, the boss sign and the ending scripts through the
 * Host frame loop, and checks what they spawn, play and change. Stage readies a play scene and
 * makes a blue and a red enemy shot prefab. Storn and Boss build each boss on top of that, fill
 * its fields, and run one frame so Start has run before a test sends messages. Tests trigger
 * attacks with SendMessage, advance time with play.Run or Host.Frame, then count the clones they
 * find by name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The Storn boss, boss v2 and the ending.
public class boss_tests
{
	/// <summary>
	/// Made fresh by each Stage call; both bosses fill every slot of their ammo arrays from these
	/// two.
	/// </summary>
	static GameObject blue_shot, red_shot;

	/// <summary>
	/// Counts every shot of one colour fired since Stage, because it finds the clones by name
	/// across the whole scene.
	/// </summary>
	static GameObject[] Shots(bool red) => play.All(red ? "enemy_amo_red(Clone)" : "enemy_amo_blue(Clone)");

	static void Stage()
	{
		play.Ready();
		blue_shot = scenes.EnemyShot(false);
		red_shot = scenes.EnemyShot(true);
		// Turns off aiming at the player, so each shot keeps the move_angle the boss gives it and
		// the tests can compare those angles.
		blue_shot.GetComponent<enemy_amo_script>().to_player = red_shot.GetComponent<enemy_amo_script>().to_player = false;
	}

	/// <summary>
	/// Only the entry at act_no gets the given attack; the other 14 of the 15 entries stay zero
	/// vectors.
	/// </summary>
	static storn_control_script Storn(Vector4 attack, int act_no = 0)
	{
		Stage();
		// LimitStart turns this camera off and the end of the time limit turns it back on, as the
		// later tests check.
		scenes.Make("boss_camera_sub").AddComponent<Camera>();
		GameObject boss = scenes.Drawn("storn");
		boss.tag = "BOSS";
		boss.AddComponent<AudioSource>();
		scenes.Make("storn_coll", boss).AddComponent<Collider>();
		var storn = boss.AddComponent<storn_control_script>();
		storn.blue_amo = Enumerable.Repeat(blue_shot, 15).ToArray();
		storn.red_amo = Enumerable.Repeat(red_shot, 15).ToArray();
		storn.attack_value = new Vector4[15];
		storn.attack_value[act_no] = attack;
		storn.shot_se = scenes.Sound("shot");
		// Host.Prefab takes these objects out of the scene, so GameObject.Find sees only their
		// clones, such as "warning(Clone)".
		storn.warning_obj = Host.Prefab(scenes.Drawn("warning"));
		GameObject limit = scenes.Make("limit");
		scenes.Text("time_count", limit);
		storn.limit_object = Host.Prefab(limit);
		storn.time_limit = 60;
		storn.report_obj = Host.Prefab(scenes.Drawn("report"));
		storn.ev_player = Host.Prefab(scenes.Drawn("event_player"));
		// This frame runs Start before the test sends its first message.
		Host.Frame();
		return storn;
	}

	[Fact]
	public void an_attack_event_fires_its_spread_around_the_boss_facing_with_the_shot_sound()
	{
		// The boss is turned to 180. Its 3 shots spread over 90 degrees and are expected at 135,
		// 180 and 225, which is 45 apart around the facing. Within 0.2 s a second volley brings
		// the count to 6, and the shot sound has played twice.
		var storn = Storn(new Vector4(0, 90, 3, 2));
		storn.transform.eulerAngles = new Vector3(0, 180, 0);
		storn.gameObject.SendMessage("StornAttack", 0);
		Assert.Equal(new[] { 135f, 180f, 225f }, Shots(false).Select(s => s.GetComponent<enemy_amo_script>().move_angle));
		play.Run(0.2f);
		Assert.Equal(6, Shots(false).Length);
		Assert.Equal(2, storn.audio.plays);
		Assert.Equal("shot", storn.audio.clip.name);
	}

	/// <summary>
	/// Each row gives the pattern number, the attack vector, then the blue and red counts expected
	/// after one second. For example, pattern 6 fires one shot of each colour, and pattern 13 fires
	/// two of each.
	/// </summary>
	[Theory]
	[InlineData(1, 0.05f, 60, 3, 2, 0, 6)]
	[InlineData(2, 0.05f, 60, 3, 2, 6, 0)]
	[InlineData(3, 0.05f, 60, 3, 2, 0, 6)]
	[InlineData(6, 0.05f, 60, 3, 2, 1, 1)]
	[InlineData(7, 0.05f, 60, 3, 2, 6, 0)]
	[InlineData(9, 0.05f, 60, 3, 2, 6, 0)]
	[InlineData(10, 0.05f, 60, 3, 2, 0, 6)]
	[InlineData(11, 0.05f, 2, 0, 3, 6, 0)]
	[InlineData(12, 0.05f, 2, 0, 3, 0, 6)]
	[InlineData(13, 0.05f, 0, 0, 4, 2, 2)]
	[InlineData(14, 0.05f, 60, 3, 2, 0, 6)]
	public void each_attack_pattern_fires_its_count_and_colour(int act_no, float x, float y, float z, float w, int blue, int red)
	{
		var storn = Storn(new Vector4(x, y, z, w), act_no);
		storn.gameObject.SendMessage("StornAttack", act_no);
		play.Run(1f);
		Assert.Equal((blue, red), (Shots(false).Length, Shots(true).Length));
	}

	[Fact]
	public void turning_patterns_carry_their_angle_and_pattern_13_aims_at_the_player_or_straight_down()
	{
		// Pattern 2 with z 1 turns from call to call, so the second call continues from where the
		// first left off.
		var storn = Storn(new Vector4(60, 0, 1, 3), 2);
		storn.gameObject.SendMessage("StornAttack", 2);
		play.Run(0.5f);
		float[] first = Shots(false).Select(s => s.GetComponent<enemy_amo_script>().move_angle).ToArray();
		Assert.True(first[0] < first[1] && first[1] < first[2]);
		storn.gameObject.SendMessage("StornAttack", 2);
		// With first angles a < b < c, the next call's shot is expected one more step on, at c +
		// (c - b).
		Assert.Equal(2 * first[2] - first[1], Shots(false).Last().GetComponent<enemy_amo_script>().move_angle, 3);
		storn.attack_value[3] = new Vector4(60, 0, 1, 1);
		storn.gameObject.SendMessage("StornAttack", 3);
		play.Run(0.2f);
		storn.gameObject.SendMessage("StornAttack", 3);
		float[] red = Shots(true).Select(s => s.GetComponent<enemy_amo_script>().move_angle).ToArray();
		// Pattern 3 is expected to shift its red shot by one degree between the two calls.
		Assert.Equal(red[0] + 1, red[1], 3);

		storn.attack_value[13] = new Vector4(0.05f, 0, 0, 2);
		Vector3 to = GameObject.Find("player_01").transform.position - storn.transform.position;
		storn.gameObject.SendMessage("StornAttack", 13);
		// Angles follow Atan2(x, z) in degrees, so 0 points along +z and 90 along +x.
		Assert.Equal(Mathf.Atan2(to.x, to.z) * Mathf.Rad2Deg, Shots(false).Last().GetComponent<enemy_amo_script>().move_angle, 2);
		play.Run(0.2f);
		Object.Destroy(GameObject.Find("player_01"));
		// Destroy takes effect only at the end of a frame, so this frame is needed before the
		// player is really gone.
		Host.Frame();
		storn.gameObject.SendMessage("StornAttack", 13);
		// With no player left to aim at, pattern 13 falls back to 180, which is straight along -z.
		Assert.Equal(180, Shots(false).Last().GetComponent<enemy_amo_script>().move_angle);
	}

	[Fact]
	public void the_warning_and_the_time_limit_run_out_to_the_report_and_the_event_player()
	{
		var storn = Storn(new Vector4());
		var score = play.Get<scoer_count_script>("game_master");
		// WarningSign spawns the warning and a countdown showing the full 60, and it stops both
		// the player and the score from shooting.
		storn.gameObject.SendMessage("WarningSign");
		Assert.NotNull(GameObject.Find("warning(Clone)"));
		Assert.Equal("60", GameObject.Find("time_limit/time_count").GetComponent<TextMesh>().text);
		Assert.True(play.Get<player_move_script>("player_01").cant_shot && score.cant_shot);
		storn.gameObject.SendMessage("LimitStart");
		Assert.True(play.Get<player_move_script>("player_01").enemy_samon && score.enemy_samon);
		Assert.False(play.Get<Camera>("boss_camera_sub").enabled);
		// A short limit keeps the test brief. The runs below check the order of events: the count
		// reaches 0, then the timer and summons stop and the collider goes off, then the report
		// appears, and last the player is replaced by the event player.
		storn.time_limit = 1.5f;
		play.Run(0.6f);
		Assert.Equal("0", GameObject.Find("time_limit/time_count").GetComponent<TextMesh>().text);
		play.Run(1f);
		Assert.False(storn.time_on || score.enemy_samon);
		Assert.False(storn.transform.Find("storn_coll").collider.enabled);
		play.Run(2.2f);
		Assert.NotNull(GameObject.Find("report(Clone)"));
		// The position is taken before the player is replaced, so the event player's z can be
		// compared with it.
		Vector3 at = GameObject.Find("player_01").transform.position;
		play.Run(3.6f);
		Assert.Null(GameObject.Find("player_01"));
		Assert.Equal(at.z, GameObject.Find("event_player(Clone)").transform.position.z, 3);
		Assert.True(play.Get<Camera>("boss_camera_sub").enabled);
	}

	[Fact]
	public void time_over_without_the_ship_still_turns_the_boss_camera_back_on()
	{
		var storn = Storn(new Vector4());
		// LimitStart is not sent here, so the camera is turned off by hand to see TimeOver turn it
		// back on.
		play.Get<Camera>("boss_camera_sub").enabled = false;
		storn.gameObject.SendMessage("TimeOver");
		// With the ship gone, TimeOver still restores the camera, but no event player is spawned
		// in its place.
		Object.Destroy(GameObject.Find("player_01"));
		play.Run(5.8f);
		Assert.True(play.Get<Camera>("boss_camera_sub").enabled);
		Assert.Null(GameObject.Find("event_player(Clone)"));
	}

	/// <summary>
	/// The boss is given hp of 10 for main, 3 for each arm and 5 for each ring. Each of its seven
	/// parts carries a boss_hit_script, which Start fills from those totals.
	/// </summary>
	static boss_shoot_script Boss(Vector4 attack)
	{
		Stage();
		GameObject obj = scenes.Make("boss_v2", null, 0, "BOSS");
		GameObject Part(string name) { GameObject p = scenes.Make(name, obj, 13); p.AddComponent<boss_hit_script>(); return p; }
		var boss = obj.AddComponent<boss_shoot_script>();
		(boss.main_hp, boss.arm_hp, boss.ring_hp) = (10, 3, 5);
		(boss.main_pat, boss.arm_pat_01, boss.arm_pat_02, boss.arm_pat_03, boss.arm_pat_04) = (Part("main"), Part("arm1"), Part("arm2"), Part("arm3"), Part("arm4"));
		(boss.ring_pat_01, boss.ring_pat_02) = (Part("ring1"), Part("ring2"));
		boss.blue_amo = Enumerable.Repeat(blue_shot, 10).ToArray();
		boss.red_amo = Enumerable.Repeat(red_shot, 10).ToArray();
		// There are ten muzzles, one per pattern slot. The move-settings test tilts muzzle 2 to
		// see what pattern 2's shot keeps from it.
		boss.shot_positions = Enumerable.Range(0, 10).Select(i => scenes.Make("muzzle" + i, obj).transform).ToArray();
		// Every pattern gets the same attack vector, so the expected counts differ only by
		// pattern.
		boss.attack_value = Enumerable.Repeat(attack, 10).ToArray();
		Host.Frame();
		return boss;
	}

	[Fact]
	public void the_parts_get_their_hp_and_hits_lower_it_until_the_part_stops_firing()
	{
		var boss = Boss(new Vector4(0, 60, 3, 0.05f));
		// Start gives main all 10 hp, each arm 3 and each ring 5.
		Assert.Equal(new[] { 10f, 3, 3, 3, 3, 5, 5 }, new[] { boss.main_pat, boss.arm_pat_01, boss.arm_pat_02, boss.arm_pat_03, boss.arm_pat_04, boss.ring_pat_01, boss.ring_pat_02 }.Select(p => p.GetComponent<boss_hit_script>().my_hp));
		boss.gameObject.SendMessage("BosArcShot", 1);
		Assert.Single(Shots(false));
		play.Hit(play.Spawn(GameObject.Find("player_01").GetComponent<player_move_script>().red_amo), boss.arm_pat_01);
		boss.arm_pat_01.GetComponent<boss_hit_script>().HitDamage(2);
		// The player's red shot and 2 more damage together take arm 1 from 3 to 0, so the shot is
		// expected to do 1: 3 - 1 - 2 = 0.
		Assert.Equal(0, boss.arm_pat_01.GetComponent<boss_hit_script>().my_hp);
		boss.gameObject.SendMessage("BosArcShot", 1);
		// The count is still one, so an arm at 0 hp is expected to fire nothing more.
		Assert.Single(Shots(false));
	}

	[Theory]
	[InlineData(0, false, 3, 3)]
	[InlineData(0, true, 0, 0)]
	[InlineData(1, false, 1, 0)]
	[InlineData(2, false, 0, 1)]
	[InlineData(2, true, 0, 0)]
	[InlineData(3, false, 8, 8)]
	[InlineData(3, true, 0, 0)]
	[InlineData(4, false, 3, 0)]
	[InlineData(5, false, 0, 3)]
	[InlineData(5, true, 0, 0)]
	[InlineData(6, false, 0, 0)]
	[InlineData(6, true, 3, 3)]
	[InlineData(7, false, 0, 1)]
	[InlineData(7, true, 2, 3)]
	[InlineData(8, false, 0, 0)]
	[InlineData(8, true, 3, 0)]
	[InlineData(9, true, 0, 3)]
	public void each_arc_pattern_fires_while_its_part_lives_or_once_its_parts_are_destroyed(int act_no, bool parts_down, int blue, int red)
	{
		var boss = Boss(new Vector4(0, 60, 3, 0.05f));
		// Five damage leaves each arm at -2 and each ring at 0. Some patterns then stop firing and
		// others start.
		if (parts_down)
			foreach (GameObject part in new[] { boss.arm_pat_01, boss.arm_pat_02, boss.arm_pat_03, boss.arm_pat_04, boss.ring_pat_01, boss.ring_pat_02 })
				part.GetComponent<boss_hit_script>().HitDamage(5);
		boss.gameObject.SendMessage("BosArcShot", act_no);
		play.Run(1.2f);
		Assert.Equal((blue, red), (Shots(false).Length, Shots(true).Length));
		// Main goes from 10 to 0. Repeating the pattern must then add no shots, so the counts stay
		// as they were.
		boss.main_pat.GetComponent<boss_hit_script>().HitDamage(10);
		boss.gameObject.SendMessage("BosArcShot", act_no);
		play.Run(1.2f);
		Assert.Equal((blue, red), (Shots(false).Length, Shots(true).Length));
	}

	[Fact]
	public void the_shots_take_the_move_settings_of_their_kind()
	{
		var boss = Boss(new Vector4(0, 60, 1, 0.05f));
		GameObject chaser = scenes.Drawn("chaser");
		chaser.AddComponent<CharacterController>();
		chaser.AddComponent<chase_amo_script>();
		boss.blue_amo = Enumerable.Repeat(scenes.Enemy(false), 10).ToArray();
		// The shots are swapped for an enemy prefab and a homing shot, so the test can read the
		// move settings each kind receives.
		boss.red_amo = Enumerable.Repeat(Host.Prefab(chaser), 10).ToArray();
		boss.shot_positions[2].eulerAngles = new Vector3(30, 70, 10);
		boss.shot_positions[2].position = new Vector3(1, 4, 2);
		boss.gameObject.SendMessage("BosArcShot", 2);
		GameObject shot = GameObject.Find("chaser(Clone)");
		// Maps angles above 180 into the negative range, so a turn of 360 compares as 0.
		float Signed(float angle) => angle > 180 ? angle - 360 : angle;
		Vector3 turned = shot.transform.eulerAngles;
		// From muzzle 2's turn of (30, 70, 10) at height 4, the shot is expected to keep only the
		// 70-degree turn, at height 0.
		play.Near(0.01f, new[] { 0f, 70f, 0f, 0f }, Signed(turned.x), Signed(turned.y), Signed(turned.z), shot.transform.position.y);
		foreach (var (act, speed) in new[] { (3, 4.5f), (8, 8f) })
		{
			// Bringing ring 1 to 0 hp lets pattern 8 fire; its rows above show it firing only once
			// its parts are down.
			if (act == 8) boss.ring_pat_01.GetComponent<boss_hit_script>().HitDamage(5);
			boss.gameObject.SendMessage("BosArcShot", act);
			var move = play.All("enemy_blue(Clone)").Last().GetComponent<enemy_move_script>();
			// Pattern 3 is expected to give its enemies a straight move at speed 4.5, and pattern
			// 8 at speed 8.
			Assert.Equal(("STRAIGHT", speed), (move.move_mode, move.action_value.y));
		}
	}

	[Fact]
	public void the_boss_sign_fades_the_music_out_then_starts_the_next_track()
	{
		Stage();
		var bgm = play.Get<AudioSource>("Main Camera/sub_Camera");
		var sign = scenes.Make("boss_sign").AddComponent<boss_sign_script>();
		(sign.time_limit, sign.next_bgm) = (1.5f, scenes.Sound("boss_bgm"));
		play.Run(0.5f);
		// After 0.5 s of the 1.5 s limit, the music volume is expected near 0.5, checked to one
		// decimal.
		Assert.Equal(0.5f, bgm.volume, 1);
		play.Run(1.1f);
		// Once the limit has passed, the next track is in place at volume 0.31 and playing, and
		// the sign object has removed itself.
		Assert.Equal(("boss_bgm", 0.31f), (bgm.clip.name, bgm.volume));
		Assert.True(bgm.isPlaying);
		Assert.Null(GameObject.Find("boss_sign"));
	}

	[Fact]
	public void the_ending_ship_flies_to_its_place_and_starts_the_ending_cameras()
	{
		Stage();
		GameObject cam = scenes.Make("boss_camera"), sub = scenes.Make("boss_camera_sub");
		foreach (GameObject c in new[] { cam, sub }) { c.AddComponent<Camera>().clearFlags = CameraClearFlags.Depth; c.AddComponent<Animation>(); }
		GameObject ship = scenes.Make("ending_pw");
		// The ship starts at z -6, is expected near -2 after 0.8 s, and rests at its set z of 2 by
		// 2.1 s.
		ship.transform.position = new Vector3(0, 0, -6);
		var pw = ship.AddComponent<ending_pw_script>();
		pw.set_position = new Vector3(0, 0, 2);
		pw.back_fire = scenes.Drawn("back_fire", ship);
		play.Run(0.8f);
		Assert.Equal(1, pw.back_fire.transform.localScale.z, 1);
		Assert.Equal(-2, ship.transform.position.z, 0);
		play.Run(1.3f);
		Assert.Equal(2, ship.transform.position.z, 1);
		Assert.True(cam.animation.IsPlaying("ending_camera_anim") && sub.animation.IsPlaying("ending_s-camera_anim"));
		// On arrival, both cameras play their ending animations and the main one clears to the
		// skybox.
		Assert.Equal(CameraClearFlags.Skybox, cam.camera.clearFlags);
	}

	[Fact]
	public void an_ending_enemy_slides_in_and_fires_once()
	{
		Stage();
		scenes.Make("target", null, 0, "BOSS").transform.position = new Vector3(0, 0, 10);
		GameObject ship = scenes.Make("kantai_ship");
		GameObject mesh = scenes.Drawn("main_mesh", ship);
		var enemy = ship.AddComponent<ending_enemy_script>();
		(enemy.enter_time, enemy.offset_pos, enemy.shot_time) = (0.5f, new Vector3(0, 0, -4), 1f);
		GameObject beam = scenes.Drawn("beam");
		beam.AddComponent<Rigidbody>();
		enemy.shot_obj = Host.Prefab(beam);
		play.Run(0.3f);
		// Before enter_time of 0.5 s, the mesh is hidden and waits at offset_pos, z -4.
		Assert.False(mesh.renderer.enabled);
		Assert.Equal(-4, mesh.transform.localPosition.z);
		play.Run(0.5f);
		Assert.True(mesh.renderer.enabled);
		// Once shown, the mesh slides from -4 toward 0 and is expected to be partway there.
		Assert.InRange(mesh.transform.localPosition.z, -3.5f, -1f);
		play.Run(1f);
		Assert.InRange(mesh.transform.localPosition.z, -0.1f, 0.1f);
		Assert.Single(play.All("beam(Clone)"));
		// After shot_time, exactly one beam has fired, moving along +z at 900 toward the target at
		// z 10.
		Assert.Equal(900, play.All("beam(Clone)")[0].rigidbody.velocity.z, 1);
	}

	[Fact]
	public void the_fleet_and_the_last_bomb_enter_and_the_last_words_return_to_the_title()
	{
		Stage();
		GameObject events = scenes.Make("ending_events");
		var kantai = events.AddComponent<kantai_enter_script>();
		kantai.kantai_obj = Host.Prefab(scenes.Make("kantai"));
		GameObject bomb = scenes.Make("last_bom");
		bomb.AddComponent<last_bom_script>();
		kantai.storn_bom = Host.Prefab(bomb);
		GameObject words = scenes.Drawn("last_word");
		var last = words.AddComponent<last_word_script>();
		last.event_timer = Enumerable.Repeat(1f, 12).ToArray();
		(last.word_01, last.word_02, last.word_03, last.word_04, last.word_05) = (scenes.Drawn("w1", words), scenes.Drawn("w2", words), scenes.Drawn("w3", words), scenes.Drawn("w4", words), scenes.Drawn("w5", words));
		kantai.last_word = Host.Prefab(words);
		// The mash is made with 13, and the bomb step is then expected to leave its layer at 0.
		GameObject mash = scenes.Make("storn_mash", null, 13);
		scenes.Make("fier_obj");

		// The three steps run in this order: the fleet enters, the last bomb is placed at z 9.452,
		// and fier_obj is removed.
		foreach (string step in new[] { "EnterTheKantai", "StornLastBom", "DeleteFier" }) events.SendMessage(step);
		Assert.NotNull(GameObject.Find("kantai(Clone)"));
		Assert.Equal(0, mash.layer);
		Assert.Equal(9.452f, GameObject.Find("last_bom(Clone)").transform.position.z);
		Assert.Null(GameObject.Find("fier_obj"));
		GameObject placed = GameObject.Find("last_bom(Clone)");
		// Feeding the mash's collider to the bomb's trigger leads, after 10 s, to the mash being
		// destroyed and the bomb grown to about 131.
		placed.SendMessage("OnTriggerEnter", mash.AddComponent<Collider>());
		play.Run(10f);
		Assert.False(mash);
		Assert.InRange(placed.transform.localScale.x, 130, 132);

		events.SendMessage("EnterLastWord");
		var shown = GameObject.Find("last_word(Clone)").GetComponent<last_word_script>();
		play.Run(0.5f);
		// With every event timer at 1 s, the fades are checked halfway, at an alpha near 0.5.
		Assert.InRange(shown.renderer.material.color.a, 0.4f, 0.6f);
		play.Run(1f);
		Assert.InRange(shown.word_01.renderer.material.color.a, 0.4f, 0.6f);
		play.Run(2f);
		Assert.InRange(shown.word_02.renderer.material.color.a, 0.2f, 0.9f);
		play.Run(8f);
		Assert.InRange(shown.renderer.material.color.r, 0.2f, 0.9f);
		// The level is still stage_01 at this point and becomes main_title only 0.7 s later.
		Assert.Equal("stage_01", Application.loadedLevelName);
		play.Run(0.7f);
		Assert.Equal("main_title", Application.loadedLevelName);
	}
}
