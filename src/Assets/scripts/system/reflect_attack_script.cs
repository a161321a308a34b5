/*
 * Spawns sprit_num red or blue projectiles at a hit point, spread evenly around the y axis from
 * the direction of this object to the hit, plus one effect.
 */
using UnityEngine;

[System.Serializable]

public class reflect_attack_script : MonoBehaviour {
//ボス用のリフレクトバーストを分岐に収めるためPMB実行部
public GameObject blue_amo;
public GameObject red_amo;
public GameObject amo_effect;
public bool is_bangaio;
public int sprit_num;

public virtual void Start () {
	sprit_num = 1;
}

public virtual void ReflectAttack(Vector3 hit_position,bool is_red){
Vector2 vect = new Vector2(hit_position.x , hit_position.z) - new Vector2(this.transform.position.x , this.transform.position.z);
	Quaternion rotation_val = new Quaternion();
	// With is_bangaio the count follows bomb_wave_script.max_wave: a max_wave of 4.5 gives 4.5 /
	// 4.5 × 19 + 1 = 20 shots.
	if(is_bangaio)
		sprit_num = (int)(((bomb_wave_script)gameObject.GetComponent(typeof(bomb_wave_script))).max_wave / 4.5f * 19 + 1);
		
	for(int shot_no = 1; shot_no <= sprit_num; shot_no++){
		//プレイヤが攻撃したら
		rotation_val.eulerAngles = new Vector3(0,Mathf.Atan2(vect.x , vect.y) * Mathf.Rad2Deg + (shot_no * (360f/sprit_num)) ,0);
		if(is_red)
			//弾を出す。
			Instantiate(red_amo,hit_position,rotation_val);
		else
			//弾を出す。
			Instantiate(blue_amo,hit_position,rotation_val);
	}
	//エフェクト
	Instantiate(amo_effect,hit_position,rotation_val);		
}
}
