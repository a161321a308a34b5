// The host's part that Unity's scene files play in the game: builders for the levels main_title and stage_01
// that make the scene objects the scripts look for, with the real components, their field values and prefabs.
// Art is blank placeholder textures and clips. The tests build their scenes with these too.
using UnityEngine;

public static class scenes
{
	/// <summary>
	/// Binds the two level names to their builders; the example calls this once, before it loads
	/// main_title.
	/// </summary>
	public static void Register()
	{
		Host.AddLevel("main_title", MainTitle);
		Host.AddLevel("stage_01", Stage01);
	}

	/// <summary>
	/// Every scene object is made here; the parent is set after construction through
	/// Transform.parent, which keeps the world position.
	/// </summary>
	public static GameObject Make(string name, GameObject parent = null, int layer = 0, string tag = "Untagged")
	{
		var obj = new GameObject(name) { layer = layer, tag = tag };
		if (parent != null) obj.transform.parent = parent.transform;
		return obj;
	}

	/// <summary>
	/// Gives the object a Renderer with a fresh Material of its own, so changing one object's
	/// material leaves the others alone.
	/// </summary>
	public static GameObject Drawn(string name, GameObject parent = null)
	{
		GameObject obj = Make(name, parent);
		obj.AddComponent<Renderer>().sharedMaterial = new Material();
		return obj;
	}

	public static Texture2D Blank() => new Texture2D(64, 64);

	public static AudioClip Sound(string name) => new AudioClip { name = name };

	public static TextMesh Text(string name, GameObject parent) => Make(name, parent).AddComponent<TextMesh>();

	// An effect that removes itself after its time.
	public static GameObject Effect(string name, float seconds = 0.5f)
	{
		// The life_limit_script gets the lifetime, and callers keep whatever Host.Prefab returns
		// as the effect's prefab.
		GameObject obj = Drawn(name);
		obj.AddComponent<life_limit_script>().limit_time = seconds;
		return Host.Prefab(obj);
	}

	public static save_load_script SaveFile(string name)
	{
		save_load_script save = Make(name).AddComponent<save_load_script>();
		// Both levels give their save scripts this same file name; the title's record view and the
		// stage's score script each point at one of them.
		save.file_name = "pw_save.dat";
		return save;
	}

	public static void MainTitle()
	{
		// The title camera carries the title music clip, and both the menu and title scripts get
		// its Camera.
		GameObject main_camera = Make("Main Camera");
		main_camera.AddComponent<Camera>();
		main_camera.AddComponent<AudioSource>().clip = Sound("title_bgm");
		Camera bg_camera = Make("bg_camera").AddComponent<Camera>();
		save_load_script save = SaveFile("seva_load_master");

		GameObject menu = Make("menu_btn");
		menu.AddComponent<AudioSource>();
		select_menu_script select = menu.AddComponent<select_menu_script>();
		// bottom_obj, active_btm and the loop below line up by index: five buttons, of which only
		// the first three are marked active.
		select.bottom_obj = new GameObject[5];
		string[] buttons = { "start_btn", "record_btn", "credit_btn", "protect_btn", "bangaio_btn" };
		for (int i = 0; i < buttons.Length; i++)
		{
			select.bottom_obj[i] = Drawn(buttons[i], menu);
			// Each button's mouseover script points back at the menu object that holds
			// select_menu_script.
			select.bottom_obj[i].AddComponent<mouseover_btm_script>().master_object = menu;
		}
		select.active_btm = new[] { true, true, true, false, false };
		select.active_color = new Color(1, 0.5f, 0);
		select.main_camera = main_camera.camera;
		select.bg_camera = bg_camera;
		select.click_se = Sound("click");
		select.select_se = Sound("select");

		menu_click_script link = Drawn("credit_link").AddComponent<menu_click_script>();
		// The link is not a child of menu_btn, but its master_obj is the menu object.
		link.master_obj = menu;
		link.go_braus = true;
		link.braus_url = "http://localhost/pw";

		GameObject master = Make("title_master");
		master.AddComponent<AudioSource>();
		main_title_script title = master.AddComponent<main_title_script>();
		title.rogo_view_time = new[] { 1f, 1f, 1f, 0.5f };
		title.zenrizo_rogo_mat = new Material();
		title.main_camera = main_camera.camera;
		title.bg_camera = bg_camera;
		// text_0 is given the prompt object and text_1 the menu object built above.
		title.text_0 = Drawn("press_any_key");
		title.text_1 = menu;
		title.click_se = Sound("click");

		GameObject records = Make("record_view");
		record_view_script view = records.AddComponent<record_view_script>();
		view.height_scre = Text("height_scre", records);
		view.max_combo = Text("max_combo", records);
		view.min_boss = Text("min_boss", records);
		view.play_count = Text("play_count", records);
		// These four TextMesh children are the ones Program reads back before and after the round.
		view.save_load_obj = save.gameObject;
	}

