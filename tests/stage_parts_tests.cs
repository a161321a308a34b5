/*
 * Exercises the stage's small scripts one at a time: schedules that spawn prefabs, obstacles,
 * borders and lifetimes, gauges and readouts, the sprite clip, number font and scroll, and objects
 * that follow the time scale. Most tests call Stage, which loads the first stage, stops its own
 * enemy schedule so only the test's objects appear, and builds a fresh enemy prefab into the
 * static field. Objects are built with the scenes helpers, turned into prefabs with Host.Prefab
 * where a script instantiates them, and counted by clone name. Tests run one after another, so the
 * static field is never shared between two running tests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Schedules, obstacles and borders, HUD, sprite animation and small effects.
public class stage_parts_tests
{
	/// <summary>
	/// Set again by every Stage call; tests that skip Stage build their own enemy instead.
	/// </summary>
	static GameObject enemy_prefab;

	static void Stage()
	{
		play.Load("stage_01");
		play.Get<enemy_schedule_script>("game_master").play_game = false;
		enemy_prefab = scenes.Enemy(false);
	}

	static int Enemies => play.All("enemy_blue(Clone)").Length;

	[Fact]
	public void the_enemy_schedule_spawns_each_entry_at_its_time_and_offset_then_stops()
	{
		Stage();
		var schedule = play.Get<enemy_schedule_script>("game_master");
		// Spawns land at the schedule's position plus the offset, here x 3 and z 12; the range
		// allows for a little movement after the spawn.
		schedule.transform.position = new Vector3(0, 0, 2);
		(schedule.take_time, schedule.enemy_obj, schedule.offset_pos) = (new[] { 0.2f, 0.4f }, new[] { enemy_prefab, enemy_prefab }, new[] { new Vector3(3, 0, 10), new Vector3(-3, 0, 10) });
		// The counter and the clock are reset before play_game restarts the schedule.
		schedule.enemy_number = 0;
		schedule.time_count = 0;
		schedule.play_game = true;
		// 9 frames are before the 0.2 second entry, 15 are after it, and 27 pass both; the
		// schedule then stops itself.
		play.Run(0.15f);
		Assert.Equal(0, Enemies);
		play.Run(0.1f);
		Assert.Equal(3, play.All("enemy_blue(Clone)").Single().transform.position.x, 1);
		Assert.InRange(play.All("enemy_blue(Clone)").Single().transform.position.z, 11.5f, 12);
		play.Run(0.2f);
		Assert.Equal(2, Enemies);
		Assert.False(schedule.play_game);
	}

	[Fact]
	public void a_debug_schedule_starts_at_its_entry_and_a_stopped_one_spawns_nothing()
	{
		Stage();
		// Left with play_game unset, a new schedule spawns nothing, even for an entry at time 0.
		var stopped = scenes.Make("stopped_schedule").AddComponent<enemy_schedule_script>();
		(stopped.take_time, stopped.enemy_obj, stopped.offset_pos) = (new[] { 0f }, new[] { enemy_prefab }, new Vector3[1]);
		Host.Frame();
		Assert.Equal(0, Enemies);
		var schedule = scenes.Make("debug_schedule").AddComponent<enemy_schedule_script>();
		(schedule.take_time, schedule.enemy_obj, schedule.offset_pos, schedule.on_debug, schedule.play_game, schedule.enemy_number) = (new[] { 1f, 5f }, new[] { enemy_prefab, enemy_prefab }, new Vector3[2], true, true, 1);
		Host.Frame();
		Assert.Equal(1, Enemies);
		Assert.False(schedule.play_game);
	}

	[Fact]
	public void the_loc_and_jama_schedules_hand_on_their_values_and_remove_themselves()
	{
		Stage();
		var loc = scenes.Make("loc").AddComponent<loc_schedule_script>();
		(loc.take_time, loc.enemy_obj, loc.act_mode, loc.act_value, loc.offset_pos) = (new[] { 0.1f, 0.2f }, new[] { enemy_prefab, enemy_prefab }, new[] { "CURVE", "CRANK" }, new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6) }, new Vector3[2]);
		GameObject jama = scenes.Drawn("jama");
		jama.AddComponent<CharacterController>();
		jama.AddComponent<jama_move_script>();
		scenes.Drawn("jama_body", jama).AddComponent<jama_turn_script>();
		var js = scenes.Make("jama_schedule").AddComponent<jama_schedule_script>();
		(js.take_time, js.jama_obj, js.move_speed, js.turn_speed, js.offset_pos) = (new[] { 0.1f }, new[] { Host.Prefab(jama) }, new[] { new Vector2(0, -2) }, new[] { new Vector3(0, 90, 0) }, new Vector3[1]);
		play.Run(0.3f);
		// Sorting makes the check independent of spawn order.
		Assert.Equal(new[] { "CRANK", "CURVE" }, play.All("enemy_blue(Clone)").Select(e => e.GetComponent<enemy_move_script>().move_mode).OrderBy(m => m));
		Assert.Contains(play.All("enemy_blue(Clone)"), e => e.GetComponent<enemy_move_script>().action_value.z == 6);
		// Both schedules remove their own object after their last entry.
		Assert.Null(GameObject.Find("loc"));
		GameObject placed = GameObject.Find("jama(Clone)");
		Assert.Equal(-2, placed.GetComponent<jama_move_script>().move_vect.y);
		Assert.Equal(90, placed.GetComponentInChildren(typeof(jama_turn_script)).GetComponent<jama_turn_script>().turn_speed.y);
		Assert.Null(GameObject.Find("jama_schedule"));
	}

	[Fact]
	public void the_enemy_test_spawner_puts_an_enemy_each_span()
	{
		Stage();
		var spawner = scenes.Make("spawner").AddComponent<enemy_test_script>();
		(spawner.puton_enemy, spawner.put_span) = (new[] { enemy_prefab }, 0.2f);
		play.Run(0.5f);
		// With a 0.2 second span, 30 frames give the spawns at 0.2 and 0.4 seconds.
		Assert.Equal(2, Enemies);
		Assert.All(play.All("enemy_blue(Clone)"), e => Assert.InRange(e.transform.position.x, -9, 9));
	}

	[Fact]
	public void obstacles_move_and_turn_and_touching_one_kills_the_player_or_the_enemy()
	{
		player_move_script player = play.Ready();
		GameObject jama = scenes.Drawn("jama");
		jama.AddComponent<CharacterController>();
		// The vector's y is used as z: after one second the obstacle is at x 1 and z -2.
		jama.AddComponent<jama_move_script>().move_vect = new Vector2(1, -2);
		var turn = scenes.Drawn("jama_body", jama).AddComponent<jama_turn_script>();
		turn.turn_speed = new Vector3(0, 90, 0);
		play.Run(1f);
		play.Near(0.05f, new[] { 1f, -2f }, jama.transform.position.x, jama.transform.position.z);
		Assert.Equal(90, turn.transform.localEulerAngles.y, 0);
		GameObject enemy = play.Spawn(scenes.Enemy(false), 0, 8);
		// The body's collision with the enemy's hit child takes all its hp; with the ship it
		// removes the ship on the next frame.
		turn.gameObject.SendMessage("OnCollisionEnter", new Collision(enemy.transform.Find("hit").gameObject));
		Assert.Equal(0, enemy.GetComponent<enemy_move_script>().my_hp);
		turn.gameObject.SendMessage("OnCollisionEnter", new Collision(player.gameObject));
		Host.Frame();
		Assert.False(player);
	}

	[Fact]
	public void objects_leave_at_the_end_line_in_the_delete_zone_and_when_their_time_is_up()
	{
		Stage();
		GameObject fenced = scenes.Make("fenced");
		fenced.AddComponent<out_fense_script>();
		// Neither a layer 14 object without the tag nor an ENDLINE on layer 13 removes the fenced
		// object; only an ENDLINE on layer 14 does.
		play.Hit(fenced, scenes.Make("wall", null, 14));
		play.Hit(fenced, scenes.Make("line", null, 13, "ENDLINE"));
		Host.Frame();
		Assert.True(fenced);
		play.Hit(fenced, scenes.Make("line", null, 14, "ENDLINE"));
		Host.Frame();
		Assert.False(fenced);

		GameObject zone = scenes.Make("delete_zone");
		zone.AddComponent<delete_obj_script>();
		foreach (int layer in new[] { 9, 10, 12, 14 })
		{
			GameObject parent = scenes.Make("parent");
			Collider part = scenes.Make("part", parent, layer).AddComponent<Collider>();
			zone.SendMessage("OnTriggerEnter", part);
			Host.Frame();
			// The zone removes the whole parent of the collider that enters, for layers 10, 12 and
			// 14, and leaves layer 9 alone.
			Assert.Equal(layer >= 10, !parent);
		}

		GameObject alone = scenes.Make("alone"), holder = scenes.Make("holder");
		alone.AddComponent<life_limit_script>().limit_time = 0.2f;
		var child = scenes.Make("child", holder).AddComponent<life_limit_script>();
		(child.limit_time, child.is_red) = (0.2f, true);
		// At half time scale 15 frames are 0.25 seconds real but 0.125 scaled: the red child's
		// real clock passes 0.2 and takes its holder, the other does not. After 27 frames the
		// scaled 0.225 passes too.
		Time.timeScale = 0.5f;
		play.Run(0.25f);
		Assert.True(alone);
		Assert.False(holder);
		play.Run(0.2f);
		Assert.False(alone);
	}

	[Fact]
	public void the_gauge_rises_with_its_value_and_blinks_when_full_and_the_readout_shows_the_time_scale()
	{
		play.Ready();
		var gauge = play.Get<circlr_gauge_script>("bom_pow_circle/circle_inside");
		gauge.gauge_value = 25;
		Host.Frame();
		// A quarter of the gauge sets the inner circle's local y to 0.5.
		Assert.Equal(0.5f, gauge.transform.localPosition.y, 3);
		gauge.gauge_value = 100;
		Host.Frame();
		// Full shows maxpow_color at once, then white 15 frames later as it blinks.
		Assert.Equal(gauge.maxpow_color, gauge.renderer.material.color);
		play.Run(0.25f);
		Assert.Equal(Color.white, gauge.renderer.material.color);
		var readout = play.Get<test_count_script>("gui_camera/time_scale");
		Time.timeScale = 0.42f;
		Host.Frame();
		// The readout shows the scale as a percent, and STOP for 0.001.
		Assert.Equal("42%", readout.timn_scale.text);
		Time.timeScale = 0.001f;
		Host.Frame();
		Assert.Equal("STOP", readout.timn_scale.text);
	}

	[Theory]
	[InlineData(false, false, 37, new float[] { 7, 3, 15, 15 })]
	[InlineData(true, false, 37, new float[] { 7, 3, 0, 0 })]
	[InlineData(false, true, 1205, new float[] { 5, 0, 2, 1 })]
	[InlineData(false, false, 37.5f, new float[] { 7, 3, 15, 15 })]
	public void the_number_display_shows_each_digit_with_zeros_or_blanks_before_it(bool zeros, bool left_fit, float value, float[] cells)
	{
		Stage();
		GameObject digit = scenes.Drawn("digit");
		var font = digit.AddComponent<td_nouber_font>();
		(font.texture_file, font.x_splits, font.y_splits, font.cell_width, font.cell_height) = (scenes.Blank(), 4, 4, 16, 16);
		var manager = scenes.Make("number").AddComponent<td_numberfont_manager>();
		(manager.number_obj, manager.max_digits, manager.puton_zeros, manager.chara_span) = (Host.Prefab(digit), 4, zeros, 1.5f);
		(manager.left_fit, manager.number_value) = (left_fit, value);
		Host.Frame();
		Transform[] digits = manager.transform.Cast<Transform>().ToArray();
		var shown = digits.Select(t => t.renderer.material.mainTextureOffset).ToArray();
		// Cell c is at offset (c/4, floor(c/4)/4) in the 4 by 4 font, so 7 sits at (1.75, 0.25).
		// Digits run from the ones place; cell 15 fills unused places, 0 when zeros are asked for,
		// and 37.5 shows as 37.
		Assert.Equal(cells.Select(c => (c / 4, System.MathF.Floor(c / 4) / 4)), shown.Select(o => (o.x, o.y)));
		// Places step 1.5 to the left; left_fit moves them all 4.5 to the right, so the highest
		// place sits at 0.
		Assert.Equal(new[] { 0, -1.5f, -3, -4.5f }.Select(x => left_fit ? x + 4.5f : x), digits.Select(t => t.localPosition.x));
		manager.number_value = value + 1;
		Host.Frame();
		// Adding one moves the ones digit one cell on, 37 to 38 giving 8/4.
		Assert.Equal((cells[0] + 1) / 4, digits[0].renderer.material.mainTextureOffset.x);
	}

	/// <summary>
	/// A clip on a 2 by 2 sheet with four 0.1 second frames; set adjusts it before its first frame.
	/// </summary>
	static td_animation_clip Clip(string name, GameObject root, System.Action<td_animation_clip> set = null)
	{
		GameObject obj = scenes.Drawn(name, root);
		var clip = obj.AddComponent<td_animation_clip>();
		(clip.root_obj, clip.texture_file, clip.x_splits, clip.y_splits, clip.cell_width, clip.cell_height) = (root, scenes.Blank(), 2, 2, 32, 32);
		clip.frame_seconds = new[] { 0.1f, 0.1f, 0.1f, 0.1f };
		set?.Invoke(clip);
		return clip;
	}

	static Vector2 Offset(td_animation_clip clip) => clip.renderer.material.mainTextureOffset;

	[Fact]
	public void a_clip_steps_through_its_cells_wraps_rows_and_loops()
	{
		Stage();
		var clip = Clip("loop", scenes.Make("root"));
		Host.Frame();
		// Each cell is half the sheet in each direction.
		Assert.Equal((0.5f, 0.5f), (clip.renderer.material.mainTextureScale.x, clip.renderer.material.mainTextureScale.y));
		var seen = new System.Collections.Generic.List<(float, float)>();
		for (int i = 0; i < 30; i++)
		{
			Host.Frame();
			var at = (Offset(clip).x, Offset(clip).y);
			// Only changes are kept, so the list gives the order of cells: along the first row,
			// then the second, then back to the start.
			if (seen.Count == 0 || seen[^1] != at) seen.Add(at);
		}
		Assert.Equal(new[] { (0f, 0f), (0.5f, 0f), (0f, 0.5f), (0.5f, 0.5f), (0f, 0f) }, seen.Take(5));
		Assert.True(clip.is_playing);
	}

	[Fact]
	public void a_clip_returns_to_the_top_or_stops_and_chains_to_the_next_clip_through_its_manager()
	{
		Stage();
		GameObject root = scenes.Make("root");
		// The first clip does not loop, goes back to its first cell at the end, and then hands
		// over to second through the manager.
		var first = Clip("first", root, c => (c.loop_play, c.return_top, c.auto_next_clip, c.next_clip_name) = (false, true, true, "second"));
		var second = Clip("second", root, c => c.loop_play = false);
		var manager = root.AddComponent<td_clip_manager>();
		(manager.has_crips, manager.now_plaing_clip) = (new[] { first.gameObject, second.gameObject }, first.gameObject);
		Host.Frame();
		Assert.False(second.gameObject.activeSelf);
		// After 27 frames the first clip has stopped on its first cell and the manager plays
		// second, with only second active.
		play.Run(0.45f);
		Assert.Equal((false, 0f), (first.is_playing, Offset(first).x));
		Assert.Same(second.gameObject, manager.now_plaing_clip);
		Assert.True(second.gameObject.activeSelf && !first.gameObject.activeSelf);
		play.Run(0.6f);
		Assert.False(second.is_playing);
		// Without return_top, second stops on its last cell.
		Assert.Equal((0.5f, 0.5f), (Offset(second).x, Offset(second).y));
	}

	[Fact]
	public void a_clip_times_out_blinks_plays_its_sound_and_pauses_it_while_time_stops()
	{
		Stage();
		var clip = Clip("fx", scenes.Make("root"), c =>
		{
			(c.set_timeout, c.onece_timer, c.blinking_play, c.blink_span, c.on_sound, c.sound_span) = (true, 0.25f, true, 0.05f, true, 0.1f);
			c.gameObject.AddComponent<AudioSource>();
		});
		Host.Frame();
		play.Run(0.06f);
		// Four frames in, the blink has turned the renderer off and the sound has played.
		Assert.False(clip.renderer.enabled);
		Assert.True(clip.audio.plays >= 1);
		play.Run(0.25f);
		Assert.False(clip.is_playing);
		// Stopped time pauses the clip's sound and running time resumes it.
		Time.timeScale = 0;
		Host.Frame();
		Assert.False(clip.audio.isPlaying);
		Time.timeScale = 1;
		Host.Frame();
		Assert.True(clip.audio.isPlaying);
	}

	[Fact]
	public void the_language_switches_the_clip_texture_and_the_scroll_switch_and_grey_follow_their_rules()
	{
		Stage();
		Texture2D sub = scenes.Blank();
		var clip = Clip("logo", scenes.Make("root"), c => (c.switch_extur, c.sub_texture_file) = (true, sub));
		Texture main = clip.texture_file;
		// The clip reads the language each frame: EN shows the sub texture, JP the main one.
		PlayerPrefs.SetString("langage", "EN");
		Host.Frame();
		Assert.Same(sub, clip.renderer.material.mainTexture);
		PlayerPrefs.SetString("langage", "JP");
		Host.Frame();
		Assert.Same(main, clip.renderer.material.mainTexture);

		GameObject band = scenes.Drawn("band");
		var scroll = band.AddComponent<td_scroll_clip>();
		(scroll.texture_file, scroll.x_splits, scroll.y_splits, scroll.cell_width, scroll.cell_height, scroll.x_cells, scroll.y_cells, scroll.second_move_x) = (scenes.Blank(), 1, 1, 64, 64, 1, 1, 2);
		play.Run(0.3f);
		// Moving 2 a second, 18 frames scroll 0.6; 18 more give 1.2, which wraps to about 0.2.
		Assert.Equal(0.6f, band.renderer.sharedMaterial.mainTextureOffset.x, 1);
		play.Run(0.3f);
		Assert.InRange(band.renderer.sharedMaterial.mainTextureOffset.x, 0f, 0.3f);

		GameObject sign = scenes.Drawn("sign");
		var flip = sign.AddComponent<textur_switch_script>();
		(flip.main_textur, flip.sub_textur) = (scenes.Blank(), scenes.Blank());
		sign.renderer.material.mainTexture = flip.main_textur;
		flip.SwitchTexture();
		Assert.Same(flip.sub_textur, sign.renderer.material.mainTexture);
		flip.SwitchTexture();
		Assert.Same(flip.main_textur, sign.renderer.material.mainTexture);

		GameObject enemy = scenes.Drawn("grey");
		enemy.layer = 12;
		Texture own = enemy.renderer.material.mainTexture = scenes.Blank();
		var grey = enemy.AddComponent<glay_color_script>();
		grey.glay_out_tex = scenes.Blank();
		Time.timeScale = 0.001f;
		Host.Frame();
		// On layer 12 with time stopped the object moves to layer 15 and greys out; running time
		// puts back its layer and texture.
		Assert.Equal((15, grey.glay_out_tex), (enemy.layer, enemy.renderer.material.mainTexture));
		Time.timeScale = 1;
		Host.Frame();
		Assert.Equal((12, own), (enemy.layer, enemy.renderer.material.mainTexture));
		clip.gameObject.AddComponent<glay_color_script>();
		Time.timeScale = 0.001f;
		Host.Frame();
		Assert.Same(sub, clip.renderer.material.mainTexture);
	}

	[Fact]
	public void particles_and_pitch_follow_the_time_scale_and_flames_and_enemies_spin()
	{
		Stage();
		Time.timeScale = 0.5f;
		GameObject fx = scenes.Make("fx");
		var particles = fx.AddComponent<ParticleSystem>();
		fx.AddComponent<AudioSource>();
		fx.AddComponent<particle_speed_script>();
		fx.AddComponent<sound_pitch_script>();
		GameObject noise = scenes.Make("noise");
		noise.AddComponent<AudioSource>();
		(noise.AddComponent<randm_pich>().MinPich, noise.GetComponent<randm_pich>().MaxPich) = (0.8f, 1.2f);
		Host.Frame();
		// At half time scale particles play at double speed and the pitch is 0.75; at 0.001 the
		// pitch becomes -0.2.
		Assert.Equal((2f, 0.75f), (particles.playbackSpeed, fx.audio.pitch));
		Assert.InRange(noise.audio.pitch, 0.8f, 1.2f);
		Time.timeScale = 0.001f;
		Host.Frame();
		Assert.Equal(-0.2f, fx.audio.pitch);

		Time.timeScale = 0.5f;
		GameObject flame = scenes.Make("flame");
		flame.AddComponent<fier_turn_script>();
		var spin = scenes.Make("blue_spin").AddComponent<enemy_turn_script>();
		var red = scenes.Make("red_spin").AddComponent<enemy_turn_script>();
		(spin.roll_speed, spin.swing_time, red.roll_speed, red.swing_time, red.is_red) = (new Vector3(0, 60, 0), 1, new Vector3(0, 60, 0), 1, true);
		(spin.swing_angle, red.swing_angle) = (new Vector3(10, 0, 0), new Vector3(10, 0, 0));
		// 12 frames are 0.2 seconds real and 0.1 scaled: the blue spin turns 60 times 0.1 for 6
		// degrees, the red one 60 times 0.2 for 12, and its swing reaches 2 of its 10 degrees.
		play.Run(0.2f);
		Assert.Equal(108, flame.transform.localEulerAngles.z, 0);
		Assert.Equal(6, spin.transform.localEulerAngles.y, 0);
		Assert.Equal(12, red.transform.localEulerAngles.y, 0);
		Assert.Equal(2, red.transform.localEulerAngles.x, 0);
		play.Run(0.5f);
		// By 0.7 seconds the red swing angle has changed sign.
		Assert.Equal(new Vector3(-10, 0, 0).x, red.swing_angle.x);
	}

	[Fact]
	public void an_event_entry_stops_the_schedule_and_the_event_switch_turns_the_stage_off_and_cameras_and_music_on()
	{
		Stage();
		GameObject master = GameObject.Find("game_master");
		var schedule = master.GetComponent<enemy_schedule_script>();
		schedule.play_game = true;
		var ivent = master.AddComponent<ivent_play_script>();
		(ivent.ivent_type, ivent.boss_01, ivent.boss_02) = (new[] { "IVENT" }, scenes.Make("boss_01"), scenes.Make("boss_02"));
		ivent.ivent_01_item = new[] { scenes.Make("item_a"), scenes.Make("item_b") };
		(ivent.main_camera, ivent.bg_camera) = (scenes.Make("cam_a").AddComponent<Camera>(), scenes.Make("cam_b").AddComponent<Camera>());
		(ivent.main_camera.enabled, ivent.bg_camera.enabled) = (false, false);
		ivent.bgm_player = scenes.Make("bgm");
		ivent.bgm_player.AddComponent<AudioSource>();
		// The IVENT entry on the first frame stops the schedule and removes boss_01.
		Host.Frame();
		Assert.False(schedule.play_game);
		Assert.Null(GameObject.Find("boss_01"));
		// Switching to event 1 hides its items and turns on both cameras and the music.
		ivent.SwitchToEvent(1);
		Assert.True(ivent.ivent_01_item.All(i => !i.activeSelf));
		Assert.True(ivent.main_camera.enabled && ivent.bg_camera.enabled && ivent.bgm_player.audio.isPlaying);
	}
}
