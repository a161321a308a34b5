/*
 * Runs a multi-part boss's bullet patterns. Start copies the configured maximum HP into the
 * boss_hit_script of the main body, four arms and two rings. BosArcShot is a coroutine whose
 * act_no (0 to 9) picks a pattern, and each pattern decides which shots to fire from the parts'
 * current HP. Every shot goes through EnemyShot, which fires nothing once the main body's HP is
 * zero or below. blue_amo, red_amo, shot_positions and attack_value are all indexed by act_no, so
 * each needs an entry for every pattern used.
 */
using UnityEngine;
using System.Collections;


[System.Serializable]
public class boss_shoot_script : MonoBehaviour{
	/// <summary>
	/// Start hands these values to the parts; every later check reads each part's
	/// boss_hit_script.my_hp, not these fields.
	/// </summary>
	public float main_hp =0 ,arm_hp =0 ,ring_hp =0 ;	//ボスの体力の最大値

	//ボスの各パーツのゲームオブジェクト
	public GameObject main_pat;
	public GameObject arm_pat_01, arm_pat_02, arm_pat_03, arm_pat_04;
	public GameObject ring_pat_01, ring_pat_02;

	public GameObject[] blue_amo;	//青に光る弾のプレハブ
	public GameObject[] red_amo;	//赤に光る弾のプレハブ

	public Transform[] shot_positions;	//弾の発生位置
 
	//x:中心向きの度数
	//y:広がりの角度
	//z:一度に撃つ弾の数
	//w:パターンごとの攻撃遅延
	public Vector4[] attack_value;


	// Use this for initialization
	public virtual  void  Start (){
		main_pat.GetComponent<boss_hit_script>().my_hp = main_hp;

		arm_pat_01.GetComponent<boss_hit_script>().my_hp = arm_hp;
		arm_pat_02.GetComponent<boss_hit_script>().my_hp = arm_hp;
		arm_pat_03.GetComponent<boss_hit_script>().my_hp = arm_hp;
		arm_pat_04.GetComponent<boss_hit_script>().my_hp = arm_hp;

		ring_pat_01.GetComponent<boss_hit_script>().my_hp = ring_hp;
		ring_pat_02.GetComponent<boss_hit_script>().my_hp = ring_hp;
	}



