/*
 * Checks enemy movement and shot modes, scoring and combos, enemy bullets, homing shots and the
 * bomb wave's reflection. Each test starts from a scene made by play.Ready or by loading stage_01.
 * Enemy spawns an enemy prefab at a point with shooting off, so only the chosen movement acts,
 * while Shot and Chaser make single bullets. Tests advance frames through Host, then compare
 * positions, counts of clones found by name, and the state of the score and combo scripts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Enemies, enemy bullets, bomb reflection and combos.
public class enemy_tests
{
	/// <summary>
	/// Both properties are looked up on each use, so they follow whichever scene the test has made.
	/// </summary>
	static scoer_count_script score => play.Get<scoer_count_script>("game_master");
	static combo_count_script combo => play.Get<combo_count_script>("gui_camera/combo_counter");

	/// <summary>
	/// Sets shot_mode to NON, so the enemy only moves as told until a test sets a shot mode.
	/// </summary>
	static enemy_move_script Enemy(bool is_red, string move_mode, Vector3 at, Vector3 action)
	{
		var enemy = play.Spawn(scenes.Enemy(is_red), at.x, at.z).GetComponent<enemy_move_script>();
		enemy.move_mode = move_mode;
		enemy.action_value = action;
		enemy.shot_mode = "NON";
		return enemy;
	}

	/// <summary>
	/// Each row gives the mode, the start x and z, the action vector and the expected direction.
	/// For example, STRAIGHT with an action x of 90 should head along +x.
	/// </summary>
	[Theory]
	[InlineData("STRAIGHT", 0, 0, 90, 0, 0, 1, 0)]
	[InlineData("CURVE", 0, 12, 5, 2, 0, 0, -1)]
	[InlineData("CRANK", -10, 0, 0, 0, 5, 1, 0)]
	[InlineData("CLOCKWISE", 0, 0, 8, 0, 8, 1, 0)]
	[InlineData("UNCLOCKWISE", 0, 0, 8, 0, 8, -1, 0)]
	[InlineData("SETPOSITION", 0, 0, 5, 0, 0, 1, 0)]
	public void each_move_mode_moves_its_way_red_ones_in_real_time(string mode, float x, float z, float ax, float ay, float az, float dx, float dz)
	{
		play.Ready();
		// Host multiplies each step by timeScale, so at 0.5 the blue enemy covers half the
		// distance. The red one is expected to cover more than 1.5 times as far.
		Time.timeScale = 0.5f;
		var blue = Enemy(false, mode, new Vector3(x, 0, z), new Vector3(ax, ay, az));
		var red = Enemy(true, mode, new Vector3(x, 0, z), new Vector3(ax, ay, az));
		// This frame runs Start before the start positions are taken.
		Host.Frame();
		Vector3 blue_at = blue.transform.position, red_at = red.transform.position;
		play.Run(0.3f);
		Vector3 b = blue.transform.position - blue_at, r = red.transform.position - red_at;
		// A cosine above 0.7 between the movement and the expected direction keeps them within
		// about 45 degrees, since cos 45 is about 0.707.
		Assert.True((b.x * dx + b.z * dz) / b.magnitude > 0.7f, $"{mode} went {b}");
		Assert.True(r.magnitude > 1.5f * b.magnitude, $"{mode} red {r} blue {b}");
	}

	/// <summary>
	/// Each row gives the mode, the attack vector and the angles expected after 0.5 s. For example,
	/// ARCSHOT spreads 3 shots over 90 degrees, at -45, 0 and 45, and the UC volley fires the same
	/// angles in reverse order.
	/// </summary>
	[Theory]
	[InlineData("VOLLEY", 0, 0.1f, 3, 5, new float[] { 0, 0, 0 })]
	[InlineData("POINTSHOT", 0, 0.2f, 2, 2, new float[] { 0, 0, 0, 0 })]
	[InlineData("ARCSHOT", 0, 90, 3, 5, new float[] { -45, 0, 45 })]
	[InlineData("ARCVOLLEY-CW", 0, 90, 3, 0.1f, new float[] { -45, 0, 45 })]
	[InlineData("ARCVOLLEY-UC", 0, 90, 3, 0.1f, new float[] { 45, 0, -45 })]
	public void each_shot_mode_fires_its_shots_at_its_angles(string mode, float x, float y, float z, float w, float[] angles)
	{
		play.Ready();
		var enemy = Enemy(false, "NON", new Vector3(0, 0, 8), Vector3.zero);
		enemy.shot_mode = mode;
		enemy.attack_value = new Vector4(x, y, z, w);
		play.Run(0.5f);
		Assert.Equal(angles, play.All("enemy_amo_blue(Clone)").Select(s => s.GetComponent<enemy_amo_script>().move_angle));
	}

	[Fact]
	public void a_shot_down_enemy_scores_by_the_bonus_feeds_the_combo_and_the_bomb_and_fires_its_last_shots()
	{
		player_move_script player = play.Ready();
		// With a bonus of 1.2, the enemy's kill is expected to score 120.
		combo.now_bonus = 1.2f;
		var enemy = Enemy(true, "STRAIGHT", new Vector3(0, 0, 8), new Vector3(180, 0, 0));
		enemy.last_shooting = true;
		enemy.last_shoot_amo = scenes.EnemyShot(true);
		Host.Frame();
		float reload = player.reload_rimit;
		enemy.HitDamage(3);
		// The hit stops both movement and shooting at once. The enemy is removed between 0.05 and
		// 0.15 s later.
		Assert.Equal(("NON", "NON"), (enemy.move_mode, enemy.shot_mode));
		Assert.NotEmpty(play.All("pre_deth(Clone)"));
		play.Run(0.05f);
		Assert.True(enemy);
		play.Run(0.1f);
		Assert.False(enemy);
		Assert.NotEmpty(play.All("explosion(Clone)"));
		Assert.Equal(120, score.scoer_point);
		Assert.Equal("RED", combo.shotdown_color[0]);
		// A red kill is expected to shorten the player's reload by between 1.2 and 1.5, and the
		// enemy's last shots add 3 red bullets.
		Assert.InRange(reload - player.reload_rimit, 1.2f, 1.5f);
		Assert.Equal(3, play.All("enemy_amo_red(Clone)").Length);
	}

	/// <summary>
	/// The factor doubles every six hits, 2 to the power of hits / 6: 30 hits give 2^5 = 32, so
	/// 3200 points. One bonus effect shows per six hits, so 18 hits give 3.
	/// </summary>
	[Theory]
	[InlineData(1, 1)]
	[InlineData(6, 2)]
	[InlineData(12, 4)]
	[InlineData(18, 8)]
	[InlineData(24, 16)]
	[InlineData(30, 32)]
	public void hits_after_death_multiply_the_score_and_show_the_bonus(int hits, int factor)
	{
		play.Ready();
		var enemy = Enemy(false, "NON", new Vector3(0, 0, 8), Vector3.zero);
		enemy.my_hp = 1;
		Host.Frame();
		for (int i = 0; i < hits; i++) enemy.HitDamage(1);
		play.Run(0.3f);
		Assert.Equal(100 * factor, score.scoer_point);
		Assert.Equal(hits / 6, Enumerable.Range(0, 5).Count(i => play.All("bonus_efc_" + i + "(Clone)").Any()));
	}

	[Fact]
	public void after_its_life_an_enemy_leaves_and_touching_it_kills_the_player_unless_invulnerable()
	{
		player_move_script player = play.Ready();
		var enemy = Enemy(false, "STRAIGHT", new Vector3(0, 0, 8), new Vector3(180, 0, 0));
		// After 0.1 s of life, the enemy leaves at angle 90, toward +x, and is expected at x 2 to
		// 3.5 by 0.6 s.
		enemy.life_limit = 0.1f;
		enemy.getout_act_vector = 90;
		play.Run(0.6f);
		Assert.InRange(enemy.transform.position.x, 2, 3.5f);
		player.is_imotal = true;
		play.Hit(enemy.gameObject, player.hit_collider);
		// Destroy applies at the end of a frame, so this frame lets the check see whether the
		// player survived.
		Host.Frame();
		Assert.True(player);
		player.is_imotal = false;
		play.Hit(enemy.gameObject, player.hit_collider);
		Host.Frame();
		Assert.False(player);
		// Only one life is left after the player is lost.
		Assert.Equal(1, score.remain_count);
	}

	static enemy_amo_script Shot(float x, float z, bool to_player)
	{
		var shot = play.Spawn(scenes.EnemyShot(false), x, z).GetComponent<enemy_amo_script>();
		shot.to_player = to_player;
		return shot;
	}

	[Fact]
	public void enemy_shots_fly_straight_or_at_the_player_and_a_hit_costs_a_life()
	{
		player_move_script player = play.Ready();
		var straight = Shot(0, 8, false);
		straight.move_angle = 90;
		var aimed = Shot(5, 8, true);
		Vector3 from = aimed.transform.position, to = player.transform.position - from;
		play.Run(0.5f);
		// The straight shot goes from x 0 to x 4 in 0.5 s, which is 8 units a second.
		play.Near(0.1f, new[] { 4f, 8f }, straight.transform.position.x, straight.transform.position.z);
		Vector3 went = aimed.transform.position - from;
		// The aimed shot's x share of its travel must match the x share of the line to the player,
		// to two decimals.
		Assert.Equal(0, went.x / went.magnitude - to.x / to.magnitude, 2);
		play.Hit(aimed.gameObject, player.hit_collider);
		Host.Frame();
		Assert.False(aimed);
		Assert.False(player);
		Assert.Equal(1, score.remain_count);
	}

	[Fact]
	public void randomised_shots_start_and_fly_within_their_ranges()
	{
		play.Ready();
		for (int i = 0; i < 20; i++)
		{
			var shot = Shot(0, 8, false);
			(shot.random_position, shot.random_speed, shot.random_angle, shot.move_angle) = (2, 50, 10, 100);
			Host.Frame();
			// The shot may start up to 2 from its spawn point and then fly one frame at up to 1.5
			// times 8, which adds 0.2.
			Assert.InRange(Vector3.Distance(shot.transform.position, new Vector3(0, 0, 8)), 0, 2 + 8 * 1.5f / 60);
			Assert.InRange(shot.move_speed, 4, 12);
			Assert.InRange(shot.move_angle, 90, 110);
		}
	}

	[Fact]
	public void shots_are_reflected_by_the_bomb_wave_and_removed_by_walls()
	{
		player_move_script player = play.Ready();
		GameObject wave = play.Spawn(player.bom_wave);
		var shot = Shot(3, 3, false);
		Host.Frame();
		play.Hit(shot.gameObject, wave);
		Host.Frame();
		Assert.False(shot);
		Assert.Single(play.All("reflect_amo(Clone)"));
		Assert.Single(play.All("ref_efc(Clone)"));
		foreach (int wall in new[] { 0, 15 })
		{
			shot = Shot(3, 3, false);
			// Both walls, made with 0 and with 15, are expected to remove the shot.
			play.Hit(shot.gameObject, scenes.Make("wall", null, wall));
			Host.Frame();
			Assert.False(shot);
		}
	}

	/// <summary>
	/// Either script gets the same settings: speed 2 rising toward 10, a lock dropped within 2 and
	/// taken again beyond 8. Only chase_test is given its target here.
	/// </summary>
	static GameObject Chaser(bool test_script, GameObject target)
	{
		GameObject obj = scenes.Drawn("chaser");
		obj.AddComponent<CharacterController>();
		obj.transform.position = new Vector3(0, 0, 6);
		if (test_script)
		{
			var c = obj.AddComponent<chase_test>();
			(c.target_obj, c.move_speed, c.max_speed, c.acsel_time, c.neer_dist, c.far_dist, c.turn_speed, c.lock_on, c.re_lock) = (target, 2, 10, 1, 2, 8, 0.5f, true, true);
		}
		else
		{
			var c = obj.AddComponent<chase_amo_script>();
			(c.move_speed, c.max_speed, c.acsel_time, c.neer_dist, c.far_dist, c.turn_speed, c.lock_on, c.re_lock) = (2, 10, 1, 2, 8, 0.5f, true, true);
		}
		return obj;
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void homing_shots_accelerate_turn_to_the_player_drop_the_lock_near_it_and_lock_again_far_away(bool test_script)
	{
		player_move_script player = play.Ready();
		GameObject chaser = Chaser(test_script, player.gameObject);
		System.Func<bool> locked = () => test_script ? chaser.GetComponent<chase_test>().lock_on : chaser.GetComponent<chase_amo_script>().lock_on;
		float nearest = 99;
		int frames = 0;
		// The loop stops as soon as the lock drops or after 600 frames, which is 10 s at 60 frames
		// a second.
		for (; locked() && frames < 600; frames++)
		{
			Host.Frame();
			nearest = System.Math.Min(nearest, Vector3.Distance(chaser.transform.position, player.transform.position));
		}
		Assert.False(locked());
		// The limit is 2.5 rather than the near distance of 2, to allow for one frame's travel.
		Assert.True(nearest < 2.5f, $"nearest {nearest}");
		Assert.True((test_script ? chaser.GetComponent<chase_test>().move_speed : chaser.GetComponent<chase_amo_script>().move_speed) > 5);
		for (frames = 0; !locked() && frames < 600; frames++) Host.Frame();
		Assert.True(locked());
		// The lock returns just past the far distance of 8, so the distance is checked between 8
		// and 9.
		Assert.InRange(Vector3.Distance(chaser.transform.position, player.transform.position), 8, 9);
	}

	[Fact]
	public void a_homing_shot_that_hits_the_player_costs_a_life_and_one_on_the_wave_is_reflected()
	{
		player_move_script player = play.Ready();
		GameObject chaser = Chaser(false, null);
		play.Hit(chaser, player.hit_collider);
		Host.Frame();
		Assert.False(chaser);
		Assert.Equal(1, score.remain_count);
		play.Run(2f);
		chaser = Chaser(false, null);
		// The player is looked up again, since the first one was destroyed by the hit.
		GameObject wave = play.Spawn(play.Get<player_move_script>("player_01").bom_wave);
		Host.Frame();
		play.Hit(chaser, wave);
		Host.Frame();
		Assert.Single(play.All("reflect_amo(Clone)"));
	}

	[Fact]
	public void the_wave_splits_reflected_shots_by_its_size_in_bangaio_mode()
	{
		player_move_script player = play.Ready();
		GameObject wave = play.Spawn(player.bom_wave);
		Host.Frame();
		var size = wave.GetComponent<bomb_wave_script>();
		size.FixWaveSize(30);
		// A wave size of 30 is expected to give a max_wave of 1.35, applied straight to the wave's
		// scale.
		Assert.Equal(1.35f, size.max_wave, 3);
		Assert.Equal(1.35f, wave.transform.localScale.x, 3);
		var reflect = wave.GetComponent<reflect_attack_script>();
		reflect.ReflectAttack(new Vector3(2, 0, 2), true);
		Assert.Single(play.All("reflect_amo(Clone)"));
		reflect.is_bangaio = true;
		size.FixWaveSize(100);
		reflect.ReflectAttack(new Vector3(2, 0, 2), true);
		// Outside bangaio mode, one reflected shot is made. In bangaio mode at size 100, the
		// second reflection adds 20 more, for 21 in all, and one more effect, for 2.
		Assert.Equal(21, play.All("reflect_amo(Clone)").Length);
		Assert.Equal(2, play.All("ref_efc(Clone)").Length);
	}

	[Theory]
	[InlineData(1f, 1)]
	[InlineData(0.001f, -1)]
	public void a_reflected_shot_locks_onto_the_nearest_enemy_shot_but_not_blue_ones_while_time_stops(float time_scale, int side)
	{
		player_move_script player = play.Ready();
		// The blue target sits at x 4 and the red one at x -8, farther away, so the side the shot
		// ends on shows which one it chased.
		scenes.Make("blue_target", null, 0, "BLUE").transform.position = new Vector3(4, 0, 0);
		scenes.Make("red_target", null, 0, "RED").transform.position = new Vector3(-8, 0, 0);
		// A stationary player shot at x 1 stays in the scene during the run.
		play.Spawn(player.red_amo, 1, 0).GetComponent<player_amo_script>().move_speed = 0;
		var reflect = player.bom_wave.GetComponent<reflect_attack_script>();
		GameObject shot = play.Spawn(reflect.red_amo);
		// A start_delay of 0 lets the shot steer from its first frame.
		shot.GetComponent<reflect_amo_script>().start_delay = 0;
		Time.timeScale = time_scale;
		play.Run(0.4f);
		Assert.Equal(side, System.Math.Sign(shot.transform.position.x));
	}

	[Fact]
	public void a_reflected_shot_damages_what_it_hits_and_the_effects_grow_and_vanish()
	{
		player_move_script player = play.Ready();
		var reflect = player.bom_wave.GetComponent<reflect_attack_script>();
		GameObject shot = play.Spawn(reflect.blue_amo);
		var enemy = Enemy(false, "NON", new Vector3(0, 0, 8), Vector3.zero);
		play.Hit(shot, enemy.transform.Find("hit").gameObject);
		Host.Frame();
		// One reflected hit is expected to take the enemy's hp down to 1.
		Assert.Equal(1, enemy.my_hp);
		Assert.False(shot);

		GameObject efc = play.Spawn(reflect.amo_effect);
		GameObject mask = play.Spawn(player.rev_mask_obj);
		// At this time scale, the effect still grows and disappears between 0.4 and 0.55 s. The
		// mask is removed only on the first frame after the time scale is back to 1.
		Time.timeScale = 0.001f;
		play.Run(0.2f);
		Assert.True(efc.transform.localScale.x > 1);
		Assert.InRange(mask.transform.localScale.x, 5, 30);
		play.Run(0.2f);
		Assert.True(efc);
		play.Run(0.15f);
		Assert.False(efc);
		Assert.True(mask);
		Time.timeScale = 1;
		Host.Frame();
		Assert.False(mask);
	}

	/// <summary>
	/// Reads the name of the clip that combo icon i is playing.
	/// </summary>
	static string Icon(int i) => combo.combo_icon[i].GetComponent<td_clip_manager>().now_plaing_clip.name;

	[Fact]
	public void three_shots_down_then_the_opposite_colours_make_a_combo()
	{
		// Loading stage_01 builds the combo counter, and the next frame runs Start.
		play.Load("stage_01");
		Host.Frame();
		foreach (string c in new[] { "BLUE", "BLUE", "RED" }) combo.ComboCheck(c);
		// After BLUE, BLUE, RED, icon 2 shows the red hit and icon 5 asks for blue next.
		Assert.Equal(("c_hit_red", "c_next_blue"), (Icon(2), Icon(5)));
		foreach (string c in new[] { "RED", "RED", "BLUE" }) combo.ComboCheck(c);
		// The opposite run completes a combo: the bonus is 1.2, the timer is 10 s, max_combo is 1,
		// and combo_count is back to 0.
		Assert.Equal((1.2f, 10f, 1, 0), (combo.now_bonus, combo.time_limit, combo.max_combo, combo.combo_count));
		Assert.Equal(("c_succes_blue", "c_succes_red"), (Icon(0), Icon(3)));
		Assert.True(combo.audio.isPlaying);
		Host.Frame();
		// The bonus text is expected to show the new bonus only after the next frame.
		Assert.Equal("x 1.2", combo.bonus_text.text);
	}

	[Fact]
	public void a_wrong_colour_the_timer_or_a_reset_end_the_combo()
	{
		play.Load("stage_01");
		Host.Frame();
		foreach (string c in new[] { "BLUE", "BLUE", "RED", "RED", "BLUE" }) combo.ComboCheck(c);
		// The fifth colour breaks the pattern, and the check starts over from it, so the count is
		// 1 with BLUE first.
		Assert.Equal((1, "BLUE"), (combo.combo_count, combo.shotdown_color[0]));
		Assert.Equal(("c_hit_blue", "c_white", "c_next_red"), (Icon(0), Icon(1), Icon(3)));
		foreach (string c in new[] { "BLUE", "RED", "RED", "RED", "BLUE", "BLUE" }) combo.ComboCheck(c);
		Assert.Equal(1.2f, combo.now_bonus);
		// Just over the 10 s combo timer, the bonus falls back to 1 and the timer to 0.
		play.Run(10.1f);
		Assert.Equal((1f, 0f), (combo.now_bonus, combo.time_limit));
		foreach (string c in new[] { "RED", "RED", "BLUE", "BLUE", "BLUE", "RED" }) combo.ComboCheck(c);
		combo.ComboCheck("BLUE");
		combo.CntReset();
		Assert.Equal((1f, 0, "c_white"), (combo.now_bonus, combo.combo_count, Icon(0)));
		// CntReset clears the bonus, the count and the icons, but max_combo keeps its 1.
		Assert.Equal(1, combo.max_combo);
	}
}
