/*
 * Keeps the score and the remaining-lives count for a play session, shows them on TextMesh labels,
 * and respawns the player after a death. On the first frame that the save object reports active,
 * Update reads saved settings once (extra lives and mode flags) and pushes them onto the current
 * player_01 object. The same flags are then reapplied to every respawned copy. DeadPlayer either
 * uses up a life and starts the respawn countdown that Update runs, or calls GameOver, which stops
 * the enemy schedule and updates the stored high score, play count and max combo. OnBonusEffect
 * spawns hit effects and swaps the previous bonus label for a new one.
 */
using System;
using UnityEngine;

[Serializable]
public class scoer_count_script : MonoBehaviour
{
	public int scoer_point;
	public TextMesh scoer_text;
	public int remain_count;
	public TextMesh remain_text;
	public GameObject[] bonus_efc;
	public GameObject[] bonus_val;
	public GameObject player_obj;
	public float last_dead_time;
	public float regene_timer;
	public float regene_timer_abso;
	public bool now_regene;
	public GameObject gameover_sign;
	public bool first_chek;
	public GameObject save_load_obj;
	public int p_mode;
	public int b_mode;
	public bool cant_shot;
	public bool enemy_samon;

	public virtual void  Start ()
	{
		remain_text.text = "x" + remain_count;
		last_dead_time = Time.realtimeSinceStartup;
		// The inspector-set delay is kept here so the countdown can be restored after each
		// respawn.
		regene_timer_abso = regene_timer;
	}

	public virtual void  Update ()
	{
		// first_chek lets this block run at most once, and only after the save component's
		// is_activ turns true, which may be several frames after Start.
		if (!first_chek && ((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).is_activ)
		{
			int ADD_PW = Convert.ToInt32(((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).LoadDeta("ADD_PW"));
			// ADD_PW adds to the inspector value: with a base of 3 and a saved 2, the label shows
			// "x5".
			remain_count += ADD_PW;
			remain_text.text = "x" + remain_count;
			b_mode = Convert.ToInt32(((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).LoadDeta("BAN_MODE"));
			if (b_mode != 0) ((player_move_script)GameObject.Find("player_01").GetComponent(typeof(player_move_script))).bangaio_mode = true;
			p_mode = Convert.ToInt32(((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).LoadDeta("PROT_MODE"));
			if (p_mode != 0) ((player_move_script)GameObject.Find("player_01").GetComponent(typeof(player_move_script))).prot_mode = true;
			if (cant_shot) ((player_move_script)GameObject.Find("player_01").GetComponent(typeof(player_move_script))).cant_shot = true;
			if (enemy_samon) ((player_move_script)GameObject.Find("player_01").GetComponent(typeof(player_move_script))).enemy_samon = true;
			first_chek = true;
		}
		// The label is rewritten every frame, so other code only needs to change scoer_point.
		scoer_text.text = scoer_point + string.Empty;
		
		if (now_regene) {
			regene_timer -= Time.deltaTime;
			if (regene_timer <= 0) {
				GameObject regene = (GameObject) Instantiate(player_obj, new Vector3(0, 0, -14), transform.rotation);
				// The copy is renamed player_01 so that lookups with GameObject.Find by that name
				// still reach it.
				regene.name = "player_01";
				((player_move_script)regene.GetComponent(typeof(player_move_script))).game_play_active = true;
				if (p_mode != 0) ((player_move_script)regene.GetComponent(typeof(player_move_script))).prot_mode = true;
				if (b_mode != 0) ((player_move_script)regene.GetComponent(typeof(player_move_script))).bangaio_mode = true;
				if (cant_shot) ((player_move_script)regene.GetComponent(typeof(player_move_script))).cant_shot = true;
				if (enemy_samon) ((player_move_script)regene.GetComponent(typeof(player_move_script))).enemy_samon = true;
				// Restore the full delay for the next death.
				regene_timer = regene_timer_abso;
				now_regene = false;
			}
		}
	}

	public virtual void  DeadPlayer ()
	{
		// This is a one-second guard in real time, unaffected by time scale: calls at 10.0s and
		// 10.5s count as a single death.
		if (last_dead_time + 1.0f <= Time.realtimeSinceStartup) {
			last_dead_time = Time.realtimeSinceStartup;
			// With zero lives left, the death ends the game instead of making the count negative.
			if (remain_count > 0) {
				remain_count --;
				remain_text.text = "x" + remain_count;
				now_regene = true;
			}
			else GameOver();
		}
	}

	public virtual void  GameOver ()
	{
		((enemy_schedule_script)this.gameObject.GetComponent(typeof(enemy_schedule_script))).play_game = false;
		GameObject save_load_control_obj = GameObject.Find("save_load_master");
		int height_point = Convert.ToInt32(((save_load_script)save_load_control_obj.GetComponent(typeof(save_load_script))).LoadDeta("HEIGHT_SCOER"));
		// Only a higher score replaces the stored best, but the play count is incremented on every
		// game over.
		if (height_point < scoer_point)
			((save_load_script)save_load_control_obj.GetComponent(typeof(save_load_script))).SaveInt("HEIGHT_SCOER", scoer_point);
		int play_count = Convert.ToInt32(((save_load_script)save_load_control_obj.GetComponent(typeof(save_load_script))).LoadDeta("PLAY_COUNT"));
		((save_load_script)save_load_control_obj.GetComponent(typeof(save_load_script))).SaveInt("PLAY_COUNT", play_count + 1);
		int max_combo = ((combo_count_script)GameObject.Find("gui_camera/combo_counter").GetComponent(typeof(combo_count_script))).max_combo;
		int last_max_combo = Convert.ToInt32(((save_load_script)save_load_control_obj.GetComponent(typeof(save_load_script))).LoadDeta("MAX_COMBO"));
		if (max_combo > last_max_combo)
			((save_load_script)save_load_control_obj.GetComponent(typeof(save_load_script))).SaveInt("MAX_COMBO", max_combo);
		Instantiate(gameover_sign, new Vector3(0, 18, 0), Quaternion.identity);
	}

	public virtual void  OnBonusEffect (int hit_count, Vector3 enemy_pos, float uni_id)
	{
		// hit_count indexes both prefab arrays, so it must stay within their lengths.
		Instantiate(bonus_efc[hit_count], enemy_pos, transform.rotation);
		GameObject bonus_val_obj = null;
		
		// A nonzero uni_id names the label by id. Zero falls back to the enemy's x and z, so
		// enemies at the same spot share label names.
		if (uni_id != 0) {
			// Removes the label from the previous hit: hit 2 with id 7 destroys "1_7" before
			// creating "2_7".
			if (hit_count >= 1.0f) if (GameObject.Find((hit_count -1) + "_" + uni_id)) Destroy(GameObject.Find((hit_count -1) + "_" + uni_id));
			bonus_val_obj = (GameObject) Instantiate(bonus_val[hit_count], enemy_pos + new Vector3(0,3,0), transform.rotation);
			bonus_val_obj.name = hit_count + "_" + uni_id;
		}
		else {
			if (hit_count >= 1.0f) if (GameObject.Find((hit_count -1) + "_" + enemy_pos.x + "_" + enemy_pos.z)) Destroy(GameObject.Find((hit_count -1) + "_" + enemy_pos.x + "_" + enemy_pos.z));
			bonus_val_obj = (GameObject) Instantiate(bonus_val[hit_count], enemy_pos + new Vector3(0,3,0), transform.rotation);
			bonus_val_obj.name = hit_count + "_" + enemy_pos.x + "_" + enemy_pos.z;
		}

	}
}
