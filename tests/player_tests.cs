/*
 * Drives the player ship through the play helpers: each test loads the first stage, holds buttons
 * or axes on Input, steps frames at 60 a second, and reads back the ship's fields, the two bomb
 * gauges and the clones it spawned. The ship and gauges are found by name on every access, so they
 * follow the current load and a respawned ship. Frame counts come from play.Run rounding seconds,
 * so asserts on timing use ranges or tolerances.
 */
using UnityEngine;
using Xunit;

// The player ship and its bullets.
public class player_tests
{
	static player_move_script player => play.Get<player_move_script>("player_01");
	static circlr_gauge_script inside => play.Get<circlr_gauge_script>("bom_pow_circle/circle_inside");
	static circlr_gauge_script outside => play.Get<circlr_gauge_script>("bom_pow_circle/circle_outside");

	/// <summary>
	/// Both buttons stay down across frames until set again, unlike play.Press, which releases
	/// after one frame.
	/// </summary>
	static void Hold(bool fire1, bool fire2)
	{
		Input.SetButton("Fire1", fire1);
		Input.SetButton("Fire2", fire2);
	}

	[Fact]
	public void the_ship_moves_inside_the_bounds_and_Fire1_shoots_one_blue_shot_then_pairs()
	{
		play.Ready();
		Input.SetAxis("Horizontal", 1);
		play.Run(0.3f);
		// Sideways input tilts the body; only its z angle is checked, not the sign.
		Assert.NotEqual(0, player.main_body.eulerAngles.z);
		play.Run(2f);
		// After 2.3 seconds of holding right, x must sit between 9.1 and 9.4, so the ship stops at
		// the bound instead of drifting on.
		Assert.InRange(player.transform.position.x, 9.1f, 9.4f);
		Input.SetAxis("Horizontal", 0);
		Input.SetAxis("Vertical", -1);
		play.Run(3f);
		Assert.InRange(player.transform.position.z, -11.8f, -11.5f);
		Input.SetAxis("Vertical", 0);

		Hold(true, false);
		// The first frame of Fire1 gives one shot; 0.12 seconds is 7 more frames, by which a pair
		// has been added, making 3.
		Host.Frame();
		Assert.Single(play.All("blue_amo(Clone)"));
		play.Run(0.12f);
		Assert.Equal(3, play.All("blue_amo(Clone)").Length);
		Assert.NotEmpty(play.All("m_flash_blue(Clone)"));
	}

	[Fact]
	public void Fire2_shoots_red_bangaio_mode_its_own_shots_and_cant_shot_none()
	{
		play.Ready();
		Hold(false, true);
		play.Run(0.15f);
		// 0.15 seconds is 9 frames, in which Fire2 makes three red shots.
		Assert.Equal(3, play.All("red_amo(Clone)").Length);
		Hold(false, false);
		Host.Frame();
		// With bangaio_mode set, Fire1 makes ban_blue_amo clones instead, two in the same 9
		// frames.
		player.bangaio_mode = true;
		Hold(true, false);
		play.Run(0.15f);
		Assert.Equal(2, play.All("ban_blue_amo(Clone)").Length);
		Hold(false, false);
		Host.Frame();
		player.cant_shot = true;
		Hold(false, true);
		play.Run(0.3f);
		Assert.Empty(play.All("ban_red_amo(Clone)"));
	}

	[Fact]
	public void the_reload_runs_faster_with_the_combo_bonus_and_fills_the_outer_gauge()
	{
		play.Ready();
		float left = player.reload_rimit;
		play.Get<combo_count_script>("gui_camera/combo_counter").now_bonus = 2;
		play.Run(1f);
		// At now_bonus 2 one second takes 4 off reload_rimit.
		Assert.Equal(left - 4, player.reload_rimit, 1);
		// The outer gauge is 100 minus ten times what is left; 6 left gives 40.
		Assert.Equal(100 - player.reload_rimit * 10, outside.gauge_value, 1);
		play.Run(6f);
		Assert.True(player.bom_stanby);
		Assert.Equal(100, outside.gauge_value);
	}

	[Fact]
	public void a_full_charge_stops_time_with_the_mask_until_the_bomb_ends()
	{
		play.Ready();
		// An empty reload lets charging start at once when both buttons are held.
		player.reload_rimit = 0;
		Hold(true, true);
		play.Run(0.5f);
		Assert.InRange(inside.gauge_value, 30, 60);
		Assert.NotNull(GameObject.Find("player_01/bom_chrge(Clone)"));
		play.Run(2.5f);
		// After three seconds of holding, bom_enegi is capped at 100.
		Assert.Equal(100, player.bom_enegi);
		Hold(false, false);
		Host.Frame();
		// Releasing a full charge nearly stops time, gives the largest wave of 4.5 and brings the
		// mask.
		Assert.Equal(0.001f, Time.timeScale);
		Assert.Equal(4.5f, GameObject.Find("bom_wave(Clone)").GetComponent<bomb_wave_script>().max_wave);
		Assert.NotNull(GameObject.Find("rev_mask(Clone)"));
		Assert.Same(player.red_tex, player.player_mat.mainTexture);
		// 306 frames later time runs again, the wave is gone and the reload has refilled to near
		// 10.
		play.Run(5.1f);
		Assert.Equal(1, Time.timeScale);
		Assert.Same(player.blue_tex, player.player_mat.mainTexture);
		Assert.Null(GameObject.Find("bom_wave(Clone)"));
		Assert.InRange(player.reload_rimit, 9.5f, 10);
		Assert.False(player.is_boming || player.bom_stanby);
	}