	// A player shot; tagged by its colour, as the reflected shots look for them.
	static GameObject PlayerShot(string name, bool is_red)
	{
		GameObject shot = Drawn(name);
		// The colour tag is what the example's per-frame tag searches use to find the shots.
		shot.tag = is_red ? "RED" : "BLUE";
		shot.AddComponent<CharacterController>();
		player_amo_script amo = shot.AddComponent<player_amo_script>();
		amo.move_speed = 30;
		amo.attack_power = 1;
		amo.is_red = is_red;
		amo.hit_effect_obj = Effect("hit_effect", 0.2f);
		shot.AddComponent<life_limit_script>().limit_time = 1.5f;
		shot.GetComponent<life_limit_script>().is_red = is_red;
		return Host.Prefab(shot);
	}

	public static GameObject EnemyShot(bool is_red)
	{
		GameObject shot = Drawn(is_red ? "enemy_amo_red" : "enemy_amo_blue");
		shot.tag = is_red ? "RED" : "BLUE";
		shot.AddComponent<CharacterController>();
		enemy_amo_script amo = shot.AddComponent<enemy_amo_script>();
		amo.move_speed = 8;
		amo.is_red = is_red;
		amo.to_player = true;
		shot.AddComponent<life_limit_script>().limit_time = 4;
		return Host.Prefab(shot);
	}

	static GameObject ReflectShot(bool is_red)
	{
		// Reflected shots stay Untagged, so the example's BLUE and RED searches never collect
		// them, and its collision step never sends them hits.
		GameObject shot = Drawn("reflect_amo");
		shot.AddComponent<CharacterController>();
		reflect_amo_script amo = shot.AddComponent<reflect_amo_script>();
		amo.attack_power = 2;
		amo.hit_effect_obj = Effect("hit_effect", 0.2f);
		amo.move_speed = 5;
		amo.max_speed = 20;
		amo.acsel_time = 0.5f;
		amo.is_red = is_red;
		amo.neer_dist = 1;
		amo.far_dist = 6;
		amo.turn_speed = 0.3f;
		amo.start_delay = 0.05f;
		amo.lock_on = true;
		shot.AddComponent<life_limit_script>().limit_time = 3;
		return Host.Prefab(shot);
	}

	// An enemy: the root moves and is tagged by its colour, the child "hit" is what shots touch (layer 12 or 13).
	public static GameObject Enemy(bool is_red)
	{
		GameObject enemy = Drawn(is_red ? "enemy_red" : "enemy_blue");
		enemy.tag = is_red ? "RED" : "BLUE";
		enemy.AddComponent<CharacterController>();
		// Only the hit child gets the layer; the root stays on layer 0 and carries the colour tag.
		Make("hit", enemy, is_red ? 13 : 12).AddComponent<Collider>();
		enemy_move_script move = enemy.AddComponent<enemy_move_script>();
		move.is_red = is_red;
		move.my_hp = 3;
		move.move_speed = 3;
		move.shotdown_sore = 100;
		move.stotdown_cont = 1;
		move.add_time = 0.1f;
		move.pre_deth_effect = Effect("pre_deth");
		move.destroy_effect = Effect("explosion");
		move.move_mode = "STRAIGHT";
		move.action_value = new Vector3(180, 0, 0);
		move.shot_mode = "VOLLEY";
		move.attack_value = new Vector4(0.8f, 0.4f, 2, 2.5f);
		// Each call builds its own enemy-shot prefab, so every enemy prefab carries a shot of its
		// own colour.
		move.shot_amo = EnemyShot(is_red);
		move.life_limit = 8;
		move.getout_act_speed = 6;
		move.getout_act_vector = 0;
		return Host.Prefab(enemy);
	}