	//BOSSの攻撃
	public virtual IEnumerator BosArcShot ( int act_no  ){
		int w_cnt ;

		// Each branch reads the gating part's my_hp when it runs, so destroying a part stops its
		// shots for patterns 0 to 5, or enables them for patterns 6 to 9.
		if(act_no == 0){//両肩のボスの座標を中心に、ボスの向きに対して角度だけ広がった方向
			//パーツが残っていなければ撃たない
			if(arm_pat_04.GetComponent<boss_hit_script>().my_hp > 0){
				// Fan: the first shot is at centre minus half the spread y, the last at centre
				// plus half, and middle shots are spaced y/(z-1) apart. For example, x = 0, shot
				// point facing 90, y = 60 and z = 4 give 60, 80, 100 and 120. With z = 1 only the
				// first branch runs, so the division by z-1 is never reached.
				for ( w_cnt = 0; w_cnt < attack_value[act_no].z; w_cnt++  ){
					if(w_cnt == 0){
						EnemyShot(attack_value[act_no].x +shot_positions[act_no].eulerAngles.y -attack_value[act_no].y/2, act_no, "BLUE");
					}else if(w_cnt == (attack_value[act_no].z -1)){
						EnemyShot(attack_value[act_no].x +shot_positions[act_no].eulerAngles.y +attack_value[act_no].y/2, act_no, "BLUE");
					}else{
						EnemyShot(attack_value[act_no].x +shot_positions[act_no].eulerAngles.y -attack_value[act_no].y/2 
							+attack_value[act_no].y/(attack_value[act_no].z -1)*w_cnt, act_no, "BLUE");
					}//if分


				}//for分
			}//if分

			// This mirrors the fan above: x is subtracted instead of added, so the red fan is
			// offset by the same amount to the other side of the shot point's facing.
			if(arm_pat_03.GetComponent<boss_hit_script>().my_hp > 0){
				for ( w_cnt = 0; w_cnt < attack_value[act_no].z; w_cnt++  ){
					if(w_cnt == 0){
						EnemyShot(shot_positions[act_no].eulerAngles.y -attack_value[act_no].y/2 -attack_value[act_no].x, act_no, "RED");
					}else if(w_cnt == (attack_value[act_no].z-1)){
						EnemyShot(shot_positions[act_no].eulerAngles.y +attack_value[act_no].y/2 -attack_value[act_no].x, act_no, "RED");
					}else{
						EnemyShot(shot_positions[act_no].eulerAngles.y -attack_value[act_no].y/2 
							+attack_value[act_no].y/(attack_value[act_no].z-1)*w_cnt -attack_value[act_no].x, act_no, "RED");
					}//if分

				}//for分
			}//if分




		}else if(act_no == 1){//左腕のボスの座標から、ボスの向きに対して角度を
			//付与した方向へ直線移動する弾を発射。


			//パーツが残っていなければ撃たない
			if(arm_pat_01.GetComponent<boss_hit_script>().my_hp > 0){
				// A single straight shot along the shot point's own facing; attack_value is not
				// read for this pattern.
				EnemyShot(shot_positions[act_no].eulerAngles.y, act_no, "BLUE");
			}//if中〜


		}else if(act_no == 2){//腕も同様


			if(arm_pat_02.GetComponent<boss_hit_script>().my_hp > 0){
				EnemyShot(shot_positions[act_no].eulerAngles.y, act_no, "RED");
			}//if分


		}else if(act_no == 3){//0座標から直線状に、角度をランダムで4連弾

			// Four bursts of four shots, one burst per arm in the order 4, 3, 1, 2. The wait is
			// yielded even when the arm is dead, so the pattern always lasts 16 × w seconds.
			// Angles are absolute: 180 plus a random offset within ±y, not relative to the boss.
			for ( int enemy_cnt = 4; enemy_cnt != 0; enemy_cnt -- ){
				if(arm_pat_04.GetComponent<boss_hit_script>().my_hp > 0){
                    EnemyShot(180 +Random.Range( -attack_value[act_no].y, attack_value[act_no].y), act_no, "BLUE");
				}//if分
				yield return new WaitForSeconds (attack_value[act_no].w);	//攻撃遅延
			}//for分

			for ( int enemy_cnt = 4; enemy_cnt != 0; enemy_cnt -- ){
				if(arm_pat_03.GetComponent<boss_hit_script>().my_hp > 0){			//生存判定
                    EnemyShot(180 +Random.Range( -attack_value[act_no].y, attack_value[act_no].y), act_no, "RED");
				}//if分
				yield return new WaitForSeconds (attack_value[act_no].w);//攻撃遅延
			}//for分




			for ( int enemy_cnt = 4; enemy_cnt != 0; enemy_cnt -- ){
				if(arm_pat_01.GetComponent<boss_hit_script>().my_hp > 0){
					EnemyShot(180 +Random.Range( -attack_value[act_no].y, attack_value[act_no].y), act_no, "BLUE");
				}//if分
				yield return new WaitForSeconds (attack_value[act_no].w);	//攻撃遅延
			}//for分

			for ( int enemy_cnt = 4; enemy_cnt != 0; enemy_cnt -- ){
				if(arm_pat_02.GetComponent<boss_hit_script>().my_hp > 0){			//生存判定
					EnemyShot(180 +Random.Range( -attack_value[act_no].y, attack_value[act_no].y), act_no, "RED");
				}//if分
				yield return new WaitForSeconds (attack_value[act_no].w);				//攻撃遅延
			}//for分

		}else if(act_no == 4){//右上のリング

			// Same blue fan formula as pattern 0, gated on the first ring.
			if(ring_pat_01.GetComponent<boss_hit_script>().my_hp > 0){
				for ( w_cnt = 0; w_cnt < attack_value[act_no].z; w_cnt++  ){
					if(w_cnt == 0){
						EnemyShot(attack_value[act_no].x +shot_positions[act_no].eulerAngles.y -attack_value[act_no].y/2, act_no, "BLUE");
					}else if(w_cnt == (attack_value[act_no].z -1)){
						EnemyShot(attack_value[act_no].x +shot_positions[act_no].eulerAngles.y +attack_value[act_no].y/2, act_no, "BLUE");
					}else{
						EnemyShot(attack_value[act_no].x +shot_positions[act_no].eulerAngles.y -attack_value[act_no].y/2 
							+attack_value[act_no].y/(attack_value[act_no].z -1)*w_cnt, act_no, "BLUE");
					}//if分

				}//for分
			}//if分

		}else if(act_no == 5){//左下のリング

			// Same mirrored red fan as the second half of pattern 0, gated on the second ring.
			if(ring_pat_02.GetComponent<boss_hit_script>().my_hp > 0){
				for ( w_cnt = 0; w_cnt < attack_value[act_no].z; w_cnt++  ){
					if(w_cnt == 0){
						EnemyShot(shot_positions[act_no].eulerAngles.y -attack_value[act_no].y/2 -attack_value[act_no].x, act_no, "RED");
					}else if(w_cnt == (attack_value[act_no].z-1)){
						EnemyShot(shot_positions[act_no].eulerAngles.y +attack_value[act_no].y/2 -attack_value[act_no].x, act_no, "RED");
					}else{
						EnemyShot(shot_positions[act_no].eulerAngles.y -attack_value[act_no].y/2 
							+attack_value[act_no].y/(attack_value[act_no].z-1)*w_cnt -attack_value[act_no].x, act_no, "RED");
					}//if分

				}//for分
			}//if分

		}else if(act_no == 6){

			//パーツが四方とも破壊された場合のみ、扇状に順番に撃つ
			if(arm_pat_01.GetComponent<boss_hit_script>().my_hp <= 0 
				&& arm_pat_02.GetComponent<boss_hit_script>().my_hp <= 0
				&& arm_pat_03.GetComponent<boss_hit_script>().my_hp <= 0
				&& arm_pat_04.GetComponent<boss_hit_script>().my_hp <= 0){


				// Unlike patterns 0 and 4, each fan shot waits w before the next one. The blue fan
				// therefore sweeps across one bullet at a time, and then the red fan repeats the
				// same angles.
				for ( w_cnt = 0; w_cnt < attack_value[act_no].z; w_cnt++  ){
					if(w_cnt == 0){
						EnemyShot(attack_value[act_no].x +shot_positions[act_no].eulerAngles.y -attack_value[act_no].y/2, act_no, "BLUE");
					}else if(w_cnt == (attack_value[act_no].z -1)){
						EnemyShot(attack_value[act_no].x +shot_positions[act_no].eulerAngles.y +attack_value[act_no].y/2, act_no, "BLUE");
					}else{
						EnemyShot(attack_value[act_no].x +shot_positions[act_no].eulerAngles.y -attack_value[act_no].y/2 
							+attack_value[act_no].y/(attack_value[act_no].z -1)*w_cnt, act_no, "BLUE");
					}//if分

					yield return new WaitForSeconds (attack_value[act_no].w);	//攻撃遅延
				}//for分

				for ( w_cnt = 0; w_cnt < attack_value[act_no].z; w_cnt++  ){
					if(w_cnt == 0){
						EnemyShot(attack_value[act_no].x +shot_positions[act_no].eulerAngles.y -attack_value[act_no].y/2, act_no, "RED");
					}else if(w_cnt == (attack_value[act_no].z -1)){
						EnemyShot(attack_value[act_no].x +shot_positions[act_no].eulerAngles.y +attack_value[act_no].y/2, act_no, "RED");
					}else{
						EnemyShot(attack_value[act_no].x +shot_positions[act_no].eulerAngles.y -attack_value[act_no].y/2 
							+attack_value[act_no].y/(attack_value[act_no].z -1)*w_cnt, act_no, "RED");
					}//if分

					yield return new WaitForSeconds (attack_value[act_no].w);	//攻撃遅延

				}//for分
			}//if分


		}else if(act_no == 7){//ランダムな方向へ散弾(バラバラ)

			// The first red shot depends only on the main body. Each destroyed arm then adds one
			// more shot, so more broken arms make a denser scatter. Angles are absolute, within
			// ±30 degrees.
			EnemyShot(Random.Range(-30f,30f), act_no, "RED");
			yield return new WaitForSeconds (attack_value[act_no].w);
			//パーツ破壊されていたら撃つ
			if(arm_pat_04.GetComponent<boss_hit_script>().my_hp <= 0){
				EnemyShot(Random.Range(-30f,30f), act_no, "BLUE");
				yield return new WaitForSeconds (attack_value[act_no].w);
			}//if分

			if(arm_pat_03.GetComponent<boss_hit_script>().my_hp <= 0){
				EnemyShot(Random.Range(-30f,30f), act_no, "RED");
				yield return new WaitForSeconds (attack_value[act_no].w);
			}//if分


			if(arm_pat_01.GetComponent<boss_hit_script>().my_hp <= 0){
				EnemyShot(Random.Range(-30f,30f), act_no, "BLUE");
				yield return new WaitForSeconds (attack_value[act_no].w);
			}//if分

			if(arm_pat_02.GetComponent<boss_hit_script>().my_hp <= 0){
				EnemyShot(Random.Range(-30f,30f), act_no, "RED");
			}//if分


		}else if(act_no == 8){

			// Active only once the first ring is destroyed. It fires z shots w seconds apart, each
			// offset by x from the boss's own facing rather than from the shot point's.
			if(ring_pat_01.GetComponent<boss_hit_script>().my_hp <= 0){

				w_cnt = 0;
				while(w_cnt < attack_value[act_no].z){
					//撃つ度にボスの向きを基準にする
					EnemyShot(this.transform.eulerAngles.y +attack_value[act_no].x, act_no, "BLUE");
					yield return new WaitForSeconds (attack_value[act_no].w);
					w_cnt++;
				}

			}//if分


		}else if(act_no == 9){

			// Same as pattern 8 but in red, gated on the second ring.
			if(ring_pat_02.GetComponent<boss_hit_script>().my_hp <= 0){

				w_cnt = 0;
				while(w_cnt < attack_value[act_no].z){
					//撃つ度にボスの向きを基準にする
					EnemyShot(this.transform.eulerAngles.y +attack_value[act_no].x, act_no, "RED");
					yield return new WaitForSeconds (attack_value[act_no].w);
					w_cnt++;
				}

			}//if分


		}//if分
	}

