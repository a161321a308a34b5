/*
 * Tests the title scene through the play and Host helpers, which load scenes, advance frames or
 * seconds, press keys and fetch components by object name. The save tests write typed values,
 * reload the scene and read them back through LoadDeta, which returns false for an absent name.
 * The title and menu tests follow screen_no from the logo to the title, the menu and the sub
 * screens. Most menu tests enter through OpenMenu. The record tests seed save data with play.Saved
 * and check the texts and unlocks the title derives from it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Save data, screenshots, title, menu and records.
public class title_tests
{
	/// <summary>
	/// An expression-bodied property, so every access calls play.Get again instead of keeping the
	/// instance found before a reload.
	/// </summary>
	static save_load_script save => play.Get<save_load_script>("seva_load_master");

	[Fact]
	public void a_new_save_script_on_the_same_file_reads_back_what_an_earlier_one_saved()
	{
		play.Load("main_title");
		Host.Frame();
		Assert.True(save.is_activ);
		Assert.True(save.SaveInt("HEIGHT_SCOER", 1200));
		Assert.True(save.SaveFloat("BOSS_TIME", 42.5f));
		Assert.True(save.SaveString("NAME", "pw"));
		// "end-of-int" is one of the reserved names refused in the next test, so false is expected
		// here.
		Assert.False(save.SaveInt("end-of-int", 1));

		Application.LoadLevel("main_title");
		// Opening the file with FileShare.None throws while another handle is open, so this
		// passing shows the first script no longer holds the file.
		using (new FileStream(Application.dataPath + "/" + save.file_name, FileMode.Open, FileAccess.ReadWrite, FileShare.None)) { }
		Host.Frame();
		Assert.Equal(1200, save.LoadDeta("HEIGHT_SCOER"));
		Assert.Equal(42.5f, save.LoadDeta("BOSS_TIME"));
		Assert.Equal("pw", save.LoadDeta("NAME"));
	}

	[Fact]
	public void saves_overwrite_and_refuse_bad_names_and_other_types_and_deletes_remove()
	{
		play.Load("main_title");
		Host.Frame();
		// A missing name reads as false, the same value used below to show that deleted entries
		// are gone.
		Assert.Equal(false, save.LoadDeta("NONE"));
		Assert.True(save.SaveInt("A", 1));
		Assert.True(save.SaveInt("A", 2));
		Assert.Equal(2, save.LoadDeta("A"));
		Assert.True(save.SaveFloat("F", 1.5f));
		Assert.True(save.SaveString("S", "x"));
		// While a name exists it keeps its first type: "A" holds an int, so float and string saves
		// under it are refused, and "F" and "S" refuse ints.
		Assert.False(save.SaveFloat("A", 1f));
		Assert.False(save.SaveString("A", "1"));
		Assert.False(save.SaveInt("F", 1));
		Assert.False(save.SaveInt("S", 1));
		foreach (string bad in new[] { "", "start-of-file", "end-of-int", "end-of-float", "end-of-string", "end-of-file" })
		{
			Assert.False(save.SaveInt(bad, 1));
			Assert.False(save.SaveFloat(bad, 1));
			Assert.False(save.SaveString(bad, "1"));
		}
		save.DeleteInt("A");
		save.DeleteFloat("F");
		save.DeleteString("S");
		// Deleting a name that was never saved must not throw.
		save.DeleteInt("ABSENT");
		Assert.Equal(false, save.LoadDeta("A"));
		Assert.Equal(false, save.LoadDeta("F"));
		Assert.Equal(false, save.LoadDeta("S"));
		// Once DeleteInt has removed "A", the name is free again and takes a float.
		Assert.True(save.SaveFloat("A", 3f));

		// The reload reads the file from the data folder, so the float 3 and the removal of F must
		// both have been written to disk.
		play.Load("main_title", Application.dataPath);
		Host.Frame();
		Assert.Equal(3f, save.LoadDeta("A"));
		Assert.Equal(false, save.LoadDeta("F"));
	}

	[Fact]
	public void a_screenshot_is_saved_under_the_data_folder_and_loaded_at_the_screen_size()
	{
		play.Load("main_title");
		Host.Frame();
		Texture2D shot = save.SaveScreenShot("shot.png");
		Assert.True(File.Exists(Path.Combine(Application.dataPath, "shot.png")));
		Assert.Equal((Screen.width, Screen.height), (shot.width, shot.height));
		// The loaded width is 1088, the screen width the title test asserts for the 1088x680
		// screen.
		Assert.Equal(1088, save.LoadScreenShot("shot.png").width);
	}

	[Fact]
	public void the_logo_fades_in_holds_and_out_then_the_title_and_a_key_opens_the_menu()
	{
		play.Load("main_title");
		var title = play.Get<main_title_script>("title_master");
		// At 0.5 s the logo alpha is between 0.3 and 0.7, and the camera sits at x -20 over the
		// logo.
		play.Run(0.5f);
		float half = title.zenrizo_rogo_mat.color.a;
		Assert.InRange(half, 0.3f, 0.7f);
		Assert.Equal(-20, title.main_camera.transform.position.x);
		Assert.Equal((1088, 680), (Screen.width, Screen.height));
		// At 1.5 s the logo is fully opaque, at 2.3 s its alpha is back between 0.5 and 0.9, and
		// at 3.6 s the title (screen 1) is shown at camera x 0 with music.
		play.Run(1f);
		Assert.Equal(1f, title.zenrizo_rogo_mat.color.a);
		play.Run(0.8f);
		Assert.InRange(title.zenrizo_rogo_mat.color.a, 0.5f, 0.9f);
		play.Run(1.3f);
		Assert.Equal(1, title.screen_no);
		Assert.Equal(0, title.main_camera.transform.position.x);
		Assert.Equal(CameraClearFlags.Skybox, title.bg_camera.clearFlags);
		Assert.True(title.main_camera.audio.isPlaying);

		// The key sets screen_no to 10 and hides text_0 at once; only the next frame reaches
		// screen 2 with menu selection on.
		play.Press("space");
		Assert.Equal(10, title.screen_no);
		Assert.False(title.text_0.renderer.enabled);
		Host.Frame();
		Assert.Equal(2, title.screen_no);
		Assert.True(play.Get<select_menu_script>("menu_btn").selest_active);
	}

	// Opens the menu by the title's own steps: a key skips the logo, another opens the menu.
	static select_menu_script OpenMenu(params int[] unlocked)
	{
		play.Load("main_title");
		var menu = play.Get<select_menu_script>("menu_btn");
		// The unlocks are set before any key press, ahead of the menu opening.
		foreach (int i in unlocked) menu.active_btm[i] = true;
		play.Press("space");
		play.Run(1.6f);
		Assert.Equal(1, play.Get<main_title_script>("title_master").screen_no);
		play.Press("space");
		Host.Frame();
		return menu;
	}

	[Fact]
	public void a_key_skips_the_logo_and_returns_from_a_sub_screen()
	{
		var menu = OpenMenu();
		var title = play.Get<main_title_script>("title_master");
		Assert.Equal(2, title.screen_no);
		menu.gameObject.SendMessage("SerchName", "record_btn");
		play.Press("Fire1");
		play.Run(0.2f);
		Assert.Equal((3, 40f), (title.screen_no, title.main_camera.transform.position.x));
		Assert.False(menu.selest_active);
		play.Press("space");
		play.Run(0.2f);
		Assert.Equal((2, 0f), (title.screen_no, title.main_camera.transform.position.x));
		Assert.True(menu.selest_active);
	}

	/// <summary>
	/// Holds the axis for one frame and then returns it to zero for one frame, which counts as one
	/// step per call.
	/// </summary>
	static void Axis(float value)
	{
		Input.SetAxis("Vertical", value);
		Host.Frame();
		Input.SetAxis("Vertical", 0);
		Host.Frame();
	}

	[Fact]
	public void the_highlight_moves_over_the_visible_buttons_with_wrap_around()
	{
		var menu = OpenMenu(4);
		Assert.Equal(new[] { true, true, true, false, true }, menu.bottom_obj.Select(b => b.activeSelf));
		// The visible buttons are 0, 1, 2 and 4, and selected_no counts positions among them:
		// moving up from 0 wraps to 3, which lights bottom_obj[4].
		Axis(1);
		Assert.Equal(3, menu.selected_no);
		Assert.Equal(menu.active_color, menu.bottom_obj[4].renderer.material.color);
		Assert.Equal(Color.white, menu.bottom_obj[0].renderer.material.color);
		Axis(-1);
		Assert.Equal(0, menu.selected_no);
		Axis(-1);
		Assert.Equal(1, menu.selected_no);
		Assert.Equal(menu.active_color, menu.bottom_obj[1].renderer.material.color);
		// Hovering selects the button and plays the "select" clip.
		menu.bottom_obj[2].SendMessage("OnMouseEnter");
		Assert.Equal(2, menu.selected_no);
		Assert.Equal("select", menu.audio.clip.name);
	}

	[Theory]
	[InlineData("start_btn", null)]
	[InlineData("protect_btn", "PROT_MODE")]
	[InlineData("bangaio_btn", "BAN_MODE")]
	public void Fire1_starts_the_stage_in_the_mode_the_button_shows(string button, string mode)
	{
		// protect_btn also needs index 3 unlocked; unlocking 4 twice only sets the same flag
		// again.
		var menu = OpenMenu(4, button == "protect_btn" ? 3 : 4);
		menu.bottom_obj.First(b => b.name == button).SendMessage("OnMouseEnter");
		play.Press("Fire1");
		Assert.Equal("click", menu.audio.clip.name);
		play.Run(0.2f);
		Assert.Equal("stage_01", Application.loadedLevelName);
		play.Run(0.1f);
		// In the stage scene the save object is named save_load_master. The flag for the chosen
		// mode reads 1, and start_btn leaves both at 0.
		var stage_save = play.Get<save_load_script>("save_load_master");
		foreach (string flag in new[] { "PROT_MODE", "BAN_MODE" })
			Assert.Equal(flag == mode ? 1 : 0, stage_save.LoadDeta(flag));
	}

	[Fact]
	public void credits_move_the_camera_and_a_link_opens_its_address_only_when_set()
	{
		var menu = OpenMenu();
		menu.gameObject.SendMessage("SerchName", "credit_btn");
		play.Press("Fire1");
		play.Run(0.2f);
		Assert.Equal(20, menu.main_camera.transform.position.x);
		var link = play.Get<menu_click_script>("credit_link");
		// With go_braus false a click opens no address; once it is set to true, the same click
		// opens one.
		link.go_braus = false;
		link.gameObject.SendMessage("OnMouseDown");
		Assert.Null(Application.openedURL);
		link.go_braus = true;
		link.gameObject.SendMessage("OnMouseDown");
		Assert.Equal("http://localhost/pw", Application.openedURL);
	}

	[Fact]
	public void a_first_run_writes_the_default_records_and_shows_them()
	{
		play.Load("main_title");
		play.Run(0.1f);
		var view = play.Get<record_view_script>("record_view");
		// An empty data folder gets default records on load, and ADD_PW is still unset.
		Assert.Equal(new[] { "1000点", "1回", "100秒", "0回" }, new[] { view.height_scre.text, view.max_combo.text, view.min_boss.text, view.play_count.text });
		Assert.Equal(1000, save.LoadDeta("HEIGHT_SCOER"));
		Assert.Equal(0, save.LoadDeta("GAME_CLER"));
		Assert.Equal(false, save.LoadDeta("ADD_PW"));
	}

	[Fact]
	public void ten_plays_and_a_clear_unlock_the_modes_and_give_extra_lives()
	{
		// Ten plays and one clear unlock buttons 3 and 4 and set ADD_PW to 2, while the title
		// resets both mode flags to 0.
		string folder = play.Saved(("PLAY_COUNT", 10), ("GAME_CLER", 1), ("HEIGHT_SCOER", 5000), ("PROT_MODE", 1), ("BAN_MODE", 1));
		play.Load("main_title", folder);
		play.Run(0.1f);
		var view = play.Get<record_view_script>("record_view");
		Assert.Equal(("5000点", "10回"), (view.height_scre.text, view.play_count.text));
		var menu = play.Get<select_menu_script>("menu_btn");
		Assert.True(menu.active_btm[3] && menu.active_btm[4]);
		Assert.Equal(2, save.LoadDeta("ADD_PW"));
		Assert.Equal((0, 0), (save.LoadDeta("PROT_MODE"), save.LoadDeta("BAN_MODE")));
	}
}
