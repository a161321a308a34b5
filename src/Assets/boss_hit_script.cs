/*
 * Holds one boss part's hit points and subtracts each hit's damage from them.
 */
using UnityEngine;


[System.Serializable]
public class boss_hit_script : MonoBehaviour{
	public float my_hp;	//このパーツの体力 boss_shoot_scriptが設定する

	//弾が当たった時に呼ばれる
	public virtual void HitDamage ( float AtcPoint ){
		my_hp -= AtcPoint;
	}
}