	public static GameObject Player(bool in_play)
	{
		// The root gets layer 8 and the tag Player; the example finds the live player by the name
		// player_01.
		GameObject player = Make("player_01", null, 8, "Player");
		player.AddComponent<CharacterController>();
		player.AddComponent<AudioSource>();
		player_move_script move = player.AddComponent<player_move_script>();
		GameObject body = Drawn("main_body", player);
		move.main_body = body.transform;
		move.wing_lt = Make("wing_lt", body).transform;
		move.wing_lb = Make("wing_lb", body).transform;
		move.wing_rt = Make("wing_rt", body).transform;
		move.wing_rb = Make("wing_rb", body).transform;
		// hit_collider sits on layer 9 and starts inactive, as fier_obj does below, so
		// GameObject.Find sees neither until a script activates it.
		move.hit_collider = Make("hit_collider", player, 9);
		move.hit_collider.AddComponent<Collider>();
		move.hit_collider.SetActive(false);
		move.fier_obj = Drawn("fier_obj", player);
		move.fier_obj.SetActive(false);
		move.imotal_time = 1.5f;
		move.dead_fire = Effect("dead_fire", 1);
		move.player_speed = 10;
		move.blue_amo = PlayerShot("blue_amo", false);
		move.red_amo = PlayerShot("red_amo", true);
		move.ban_blue_amo = PlayerShot("ban_blue_amo", false);
		move.ban_red_amo = PlayerShot("ban_red_amo", true);
		move.m_flash_blue = Effect("m_flash_blue", 0.05f);
		move.m_flash_red = Effect("m_flash_red", 0.05f);
		move.blur_span = 0.1f;
		move.red_span = 0.1f;
		move.reload_rimit = 10;
		// The bomb wave, on layer 16, carries both the scaling script and the reflect script, with
		// one reflected-shot prefab per colour.
		GameObject wave = Drawn("bom_wave");
		wave.layer = 16;
		wave.AddComponent<bomb_wave_script>();
		reflect_attack_script reflect = wave.AddComponent<reflect_attack_script>();
		reflect.blue_amo = ReflectShot(false);
		reflect.red_amo = ReflectShot(true);
		GameObject ref_efc = Drawn("ref_efc");
		ref_efc.AddComponent<ref_efc_script>().life_rimit = 0.5f;
		ref_efc.GetComponent<ref_efc_script>().max_width = 3;
		reflect.amo_effect = Host.Prefab(ref_efc);
		move.bom_wave = Host.Prefab(wave);
		GameObject mask = Drawn("rev_mask");
		mask.AddComponent<rev_mask_script>().max_size = new Vector3(30, 1, 30);
		mask.GetComponent<rev_mask_script>().move_time = 0.5f;
		move.rev_mask_obj = Host.Prefab(mask);
		move.bom_chrge = Host.Prefab(Drawn("bom_chrge"));
		move.player_mat = new Material();
		move.blue_tex = Blank();
		move.red_tex = Blank();
		// The player gets enemy prefabs of both colours too, separate from the ones the stage
		// schedule uses.
		move.blue_enemy = Enemy(false);
		move.red_enemy = Enemy(true);
		// Stage01 passes true for the player it places and false for the one it hands to
		// Host.Prefab as score.player_obj.
		move.game_play_active = in_play;
		return player;
	}

	static void Gauge(string name, GameObject circle)
	{
		GameObject gauge = Drawn(name, circle);
		circlr_gauge_script script = gauge.AddComponent<circlr_gauge_script>();
		script.max_hight = 2;
		// The gauge script is given the very object it sits on.
		script.gauge_obj = gauge;
		script.maxpow_color = new Color(1, 0, 0);
		script.blink_span = 0.2f;
	}

	// A combo icon: a clip manager with one clip for each state the combo counter shows.
	static GameObject ComboIcon(int number, GameObject parent)
	{
		GameObject icon = Make("combo_icon_" + number, parent);
		td_clip_manager manager = icon.AddComponent<td_clip_manager>();
		string[] clips = { "c_white", "c_hit_blue", "c_hit_red", "c_next_red", "c_next_blue", "c_succes_blue", "c_succes_red" };
		manager.has_crips = new GameObject[clips.Length];
		for (int i = 0; i < clips.Length; i++)
		{
			GameObject clip = Drawn(clips[i], icon);
			td_animation_clip anime = clip.AddComponent<td_animation_clip>();
			anime.root_obj = icon;
			// Blank gives a 64 by 64 texture, which 32-pixel cells split 2 by 2, as x_splits and
			// y_splits say; that makes four cells, and there are four frame_seconds entries.
			anime.texture_file = Blank();
			anime.x_splits = anime.y_splits = 2;
			anime.cell_width = anime.cell_height = 32;
			anime.frame_seconds = new[] { 0.1f, 0.1f, 0.1f, 0.1f };
			manager.has_crips[i] = clip;
		}
		// The icon starts on its first clip, c_white.
		manager.now_plaing_clip = manager.has_crips[0];
		return icon;
	}

