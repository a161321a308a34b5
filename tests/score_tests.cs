/*
 * Checks lives, records, the two stage reports and game over against the loaded first stage.
 * play.Saved writes values through the title's save script and returns its data folder, which the
 * following Load reuses so the stage starts from them. The score, ship and save script are found
 * by name on every access, so they follow reloads and the ship's return. Report tests build their
 * report objects by hand and add the report script last.
 */
using UnityEngine;
using Xunit;

// Score and lives, reports and game over.
public class score_tests
{
	static scoer_count_script score => play.Get<scoer_count_script>("game_master");
	static player_move_script player => play.Get<player_move_script>("player_01");
	static save_load_script save => play.Get<save_load_script>("save_load_master");

	[Fact]
	public void extra_lives_and_modes_come_from_the_save_and_a_death_costs_a_life_until_the_ship_returns()
	{
		// ADD_PW 1 gives three lives on the display, and the two mode flags carry over to the
		// ship.
		play.Load("stage_01", play.Saved(("ADD_PW", 1), ("BAN_MODE", 1), ("PROT_MODE", 1)));
		play.Run(0.1f);
		Assert.Equal("x3", score.remain_text.text);
		Assert.True(player.bangaio_mode && player.prot_mode);
		play.Run(3f);
		Assert.False(player.is_imotal);
		player.ImDeth();
		Host.Frame();
		Assert.Null(GameObject.Find("player_01"));
		// The life is taken as soon as the ship is gone, before it returns.
		Assert.Equal("x2", score.remain_text.text);
		// 1.1 seconds later the ship is back with both modes kept and the regeneration flag
		// cleared.
		play.Run(1.1f);
		Assert.True(player.game_play_active && player.bangaio_mode && player.prot_mode);
		Assert.False(score.now_regene);
	}

	[Fact]
	public void a_second_death_within_a_second_costs_nothing()
	{
		play.Load("stage_01");
		play.Run(2f);
		// The first call takes a life; the call 30 frames later takes none; the call 36 frames
		// after that, 66 after the first, takes the next.
		score.DeadPlayer();
		play.Run(0.5f);
		score.DeadPlayer();
		Assert.Equal(1, score.remain_count);
		play.Run(0.6f);
		score.DeadPlayer();
		Assert.Equal(0, score.remain_count);
	}

	[Fact]
	public void the_last_death_saves_only_better_records_counts_the_play_and_shows_the_sign()
	{
		play.Load("stage_01", play.Saved(("HEIGHT_SCOER", 5000), ("MAX_COMBO", 3), ("PLAY_COUNT", 4)));
		play.Run(3f);
		var combo = play.Get<combo_count_script>("gui_camera/combo_counter");
		// With no lives left this death is the last and ends the game.
		score.remain_count = 0;
		score.scoer_point = 6000;
		player.ImDeth();
		Host.Frame();
		Assert.False(score.GetComponent<enemy_schedule_script>().play_game);
		Assert.NotNull(GameObject.Find("gameover_sign(Clone)"));
		// 6000 beats the saved 5000, combo 3 only equals the saved 3, and the play count goes from
		// 4 to 5.
		Assert.Equal((6000, 3, 5), (save.LoadDeta("HEIGHT_SCOER"), save.LoadDeta("MAX_COMBO"), save.LoadDeta("PLAY_COUNT")));
		score.scoer_point = 100;
		combo.max_combo = 7;
		// A second game over saves combo 7 and counts the play again, but keeps 6000 over 100.
		score.GameOver();
		Assert.Equal((6000, 7, 6), (save.LoadDeta("HEIGHT_SCOER"), save.LoadDeta("MAX_COMBO"), save.LoadDeta("PLAY_COUNT")));
	}

	[Fact]
	public void a_bonus_figure_replaces_the_one_before_it()
	{
		play.Load("stage_01");
		play.Run(0.1f);
		var at = new Vector3(2, 0, 5);
		// With a third argument of 0 the figure is named from the kind and the position, otherwise
		// from the kind and that value; a later figure with the same position or value removes the
		// earlier one.
		score.OnBonusEffect(0, at, 0);
		score.OnBonusEffect(1, at, 0);
		score.OnBonusEffect(0, at, 7);
		Host.Frame();
		Assert.Null(GameObject.Find("0_2_5"));
		Assert.NotNull(GameObject.Find("1_2_5"));
		Assert.NotNull(GameObject.Find("0_7"));
		score.OnBonusEffect(1, at, 7);
		Host.Frame();
		Assert.Null(GameObject.Find("0_7"));
		Assert.NotNull(GameObject.Find("1_7"));
	}