	/// <summary>
	/// Spawns one bullet for pattern act_no. move_angle is a world yaw in degrees, and how it is
	/// applied depends on which movement component the prefab carries. The components are checked
	/// in the order enemy_amo_script, chase_amo_script, enemy_move_script, and the first match
	/// wins.
	/// </summary>
	public virtual void  EnemyShot ( float move_angle ,   int  act_no ,  string amo_color  ){
		if( main_pat.GetComponent<boss_hit_script>().my_hp > 0 ){				//使用条件 本体が生存していること

			GameObject new_amo =null;

			// Only "BLUE" and "RED" select a prefab, and both arrays are indexed by act_no rather
			// than by a separate prefab id.
			if(amo_color == "BLUE"){

				new_amo = (GameObject)Instantiate(blue_amo[act_no], shot_positions[act_no].position, shot_positions[act_no].rotation);

			}else if(amo_color == "RED"){

				new_amo = (GameObject)Instantiate(red_amo[act_no], shot_positions[act_no].position, shot_positions[act_no].rotation);


			}//if分


			// Zeroes pitch and roll so the bullet lies flat and keeps only the shot point's yaw.
			// The angles are re-read after the first write, so the z step starts from the rotation
			// the transform actually stored.
			Vector3 tmp_rot = new_amo.transform.eulerAngles;
			tmp_rot.x = 0;		//x軸の向きを初期化
			new_amo.transform.eulerAngles = tmp_rot;
			tmp_rot =new_amo.transform.eulerAngles;
			tmp_rot.z = 0;
			new_amo.transform.eulerAngles = tmp_rot;



			Vector3 tmp_pos = new_amo.transform.position;
			tmp_pos.y = 0;		//高さをゼロに戻す
			new_amo.transform.position = tmp_pos;



			// This component gets the angle through its move_angle field, while the transform
			// keeps the shot point's yaw.
			if(new_amo.GetComponent<enemy_amo_script>()){			//進行方向を変更 ワープ用

				new_amo.GetComponent<enemy_amo_script>().move_angle = move_angle;

			}else if(new_amo.GetComponent<chase_amo_script>()){		//進行方向を変更

				// Here the angle becomes the bullet's facing; the pitch and roll zeroed above stay
				// zero.
				tmp_rot = new_amo.transform.eulerAngles;
				tmp_rot.y = move_angle;
				new_amo.transform.eulerAngles = tmp_rot;											//指定の方向へ向ける


			}else if(new_amo.GetComponent<enemy_move_script>()){		//移動方向を変更   


				// Only patterns 3, 7, 8 and 9 set the mover to STRAIGHT with the given angle and a
				// per-pattern second value (4.5, -2.5 or 8.0). Other patterns leave the prefab's
				// own settings.
				if(act_no == 3){
					new_amo.GetComponent<enemy_move_script>().move_mode = "STRAIGHT";
					new_amo.GetComponent<enemy_move_script>().action_value = new Vector3(move_angle, 4.5f, 0.0f);		//移動度数,加速度,ここでは使用しない



				}else if(act_no == 7){
					new_amo.GetComponent<enemy_move_script>().move_mode = "STRAIGHT";
					new_amo.GetComponent<enemy_move_script>().action_value = new Vector3(move_angle, -2.5f, 0.0f);		//移動度数,加速度,ここでは使用しない



				}else if(act_no == 8 || act_no == 9){
					new_amo.GetComponent<enemy_move_script>().move_mode = "STRAIGHT";
					new_amo.GetComponent<enemy_move_script>().action_value = new Vector3(move_angle, 8.0f, 0.0f);		//移動度数,加速度,ここでは使用しない


				}//if

			}//いずれにも属さない場合は物体の向きで行進方向を指定するためここでは操作せず


		}//if分


	}

}