	public static void Stage01()
	{
		GameObject main_camera = Make("Main Camera");
		main_camera.AddComponent<Camera>();
		GameObject bgm = Make("sub_Camera", main_camera);
		bgm.AddComponent<Camera>();
		bgm.AddComponent<AudioSource>().clip = Sound("stage_bgm");
		// The stage music starts while the level is being built.
		bgm.audio.Play();
		save_load_script save = SaveFile("save_load_master");

		GameObject gui = Make("gui_camera");
		GameObject counter = Make("combo_counter", gui);
		counter.AddComponent<AudioSource>();
		combo_count_script combo = counter.AddComponent<combo_count_script>();
		combo.bonus_text = Text("bonus_text", counter);
		combo.time_limit = 10;
		combo.bar_obj = Drawn("combo_bar", counter);
		combo.combo_icon = new GameObject[6];
		// There are six icons, and shotdown_color is sized to match but left as six nulls.
		for (int i = 0; i < 6; i++) combo.combo_icon[i] = ComboIcon(i, counter);
		combo.shotdown_color = new string[6];
		test_count_script readout = Make("time_scale", gui).AddComponent<test_count_script>();
		readout.timn_scale = Text("timn_scale", readout.gameObject);

		GameObject circle = Make("bom_pow_circle");
		Gauge("circle_inside", circle);
		Gauge("circle_outside", circle);

		// This is the player in play; a second player built below becomes score.player_obj.
		Player(true);

		GameObject master = Make("game_master");
		scoer_count_script score = master.AddComponent<scoer_count_script>();
		score.scoer_text = Text("scoer_text", master);
		score.remain_text = Text("remain_text", master);
		score.remain_count = 2;
		score.bonus_efc = new GameObject[5];
		score.bonus_val = new GameObject[5];
		// bonus_efc and bonus_val are filled in step, five of each; the value effects last 1 s and
		// the others the default 0.5 s.
		for (int i = 0; i < 5; i++)
		{
			score.bonus_efc[i] = Effect("bonus_efc_" + i);
			score.bonus_val[i] = Effect("bonus_val_" + i, 1);
		}
		score.player_obj = Host.Prefab(Player(false));
		score.regene_timer = 1;
		score.save_load_obj = save.gameObject;
		GameObject sign = Drawn("gameover_sign");
		sign.AddComponent<AudioSource>();
		// The game-over sign lasts 2 s; Program keeps running until the level leaves stage_01
		// after the sign appears.
		sign.AddComponent<gameover_sign_script>().time_limit = 2;
		score.gameover_sign = Host.Prefab(sign);

		enemy_schedule_script schedule = master.AddComponent<enemy_schedule_script>();
		schedule.play_game = true;
		// One prefab per colour serves every entry of the schedule.
		GameObject blue = Enemy(false), red = Enemy(true);
		// The colour pattern repeats every six entries: blue, blue, red, red, red, blue.
		bool[] reds = { false, false, true, true, true, false };
		schedule.take_time = new float[30];
		schedule.enemy_obj = new GameObject[30];
		schedule.offset_pos = new Vector3[30];
		for (int i = 0; i < 30; i++)
		{
			// Entries come every 1.2 s starting at 1.5 s, so the last of the 30, i = 29, is at 1.5
			// + 34.8 = 36.3 s.
			schedule.take_time[i] = 1.5f + i * 1.2f;
			schedule.enemy_obj[i] = reds[i % 6] ? red : blue;
			// x cycles between -6 and 6 through (i * 5) % 13: i = 0, 1, 2, 3 give -6, -1, 4, -4. z
			// is 12 for every entry.
			schedule.offset_pos[i] = new Vector3(-6 + (i * 5) % 13, 0, 12);
		}
	}
}