	/// <summary>
	/// Report parts start hidden so the test can see the report reveal them in turn.
	/// </summary>
	static GameObject Shown(string name, GameObject report)
	{
		GameObject obj = scenes.Make(name, report);
		obj.SetActive(false);
		return obj;
	}

	[Fact]
	public void the_boss_report_adds_the_destruction_rate_and_time_bonuses_then_leaves()
	{
		play.Load("stage_01");
		play.Run(0.1f);
		scenes.Make("time_limit");
		GameObject report = scenes.Make("report");
		report.AddComponent<AudioSource>();
		var r = report.AddComponent<report_01_script>();
		(r.obj_01, r.obj_02, r.obj_03, r.obj_04) = (Shown("o1", report), Shown("o2", report), Shown("o3", report), Shown("o4", report));
		(r.text_02, r.text_03, r.text_04) = (scenes.Text("t2", report), scenes.Text("t3", report), scenes.Text("t4", report));
		r.dest_rate = 3.5f;
		r.dest_time = 20.7f;
		score.scoer_point = 1000;
		play.Run(0.1f);
		Assert.True(r.obj_01.activeSelf && !r.obj_02.activeSelf);
		play.Run(0.7f);
		Assert.Equal("50％", r.text_02.text);
		play.Run(0.7f);
		// 1000 plus the 25000 shown gives 26000, and the next 10000 gives 36000.
		Assert.Equal(("25000", 26000), (r.text_03.text, score.scoer_point));
		play.Run(0.7f);
		Assert.Equal(("10000", 36000), (r.text_04.text, score.scoer_point));
		// After 5.5 more seconds the report and the time limit are gone and the score is
		// unchanged, so each bonus was added once.
		play.Run(5.5f);
		Assert.Null(GameObject.Find("report"));
		Assert.Null(GameObject.Find("time_limit"));
		Assert.Equal(36000, score.scoer_point);
	}

	[Fact]
	public void the_clear_report_adds_the_lives_bonus_and_saves_the_clear_and_records()
	{
		play.Load("stage_01", play.Saved(("HEIGHT_SCOER", 5000), ("MAX_COMBO", 9), ("PLAY_COUNT", 2)));
		play.Run(0.1f);
		GameObject report = scenes.Make("report");
		report.AddComponent<AudioSource>();
		var r = report.AddComponent<report_02_script>();
		(r.obj_01, r.obj_02, r.text_02) = (Shown("o1", report), Shown("o2", report), scenes.Text("t2", report));
		score.scoer_point = 1000;
		play.Run(1f);
		// The text shows two lives at 20000 each, added to the 1000 already scored.
		Assert.Equal(("2 × 20000 = 40000", 41000), (r.text_02.text, score.scoer_point));
		play.Run(2.9f);
		// A slow frame: the engine runs several fixed steps in it, and the report's Destroy waits for its end.
		for (int i = 0; i < 8; i++) report.SendMessage("FixedUpdate");
		Host.Frame();
		// The clear is saved, 41000 beats 5000, the play count goes from 2 to 3, and the saved
		// combo 9 is kept.
		Assert.Equal((1, 41000, 3, 9), (save.LoadDeta("GAME_CLER"), save.LoadDeta("HEIGHT_SCOER"), save.LoadDeta("PLAY_COUNT"), save.LoadDeta("MAX_COMBO")));
		Assert.Null(GameObject.Find("report"));
	}

	[Fact]
	public void the_game_over_sign_fades_the_music_and_returns_to_the_title()
	{
		play.Load("stage_01");
		play.Run(0.1f);
		GameObject sign = play.Spawn(score.gameover_sign);
		var bgm = play.Get<AudioSource>("Main Camera/sub_Camera");
		play.Run(0.25f);
		// After 15 frames the music is near half volume.
		Assert.InRange(bgm.volume, 0.4f, 0.6f);
		play.Run(1.5f);
		Assert.True(sign.audio.volume < 1);
		// At 1.75 seconds the stage is still loaded; by 2.05 seconds the title has replaced it.
		Assert.Equal("stage_01", Application.loadedLevelName);
		play.Run(0.3f);
		Assert.Equal("main_title", Application.loadedLevelName);
	}
}
