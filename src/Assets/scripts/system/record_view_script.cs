/*
 * Fills four record text meshes from saved values once the save component reports is_activ, saving
 * and showing a default wherever a stored value reads as zero. It runs a single time per object,
 * guarded by first_chek. It also sets menu button flags, stores a bonus derived from the play
 * count, and resets two mode values in the save data.
 */
using UnityEngine;

[System.Serializable]

public class record_view_script : MonoBehaviour {
public TextMesh height_scre;
public TextMesh max_combo;
public TextMesh min_boss;
public TextMesh play_count;

public bool first_chek;
public GameObject save_load_obj;

public virtual void Update () {
	// Checked every frame; the block runs on the first frame where is_activ is true and first_chek
	// is still false.
	if(!first_chek && ((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).is_activ){
		int col_val = System.Convert.ToInt32(((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).LoadDeta("HEIGHT_SCOER"));
		// A stored zero counts as no record, so the default is saved and shown instead.
		if(col_val == 0){
			((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).SaveInt("HEIGHT_SCOER",1000);
			height_scre.text = "1000点";
		}else{
			height_scre.text = col_val + "点";
		}
		
		col_val = System.Convert.ToInt32(((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).LoadDeta("MAX_COMBO"));
		if(col_val == 0){
			((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).SaveInt("MAX_COMBO",1);
			max_combo.text = "1回";
		}else{
			max_combo.text = col_val + "回";
		}
		
		col_val = System.Convert.ToInt32(((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).LoadDeta("MIN_BOSS"));
		if(col_val == 0){
			((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).SaveInt("MIN_BOSS",100);
			min_boss.text = "100秒";
		}else{
			min_boss.text = col_val + "秒";
		}
		
		col_val = System.Convert.ToInt32(((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).LoadDeta("PLAY_COUNT"));
		if(col_val == 0){
			((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).SaveInt("PLAY_COUNT",0);
			play_count.text = "0回";
		}else{
			play_count.text = col_val + "回";
			// Ten or more plays set menu flag index 3 on the menu_btn object.
			if(col_val >= 10)
				((select_menu_script)GameObject.Find("menu_btn").GetComponent(typeof(select_menu_script))).active_btm[3] = true;

			// One ADD_PW point per five plays, rounded down: 12 plays gives FloorToInt(2.4) = 2.
			// It is only written when the play count is nonzero.
			int add_pw = Mathf.FloorToInt(col_val/5f);
			((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).SaveInt("ADD_PW",add_pw);
		}
		
		// A false GAME_CLER is written back as 0; otherwise menu flag index 4 is set.
		if(System.Convert.ToBoolean(((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).LoadDeta("GAME_CLER")) == false)
			((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).SaveInt("GAME_CLER",0);
		else
			((select_menu_script)GameObject.Find("menu_btn").GetComponent(typeof(select_menu_script))).active_btm[4] = true;
		
		((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).SaveInt("PROT_MODE",0);
		((save_load_script)save_load_obj.GetComponent(typeof(save_load_script))).SaveInt("BAN_MODE",0);
		
		// Set last, so none of the saves above repeat on later frames.
		first_chek = true;
	}
	
}
}
