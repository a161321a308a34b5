/*
 * Shows two result lines and adds 20000 points per remain_count to the game_master score. At 4
 * seconds it writes the run to the save data, then destroys time_limit and itself. That save sets
 * GAME_CLER, raises HEIGHT_SCOER only when beaten, adds one to PLAY_COUNT, and raises MAX_COMBO
 * when the combo counter exceeds it. repot_cnt keeps each step to one run, in order.
 */
using UnityEngine;

[System.Serializable]

public class report_02_script : MonoBehaviour {

public GameObject obj_01;
public GameObject obj_02;
public TextMesh text_02;
public int repot_cnt;
public float report_time;
public AudioClip in_sound;

public virtual void Start () {
	repot_cnt = 1;
	audio.clip = in_sound;
}

public virtual void FixedUpdate () {
	report_time += Time.deltaTime;
	//文章出していく
	//0.7秒毎に
	if(report_time > 0 && repot_cnt == 1){
		obj_01.SetActive(true);
		audio.Play();
		repot_cnt++;
	}else if(report_time > 0.7f && repot_cnt == 2){
		int i = ((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).remain_count;
		// For example, 3 remaining shows "3 × 20000 = 60000", and 60000 is added.
		text_02.text = i + " × 20000 = " + (i*20000);
		obj_02.SetActive(true);
		audio.Play();
		((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).scoer_point = ((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).scoer_point + i*20000;
		repot_cnt++;
	}else if(report_time > 4 && repot_cnt == 3){
		//データこの辺でロード＆セーブするぜ☆（＾～＾）
		GameObject save_load_obj = GameObject.Find("save_load_master");
		int col_val = System.Convert.ToInt32(((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).LoadDeta("HEIGHT_SCOER"));
		int current_val =((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).scoer_point;

		//ゲームクリアフラグ
		((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).SaveInt("GAME_CLER",1);
		//ハイスコア更新フラグ
		if(col_val < current_val)
			((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).SaveInt("HEIGHT_SCOER",current_val);
			
		//プレイカウント	
		col_val = System.Convert.ToInt32(((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).LoadDeta("PLAY_COUNT"));
		((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).SaveInt("PLAY_COUNT",col_val + 1);
		
		//コンボ数
		col_val = ((combo_count_script)GameObject.Find("gui_camera/combo_counter").GetComponent(typeof(combo_count_script))).max_combo;
		current_val = System.Convert.ToInt32(((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).LoadDeta("MAX_COMBO"));
		// Only a strictly higher combo replaces the saved one.
		if(col_val > current_val)
			((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).SaveInt("MAX_COMBO",col_val);
		
		repot_cnt++;
		Destroy(GameObject.Find("time_limit"));
		Destroy(gameObject);
	}

}
}
