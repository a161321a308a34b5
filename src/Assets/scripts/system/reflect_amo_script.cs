/*
 * Drives a projectile with a CharacterController. After start_delay it locks onto the nearest RED
 * or BLUE tagged object and steers by easing a virtual target point toward it with SmoothDamp.
 * While locked, speed ramps toward max_speed and turn_speed shrinks. The lock drops when close
 * and, if re_lock is set, is taken again once far_dist away. When is_red, timers use unscaled
 * time, and frames of 0.2 s or more count as 0.016 s. On contact with layer 12 or 13 it deals
 * attack_power to a boss_hit_script or to the parent's enemy_move_script.
 */
using UnityEngine;

[System.Serializable]

public class reflect_amo_script : MonoBehaviour {
//弾の名前
public string comment;
//相手にあたったときの効果
public float attack_power;
public GameObject hit_effect_obj;

//弾の移動速度。速度が遅いと斜め移動になると終わらないバグが発生する。かならずmax_speedには設定速度を入力すること。
public float move_speed;
public float max_speed;
public float acsel_time;
public bool is_red;

GameObject target_obj;
//相手にある程度近づいたらターゲットを外す
public float neer_dist;
public float far_dist;
//弾の旋回速度
public float turn_speed;
/// <summary>
/// Starting turn_speed, kept for the 10% decay floor and for the reset on re-lock.
/// </summary>
float turn_speed_abso;

//発射後一定時間でロックするまで遅延させる
public float start_delay;
/// <summary>
/// True until TargetLockon runs; re-lock sets it again so the nearest target is searched anew.
/// </summary>
bool is_starting = true;
public bool lock_on;
public bool re_lock;

/// <summary>
/// The point the projectile faces; it trails the target through SmoothDamp instead of jumping to
/// it, which curves the path.
/// </summary>
Vector3 target_point;

Vector3 move_vect;
Vector3 tmp_vct;
CharacterController controller;

float tmp_time;
float tmp_dist;

float tmp_length;
GameObject[] in_game_objects;
GameObject tmp_target;

public virtual void Start() {
	turn_speed_abso = turn_speed;
	//自分のキャラクターコントローラーを取得
	controller = (CharacterController)GetComponent(typeof(CharacterController));
	//今のY軸回転角が保持する前ベクトルを取得
	move_vect = transform.TransformDirection(Vector3.forward);
	//ロケットをターゲットに向って飛ばす
	target_point = transform.position + move_vect * move_speed * 10;
	// Until TargetLockon runs, distances are measured to player_01; if it is absent, Update skips
	// all homing and the projectile only moves straight.
	target_obj = GameObject.Find("player_01");
	// Scales the lock delay to between half and five times the set value, e.g. 0.4 becomes
	// anywhere from 0.2 to 2.0 seconds.
	start_delay *= Random.Range(0.5f,5f);
}

public virtual void Update () {
	//ビームすべてに共通する誘導アルゴリズムです。
	//ロックオンさせる対象を決定
	if(target_obj){
		//最後の足し引きは、リフレクトタイムによるもの
		if(is_red){
			// Red projectiles count unscaled time (deltaTime / timeScale).
			if(Time.deltaTime / Time.timeScale < 0.2f)
				start_delay -= Time.deltaTime / Time.timeScale;
			else
				start_delay -= 0.016f;
		}else{
			start_delay -= Time.deltaTime;
		}
	
		//現在の位置の相手までの距離を出す
		tmp_dist = Vector3.Distance(transform.position ,target_obj.transform.position);
	
		//近くまで行くまでロック
		if(lock_on && start_delay <= 0){
			//はじめて呼ばれたら一番近い相手をセット
			if(is_starting) TargetLockon();		
			//一定以下に近づくとターゲットを消す
			if(tmp_dist <= neer_dist)
				lock_on = false;
		
			//加速処理、STEPはサインと同じと考えればデクリヌンド。
			if(tmp_time < 1){
				if(is_red){
					if(Time.deltaTime / Time.timeScale < 0.2f)
						tmp_time += Time.deltaTime / Time.timeScale / acsel_time;
					else
						tmp_time += 0.016f / acsel_time;
				}else{
				tmp_time += Time.deltaTime / acsel_time;
				}
			}
		
			//0～１の間はハーミート補完が働くそのほかは単なる一定スピード
			move_speed = Mathf.SmoothStep(move_speed,max_speed,tmp_time);
		
			//現在地のターゲットとの距離が一定以下になると小さくなる
			if(turn_speed > (turn_speed_abso * 0.1f) && far_dist * 0.1f < tmp_dist){	
				if(is_red){
					if(Time.deltaTime / Time.timeScale < 0.2f)
						turn_speed -= Time.deltaTime / Time.timeScale;
					else
						turn_speed -= 0.016f;
				}else{
					turn_speed -= Time.deltaTime;
				}
			}
		
			if(lock_on){
				//直線とターゲットの距離が一定以下ならターゲットを切る
				if(Vector3.Distance(target_point,target_obj.transform.position) <= 0.5f && tmp_dist <= neer_dist)
					lock_on = false;


				//ターゲット中心に振る処理＆向きを直す処理
				//ここを変えるだけでいろいろ挙動を調整できる後は実験のみ 
				if(is_red){
					// Multiplying smoothTime by timeScale offsets SmoothDamp's use of scaled
					// deltaTime.
					if(Time.deltaTime / Time.timeScale < 0.2f)
						target_point = Vector3.SmoothDamp(target_point,target_obj.transform.position, ref tmp_vct, turn_speed * Time.timeScale);
					else	
						target_point = Vector3.SmoothDamp(target_point,target_obj.transform.position, ref tmp_vct, turn_speed);
				}else{
					target_point = Vector3.SmoothDamp(target_point,target_obj.transform.position, ref tmp_vct, turn_speed);
				}
				//弾の向きをターゲット仮想ターゲットの方向にむける。
				transform.LookAt(target_point);
				// move_vect is only refreshed here, so once the lock is lost the projectile keeps
				// its last heading.
				move_vect = transform.TransformDirection(Vector3.forward);

				//レイ描画 
				Debug.DrawLine(transform.position, target_point);
			}
		}
	
	
	
		//rekock
		if(!lock_on && re_lock){
			// Re-locks only at far_dist or more from the target: target_point is reset ahead along
			// the current heading, turn_speed is restored, and TargetLockon runs again on the next
			// locked frame.
			if(far_dist <= tmp_dist){
			target_point = transform.position + move_vect * far_dist;
			turn_speed = turn_speed_abso;
			lock_on = true;
			is_starting = true;
			}
		}
	}
	
	//自分の位置より前(パンドルの姿勢に合わせて回転させた先)に向って移動させる。
	//300%程度の時間変化には対応できそうだが、それ以上は一定のマージンを取るのが良いと思う。
	if(is_red){
		if(Time.deltaTime / Time.timeScale < 0.2f)
			controller.Move(move_vect * move_speed * Time.deltaTime / Time.timeScale);
		else
			controller.Move(move_vect * move_speed * 0.016f);
	}else{
		controller.Move(move_vect * move_speed * Time.deltaTime);
	}
}

public virtual void OnControllerColliderHit (ControllerColliderHit hit){
	//プレイヤーと衝突
	if(hit.gameObject.layer == 12){
		// Layer 12 damage is skipped while time is nearly stopped, but the effect and destruction
		// still happen.
		if(Time.timeScale > 0.001f)
			if(hit.transform.gameObject.GetComponent(typeof(boss_hit_script)))
				((boss_hit_script)hit.transform.gameObject.GetComponent(typeof(boss_hit_script))).HitDamage(attack_power);
			else if(hit.transform.parent.gameObject.GetComponent(typeof(enemy_move_script)))
				((enemy_move_script)hit.transform.parent.gameObject.GetComponent(typeof(enemy_move_script))).HitDamage(attack_power);
			
		Instantiate(hit_effect_obj,transform.position,transform.rotation);
		Destroy(gameObject);
	}else if(hit.gameObject.layer == 13){
		if(hit.transform.gameObject.GetComponent(typeof(boss_hit_script)))
			((boss_hit_script)hit.transform.gameObject.GetComponent(typeof(boss_hit_script))).HitDamage(attack_power);
		else if(hit.transform.parent.gameObject.GetComponent(typeof(enemy_move_script)))
			((enemy_move_script)hit.transform.parent.gameObject.GetComponent(typeof(enemy_move_script))).HitDamage(attack_power);
		Instantiate(hit_effect_obj,transform.position,transform.rotation);
		Destroy(gameObject);
	}else if(hit.gameObject.layer == 15){
		Instantiate(hit_effect_obj,transform.position,transform.rotation);
		Destroy(gameObject);
	}else if(hit.gameObject.layer == 0){
		//当たり判定調べ用バグ取り
		Destroy(gameObject);
	}
}

/// <summary>
/// Takes the closest RED-tagged object, then, unless timeScale is 0.001 or less, lets a BLUE-tagged
/// one at equal or shorter distance replace it; objects carrying player_amo_script are skipped.
/// With no candidate, lock_on is cleared and target_obj stays null, which stops all homing in
/// Update.
/// </summary>
public virtual void TargetLockon() {   
	is_starting = false;
	//テンポラリ
	tmp_length = Mathf.Infinity;
	tmp_target = null;
	target_obj = null;
	//メモリの確保出来るだけ小さくしない。
	in_game_objects = GameObject.FindGameObjectsWithTag ("RED");
	//一番近いやつを捜査			
	foreach(GameObject red_obj in in_game_objects ){
		// Because of >=, a later object at equal distance wins.
		if(!red_obj.GetComponent(typeof(player_amo_script)) && tmp_length >= Vector3.Distance(transform.position ,red_obj.transform.position)){
			tmp_length = Vector3.Distance(transform.position ,red_obj.transform.position);
			tmp_target = red_obj;
		}
	}
	
	//strop中にbeam化した弾が追尾するとAIが止まらないバグが発生する。
	//フリーズすると弾も止まり余計に始末が悪いバグ。
	if(Time.timeScale > 0.001f){
		in_game_objects = GameObject.FindGameObjectsWithTag ("BLUE");
		//一番近いやつを捜査
		foreach(GameObject blue_obj in in_game_objects ){
			if(!blue_obj.GetComponent(typeof(player_amo_script)) && tmp_length >= Vector3.Distance(transform.position ,blue_obj.transform.position)){
				tmp_length = Vector3.Distance(transform.position ,blue_obj.transform.position);
				tmp_target = blue_obj;
			}
		}
	}
	if(tmp_target != null){
		target_obj = tmp_target;
	}else{
		lock_on = false;
	}
}
}