	[Fact]
	public void a_partial_charge_slows_time_by_the_charge_and_protect_mode_fires_from_the_reload()
	{
		play.Ready();
		player.reload_rimit = 0;
		Hold(true, true);
		play.Run(1f);
		float charge = player.bom_enegi;
		Hold(false, false);
		Host.Frame();
		// A partial charge scales both effects: a charge of 40 gives timeScale 0.6, max_wave 1.8,
		// and after three seconds a reload between 3.5 and 4.
		Assert.Equal((100 - charge) / 100, Time.timeScale, 3);
		Assert.Equal(charge / 100 * 4.5f, GameObject.Find("bom_wave(Clone)").GetComponent<bomb_wave_script>().max_wave, 3);
		Assert.Null(GameObject.Find("rev_mask(Clone)"));
		play.Run(3f);
		Assert.Equal(1, Time.timeScale);
		Assert.InRange(player.reload_rimit, 10 * charge / 100 - 0.5f, 10 * charge / 100);

		// In protect mode the charge comes from the reload: with 5 of 10 left, one frame of
		// holding both buttons halves time and puts the inner gauge between 45 and 50.
		player.prot_mode = true;
		player.reload_rimit = 5;
		Hold(true, true);
		Host.Frame();
		Assert.Equal(0.5f, Time.timeScale, 3);
		Assert.InRange(inside.gauge_value, 45, 50);
	}

	[Fact]
	public void summon_mode_sends_an_enemy_toward_the_boss()
	{
		play.Ready();
		scenes.Make("boss", null, 0, "BOSS").transform.position = player.transform.position + new Vector3(10, 0, 0);
		player.enemy_samon = true;
		player.cant_shot = true;
		play.Press("Fire1");
		GameObject summoned = GameObject.Find("enemy_blue(Clone)");
		var move = summoned.GetComponent<enemy_move_script>();
		Assert.Equal("STRAIGHT", move.move_mode);
		// The boss lies 10 units along +x, and the summoned enemy's action_value.x is 90.
		Assert.Equal(90, move.action_value.x, 0);
		play.Press("Fire2");
		Assert.NotNull(GameObject.Find("enemy_red(Clone)"));
	}

	[Fact]
	public void a_death_resets_the_gauges_and_combo_counts_and_leaves_the_explosion_but_not_while_invulnerable()
	{
		play.Load("stage_01");
		play.Run(1f);
		// Straight after the load the ship is still invulnerable, so this death leaves it in
		// place.
		player.ImDeth();
		Host.Frame();
		Assert.NotNull(GameObject.Find("player_01"));
		play.Run(2f);
		var combo = play.Get<combo_count_script>("gui_camera/combo_counter");
		combo.now_bonus = 1.4f;
		inside.gauge_value = 50;
		// Once invulnerability is over, the gauges and combo bonus are reset in the same call; the
		// ship itself goes only on the next frame.
		player.ImDeth();
		Assert.Equal((0f, 0f, 1f), (inside.gauge_value, outside.gauge_value, combo.now_bonus));
		Host.Frame();
		Assert.Null(GameObject.Find("player_01"));
		Assert.NotNull(GameObject.Find("dead_fire(Clone)"));
		Assert.Equal(1, play.Get<scoer_count_script>("game_master").remain_count);
	}

	[Fact]
	public void shots_fly_blue_in_scaled_time_and_red_in_real_time_and_damage_what_they_hit()
	{
		play.Ready();
		// At half time scale the blue shot covers 3 units in 12 frames and the red 6, so both fly
		// 30 units a second, blue in scaled time and red in real time.
		Time.timeScale = 0.5f;
		GameObject blue = play.Spawn(player.blue_amo), red = play.Spawn(player.red_amo);
		play.Run(0.2f);
		Assert.Equal(3f, blue.transform.position.z, 1);
		Assert.Equal(6f, red.transform.position.z, 1);
		GameObject enemy = play.Spawn(scenes.Enemy(false), 0, 5);
		play.Hit(blue, enemy.transform.Find("hit").gameObject);
		Host.Frame();
		Assert.Equal(2, enemy.GetComponent<enemy_move_script>().my_hp);
		// A destroyed Unity object compares as false.
		Assert.False(blue);
		Assert.NotEmpty(play.All("hit_effect(Clone)"));
	}

	[Fact]
	public void hits_by_layer_boss_parts_stopped_time_and_walls()
	{
		play.Ready();
		GameObject part = scenes.Make("arm", null, 13);
		part.AddComponent<boss_hit_script>().my_hp = 5;
		GameObject shot = play.Spawn(player.red_amo);
		// On layer 13 the red shot takes one hp off in the same call, without waiting for a frame.
		play.Hit(shot, part);
		Assert.Equal(4, part.GetComponent<boss_hit_script>().my_hp);
		part.layer = 12;
		Time.timeScale = 0.001f;
		shot = play.Spawn(player.blue_amo);
		play.Hit(shot, part);
		// On layer 12 with time stopped the blue shot does no damage.
		Assert.Equal(4, part.GetComponent<boss_hit_script>().my_hp);
		Time.timeScale = 1;
		// Layers 15 and 0 both remove the shot by the next frame.
		foreach (int wall in new[] { 15, 0 })
		{
			shot = play.Spawn(player.blue_amo);
			play.Hit(shot, scenes.Make("wall", null, wall));
			Host.Frame();
			Assert.False(shot);
		}
	}
}
