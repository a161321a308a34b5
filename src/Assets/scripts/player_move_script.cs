/*
 * Each frame, this script flies the player ship in a Unity scene. It handles the respawn fly-in,
 * the blinking invincibility period, movement kept inside a box with body and wing tilt, blue and
 * red shots, and a charged beam bomb that slows Time.timeScale. Update does nothing unless
 * game_play_active is set, and it runs the respawn sequence instead of normal control while
 * is_regenerate is true. The bomb cycle works through shared fields: reload_rimit counts down
 * until bom_stanby is set, holding both fire buttons charges bom_enegi, and releasing either one
 * launches the bomb with a slowed time scale and a real-time deadline in bom_timer. BomLimitDown
 * lets other code shorten the reload, and ImDeth undoes any bomb slowdown, resets the gauges,
 * notifies counters and destroys the ship.
 */
using UnityEngine;

[System.Serializable]
public class player_move_script : MonoBehaviour
{
	/// <summary>
	/// While true, Update only plays the respawn fly-in; the last step of that sequence clears it.
	/// </summary>
	public bool is_regenerate = true;
	/// <summary>
	/// Respawn clock in seconds. Any value of 1.2 or more makes the next respawn frame run the
	/// setup branch, which is why the sequence leaves it at 1.3.
	/// </summary>
	float regene_timer = 1.2f;
	public bool is_imotal = true;
	/// <summary>
	/// Seconds of blinking after respawn; once it runs out, the body is shown, the hit collider is
	/// enabled and is_imotal is cleared.
	/// </summary>
	public float imotal_time;
	public GameObject dead_fire;

 	public float player_speed;
 	public GameObject blue_amo;
 	public GameObject red_amo;
 	public GameObject m_flash_blue;
 	public GameObject m_flash_red;
 	/// <summary>
 	/// Shot interval countdown; the matching _abso field keeps the inspector value and refills it
 	/// after each shot. red_span works the same way.
 	/// </summary>
 	public float blur_span;
 	float blur_span_abso;
 	public float red_span;
 	float red_span_abso;
 	public bool first_blue = true;
 	public bool first_red = true;
 	
 	public bool bom_stanby = false;
 	/// <summary>
 	/// Counts down to zero, then sets bom_stanby. After a bomb it is refilled in proportion to the
 	/// energy used.
 	/// </summary>
 	public float reload_rimit = 10.0f;//リロードの時間設定
 	float reload_rimit_abso;//リロード時間を一時的に格納（絶対値）
 	/// <summary>
 	/// Charge from 0 to 100 while both buttons are held; while above zero it also blocks normal
 	/// shooting.
 	/// </summary>
 	public float bom_enegi;//ビームボムのエネルギー量
 	float tmp_enegi;
 	public bool is_boming = false;//ビームボムが使われてるかどうか
 	/// <summary>
 	/// Time passed to BomLimitDown during a bomb; it is subtracted from the refilled reload when
 	/// the bomb ends.
 	/// </summary>
 	float over_enegi = 0.0f;//ボム使用中に撃った弾を、ボム終了直後のリロードに加算
 	public float time_press;//ビームボム起動時のタイムスケール設定
 	/// <summary>
 	/// Holds the bomb duration first, then is overwritten with a realtimeSinceStartup deadline;
 	/// bom_timer_abso keeps the duration.
 	/// </summary>
 	public float bom_timer;//ビームボムの減退する時間
 	float bom_timer_abso;
 	public GameObject bom_wave;
 	GameObject tmp_bom;
 	public GameObject rev_mask_obj;
 	public GameObject bom_chrge;
 	GameObject tmp_chrge;
 	
 	public Transform main_body;
 	CharacterController controller;
 	public GameObject hit_collider;
 	public Transform wing_lt;
 	public Transform wing_lb;
 	public Transform wing_rt;
 	public Transform wing_rb;
 	public Material player_mat;
 	public Texture blue_tex;
 	public Texture red_tex;
 	Texture tmp_blue_tex;
 	/// <summary>
 	/// Divisor for tilt speeds, so rotation runs at real-time speed when timeScale is 0.001.
 	/// </summary>
 	float tmp_time_cnt = 1.0f;
 	public bool game_play_active;
 	public GameObject fier_obj;
 	/// <summary>
 	/// In this mode the automatic reload countdown is skipped and a bomb can fire from a partly
 	/// refilled gauge.
 	/// </summary>
 	public bool prot_mode = false;
 	
 	/// <summary>
 	/// Fires one ban_ bullet instead of a pair and flags the bomb wave's reflect_attack_script.
 	/// </summary>
 	public bool bangaio_mode;
 	float tmp_bom_eng;
 	
 	//ステージギミック用
 	public bool cant_shot = false;
 	public bool cant_bom = false;
 	
 	public bool enemy_samon = false;
 	public GameObject blue_enemy;
 	public GameObject red_enemy;
 	GameObject tmp_baret;
 	
 	public GameObject ban_blue_amo;
 	public GameObject ban_red_amo;
 	
 	/// <summary>
 	/// Copies the inspector values into the _abso fields before Update starts changing the working
 	/// copies, and starts the ship on the blue texture.
 	/// </summary>
 	public virtual void Start ()
	{
	 	blur_span_abso = blur_span;
	 	red_span_abso = red_span;
	 	bom_timer_abso = bom_timer;
	 	reload_rimit_abso = reload_rimit;
	 	
 		controller = GetComponent(typeof(CharacterController)) as CharacterController;
 		player_mat.mainTexture = blue_tex;
	}
	
	public virtual void Update ()
	{
		if(game_play_active)
		{
			if(!is_regenerate)
			{
			///////////////////////////body点滅関数////////////
				if(imotal_time > 0)
				{
					// Toggling active state every frame makes the body blink. The countdown uses
					// scaled time, so it runs slower during a bomb.
					imotal_time -= Time.deltaTime;
					if(main_body.gameObject.activeSelf)
						main_body.gameObject.SetActive(false);
					else
						main_body.gameObject.SetActive(true);
				}
				else
				{
					// The is_imotal guard makes this restore run once, after which collisions can
					// kill.
					if(is_imotal)
					{
						main_body.gameObject.SetActive(true);
						is_imotal = false;
						hit_collider.SetActive(true);
					}
				}
				
				
			//////////////////ビームボムカウンタ//////////////
				
				if(!bom_stanby && reload_rimit > 0f && !prot_mode)
					reload_rimit -= Time.deltaTime*Mathf.Pow((GameObject.Find("gui_camera/combo_counter").GetComponent(typeof(combo_count_script))as combo_count_script).now_bonus,2);
				(GameObject.Find("bom_pow_circle/circle_outside").GetComponent(typeof(circlr_gauge_script))as circlr_gauge_script).gauge_value = 100f-reload_rimit/reload_rimit_abso*100f;//ビームボムスタンバイ
				
				// The countdown above runs at deltaTime times now_bonus squared, so a bonus of 2
				// reloads four times as fast. The gauge shows the elapsed percentage: 2.5 left of
				// 10 reads 75.
				if(reload_rimit <= 0)
				{
					reload_rimit = 0;
					bom_stanby = true;
				}
				
				///////////////移動処理///////////////
			//////////////////////左右移動制限付き/////////////////
			
				if(Time.timeScale == 0.001f)
				{
					// Input pushing out of the box (z within ±11.5, x within ±9.1) is ignored at
					// the edge. At timeScale 0.001, set only by a full-charge bomb, dividing
					// deltaTime by timeScale gives unscaled time, so the ship keeps real speed.
					if((transform.position.z < 11.5f && Input.GetAxis("Vertical") > 0) || (transform.position.z > -11.5f && Input.GetAxis("Vertical") < 0))
						controller.Move(new Vector3(0,0,Input.GetAxis("Vertical") *player_speed)*Time.deltaTime/Time.timeScale);
					if((transform.position.x < 9.1f && Input.GetAxis("Horizontal") > 0) || (transform.position.x > -9.1f && Input.GetAxis("Horizontal") < 0))
						controller.Move(new Vector3(Input.GetAxis("Horizontal")*player_speed,0,0)*Time.deltaTime/Time.timeScale);
				}
				else
				{
					// At other scales the movement uses scaled deltaTime, so a partial bomb at
					// scale 0.4 also slows the ship to 40%.
					if((transform.position.z < 11.5f && Input.GetAxis("Vertical") > 0) || (transform.position.z > -11.5f && Input.GetAxis("Vertical") < 0))
						controller.Move(new Vector3(0,0,Input.GetAxis("Vertical") *player_speed)*Time.deltaTime);
					if((transform.position.x < 9.1f && Input.GetAxis("Horizontal") > 0) || (transform.position.x > -9.1f && Input.GetAxis("Horizontal") < 0))
						controller.Move(new Vector3(Input.GetAxis("Horizontal")*player_speed,0,0)*Time.deltaTime);
				}
				//任意でポーズ時のみ特別処理
				if(Time.timeScale == 0.001f)
					tmp_time_cnt = 0.001f;
				else
					tmp_time_cnt = 1.0f;
				//player_ship body_rotation
				if(Input.GetAxis("Horizontal") != 0)
					if(main_body.eulerAngles.z < 21 || main_body.eulerAngles.z >339)
					{
						// Rolls opposite to the stick at 320 degrees per second, only while the
						// roll lies within ±21 degrees (eulerAngles wrap, so 339 means -21).
						main_body.eulerAngles = new Vector3(main_body.eulerAngles.x,main_body.eulerAngles.y,main_body.eulerAngles.z+ Input.GetAxis("Horizontal")*-320f*Time.deltaTime/tmp_time_cnt);
					}
				if(Input.GetAxis("Horizontal") == 0)
					if(main_body.eulerAngles.z != 0)
					{
						// With no horizontal input the roll returns the short way to level, and
						// the check below snaps it to 0 within 3 degrees so it cannot oscillate
						// around zero.
						if(main_body.eulerAngles.z <= 180)
						{
							main_body.eulerAngles = new Vector3(main_body.eulerAngles.x,main_body.eulerAngles.y,main_body.eulerAngles.z+ -320f*Time.deltaTime/tmp_time_cnt);
						}
						else if(main_body.eulerAngles.z > 180)
						{
							main_body.eulerAngles = new Vector3(main_body.eulerAngles.x,main_body.eulerAngles.y,main_body.eulerAngles.z+ 320f*Time.deltaTime/tmp_time_cnt);
						}
						if(main_body.eulerAngles.z < 3f || main_body.eulerAngles.z > 357f)
						{
							main_body.eulerAngles = new Vector3(main_body.eulerAngles.x,main_body.eulerAngles.y,0);
						}
					}
				
				//vng_rotation
				if(Input.GetAxis("Vertical") != 0)
					if(wing_lt.localEulerAngles.y<=10 || wing_lt.localEulerAngles.y>=346)
					{
						// Only wing_lt's angle is tested (limits 10 and 346); the other wings
						// follow it, with the bottom pair turning twice as far as the top pair.
						wing_lt.localEulerAngles = new Vector3(wing_lt.localEulerAngles.x,wing_lt.localEulerAngles.y+ Input.GetAxis("Vertical")*-30f*Time.deltaTime/tmp_time_cnt,wing_lt.localEulerAngles.z);
						wing_lb.localEulerAngles = new Vector3(wing_lb.localEulerAngles.x,wing_lb.localEulerAngles.y+ Input.GetAxis("Vertical")*-60f*Time.deltaTime/tmp_time_cnt,wing_lb.localEulerAngles.z);
						wing_rt.localEulerAngles = new Vector3(wing_rt.localEulerAngles.x,wing_rt.localEulerAngles.y+ Input.GetAxis("Vertical")*-30f*Time.deltaTime/tmp_time_cnt,wing_rt.localEulerAngles.z);
						wing_rb.localEulerAngles = new Vector3(wing_rb.localEulerAngles.x,wing_rb.localEulerAngles.y+ Input.GetAxis("Vertical")*-60f*Time.deltaTime/tmp_time_cnt,wing_rb.localEulerAngles.z);
					}
				if(Input.GetAxis("Vertical") == 0)
					if(wing_lt.localEulerAngles.y != 0)
					{
						// The wings return at 90 and 180 degrees per second, and the snap below
						// zeroes all four once wing_lt is within 3 degrees.
						if(wing_lt.localEulerAngles.y <= 180)
						{
							wing_lt.localEulerAngles = new Vector3(wing_lt.localEulerAngles.x,wing_lt.localEulerAngles.y+ -90f*Time.deltaTime/tmp_time_cnt,wing_lt.localEulerAngles.z);
							wing_lb.localEulerAngles = new Vector3(wing_lb.localEulerAngles.x,wing_lb.localEulerAngles.y+ -180f*Time.deltaTime/tmp_time_cnt,wing_lb.localEulerAngles.z);
							wing_rt.localEulerAngles = new Vector3(wing_rt.localEulerAngles.x,wing_rt.localEulerAngles.y+ -90f*Time.deltaTime/tmp_time_cnt,wing_rt.localEulerAngles.z);
							wing_rb.localEulerAngles = new Vector3(wing_rb.localEulerAngles.x,wing_rb.localEulerAngles.y+ -180f*Time.deltaTime/tmp_time_cnt,wing_rb.localEulerAngles.z);
						}
						else if(wing_lt.localEulerAngles.y > 180)
						{
							wing_lt.localEulerAngles = new Vector3(wing_lt.localEulerAngles.x,wing_lt.localEulerAngles.y+ 90f*Time.deltaTime/tmp_time_cnt,wing_lt.localEulerAngles.z);
							wing_lb.localEulerAngles = new Vector3(wing_lb.localEulerAngles.x,wing_lb.localEulerAngles.y+ 180f*Time.deltaTime/tmp_time_cnt,wing_lb.localEulerAngles.z);
							wing_rt.localEulerAngles = new Vector3(wing_rt.localEulerAngles.x,wing_rt.localEulerAngles.y+ 90f*Time.deltaTime/tmp_time_cnt,wing_rt.localEulerAngles.z);
							wing_rb.localEulerAngles = new Vector3(wing_rb.localEulerAngles.x,wing_rb.localEulerAngles.y+ 180f*Time.deltaTime/tmp_time_cnt,wing_rb.localEulerAngles.z);
						}
						if(wing_lt.localEulerAngles.y <= 3f || wing_lt.localEulerAngles.y >=357f)
						{
							wing_lt.localEulerAngles = new Vector3(wing_lt.localEulerAngles.x,0,wing_lt.localEulerAngles.z);
							wing_lb.localEulerAngles = new Vector3(wing_lb.localEulerAngles.x,0,wing_lb.localEulerAngles.z);
							wing_rt.localEulerAngles = new Vector3(wing_rt.localEulerAngles.x,0,wing_rt.localEulerAngles.z);
							wing_rb.localEulerAngles = new Vector3(wing_rb.localEulerAngles.x,0,wing_rb.localEulerAngles.z);
							
						}
							
					}
					
				////////////tama//////////////
				//Fire2・・・赤
				
				if(Input.GetButton("Fire1") && !Input.GetButton("Fire2") && bom_enegi <= 0 && !cant_shot)//BlueSho
				{
					// Above 0.001 the interval uses scaled time, so blue fire slows during a
					// partial bomb. Red, below, always divides by timeScale and keeps real-time
					// spacing.
					if(Time.timeScale > 0.001f)
						blur_span -= Time.deltaTime;
					else
						blur_span -= Time.deltaTime/Time.timeScale;
					
					// The first shot of a press is a single centred bullet; later shots come as a
					// pair at x ±0.4.
					if(blur_span <= 0)
					{
						// Plays the shot sound with the blue pitch rule.
						SoundPitch(false);
						if(!first_blue)
							if(!bangaio_mode)
							{
								Instantiate (blue_amo,this.transform.position+new Vector3(0.4f,0,0.6f) , this.transform.rotation);
								Instantiate (blue_amo,this.transform.position+new Vector3(-0.4f,0,0.6f) , this.transform.rotation);
							}
							else
								Instantiate (ban_blue_amo,this.transform.position+new Vector3(0,0,0.6f) , this.transform.rotation);
						else
						{
							if(!bangaio_mode)
								Instantiate (blue_amo,this.transform.position+new Vector3(0,0,0.6f) , this.transform.rotation);
							else
								Instantiate (ban_blue_amo,this.transform.position+new Vector3(0,0,0.6f) , this.transform.rotation);
							first_blue = false;
						}
						
						//////////SHOTフラッシュ///////////////
						if(Time.timeScale > 0.001f)
							Instantiate (m_flash_blue,this.transform.position+new Vector3(0,0,0.1f) , this.transform.rotation);
						
						blur_span = blur_span_abso;
					}
				}
				else if(Input.GetButton("Fire2") && !Input.GetButton("Fire1") && bom_enegi <= 0 && !cant_shot)//RedShot
				{
					// Dividing by timeScale makes the red interval count real time at any time
					// scale.
					red_span -= Time.deltaTime/Time.timeScale;
					if(red_span <= 0)
					{
						SoundPitch(true);
						if(!first_red)
							if(!bangaio_mode)
							{
								Instantiate (red_amo,this.transform.position+new Vector3(0.4f,0,0.6f) , this.transform.rotation);
								Instantiate (red_amo,this.transform.position+new Vector3(-0.4f,0,0.6f) , this.transform.rotation);
							}
							else
								Instantiate (ban_red_amo,this.transform.position+new Vector3(0,0,0.6f) , this.transform.rotation);
						
						else
						{
							if(!bangaio_mode)
								Instantiate (red_amo,this.transform.position+new Vector3(0,0,0.6f) , this.transform.rotation);
							else
								Instantiate (ban_red_amo,this.transform.position+new Vector3(0,0,0.6f) , this.transform.rotation);
							first_red = false;
						}
						
						/////////SHOTフラッシュ/////////////
						if(Time.timeScale > 0.001f)
							Instantiate (m_flash_red,this.transform.position+new Vector3(0,0,0.1f) , this.transform.rotation);
						red_span = red_span_abso;
					}
				}
				else if(bom_stanby == true && Input.GetButton("Fire1") && Input.GetButton("Fire2") && !is_boming && !prot_mode && !cant_bom)
				{
					// The third branch charges the bomb. The charge effect is spawned once and
					// parented to the ship so it follows and dies with it.
					if(!tmp_chrge)
					{
						tmp_chrge = Instantiate (bom_chrge,this.transform.position , this.transform.rotation)as GameObject;
						tmp_chrge.transform.parent = transform;
					}
					// Charging starts at 30 and gains 70/2.5 = 28 per real second, so it reaches
					// the cap of 100 after 2.5 seconds.
					if(bom_enegi == 0)
						bom_enegi = 30f;
					if(bom_enegi >= 100f)
						bom_enegi = 100f;
					else
						bom_enegi += Time.deltaTime*70/2.5f/(Time.timeScale);
					(GameObject.Find("bom_pow_circle/circle_inside").GetComponent(typeof(circlr_gauge_script))as circlr_gauge_script).gauge_value = bom_enegi;
					
					
				}
				else
				{
					// Releasing either button with a charge launches the bomb.
					if(bom_enegi > 0 && bom_stanby && !is_boming && (!Input.GetButton("Fire2") || !Input.GetButton("Fire1")) && !prot_mode && !cant_bom)
						{
							Destroy(tmp_chrge);
							// A full charge swaps in red_tex and saves the previous texture for
							// restoring later.
							if(bom_enegi >= 100f)
							{
								tmp_blue_tex = player_mat.mainTexture;
								player_mat.mainTexture = red_tex;
							}
							is_boming = true;
							// Energy 60 gives timeScale 0.4 and 3 seconds; energy 100 gives scale
							// 0, which is clamped to 0.001, and 5 seconds. tmp_enegi (0.6) later
							// scales the reload.
							tmp_enegi = bom_enegi/100;
							time_press =(100- bom_enegi)/100;
							if(time_press <= 0)
								time_press = 0.001f;
							bom_timer = 5 * bom_enegi/100;
							
							if(bom_enegi >= 100f)
								Instantiate (rev_mask_obj,this.transform.position+new Vector3(0,3,0) , this.transform.rotation);
							
							tmp_bom =Instantiate (bom_wave,this.transform.position , this.transform.rotation)as GameObject;
							(tmp_bom.GetComponent(typeof(bomb_wave_script))as bomb_wave_script).FixWaveSize(bom_enegi);
							
							bom_timer_abso = bom_timer;
							// A real-time deadline keeps the bomb's length independent of the
							// slowdown.
							bom_timer = Time.realtimeSinceStartup+bom_timer_abso;
							if(bangaio_mode)
								(tmp_bom.GetComponent(typeof(reflect_attack_script))as reflect_attack_script).is_bangaio = true;
							
							tmp_bom_eng = bom_enegi;
							bom_enegi = 0;
							
							// The scale only changes if time is at normal speed. Physics steps are
							// scaled with it, for example 0.02 × 0.4 = 0.008.
							if(Time.timeScale == 1f)
								Time.timeScale = time_press;
							Time.fixedDeltaTime = 0.02F * Time.timeScale;
						}
						
						else if(prot_mode && Input.GetButton("Fire1") && Input.GetButton("Fire2") && !is_boming && ((reload_rimit_abso-reload_rimit)/reload_rimit_abso >= 0.3f) && !cant_bom)
						{
							bom_enegi = (reload_rimit_abso-reload_rimit)/reload_rimit_abso*100;
							(GameObject.Find("bom_pow_circle/circle_inside").GetComponent(typeof(circlr_gauge_script))as circlr_gauge_script).gauge_value = bom_enegi;
							
							
							if(bom_enegi >= 100f)
							{
								tmp_blue_tex = player_mat.mainTexture;
								player_mat.mainTexture = red_tex;
							}
							is_boming = true;
							tmp_enegi = bom_enegi/100;
							time_press =(100- bom_enegi)/100;
							
							if(time_press <= 0)
								time_press = 0.001f;
							bom_timer = 5 * bom_enegi/100;
							
							
							
							if(bom_enegi == 100f)
								Instantiate (rev_mask_obj,this.transform.position+new Vector3(0,3,0) , this.transform.rotation);
							
							tmp_bom =Instantiate (bom_wave,this.transform.position , this.transform.rotation)as GameObject;
							(tmp_bom.GetComponent(typeof(bomb_wave_script))as bomb_wave_script).FixWaveSize(bom_enegi);
							
							bom_timer_abso = bom_timer;
							bom_timer = Time.realtimeSinceStartup+bom_timer_abso;
							
							tmp_bom_eng = bom_enegi;
							bom_enegi = 0;
							
							if(Time.timeScale == 1f)
								Time.timeScale = time_press;
							Time.fixedDeltaTime = 0.02F * Time.timeScale;
						}
						//ギミック充填時の追加処理
						else if(enemy_samon && Input.GetButtonDown("Fire1"))
							EnemyShoot("BLUE");
						else if(enemy_samon && Input.GetButtonDown("Fire2"))
							EnemyShoot("RED");
				}
				
				
				///////////初速処理////////////
				if((!Input.GetButton("Fire2") && !Input.GetButton("Fire1")) || (Input.GetButton("Fire2") && Input.GetButton("Fire1")))
				{
					// With neither button or both buttons held, the intervals and first-shot flags
					// reset, so the next press fires immediately with a single bullet.
					blur_span = 0;
					red_span = 0;
					first_blue = true;
					first_red = true;
				}
				
				////////////ビームボム減退//////////
				if(is_boming)
				{
					// The inner gauge drains by a fixed 0.32 per frame at 0.001, and otherwise by
					// 20 per real second.
					if(Time.timeScale == 0.001f)
						(GameObject.Find("bom_pow_circle/circle_inside").GetComponent(typeof(circlr_gauge_script))as circlr_gauge_script).gauge_value -= 0.32f;
					else
						(GameObject.Find("bom_pow_circle/circle_inside").GetComponent(typeof(circlr_gauge_script))as circlr_gauge_script).gauge_value -= 20*(Time.deltaTime/Time.timeScale);
					
					// Once the deadline passes, the texture is restored only for a full bomb, time
					// returns to normal, and the reload refills to abso times the energy fraction,
					// for example 10 × 0.6 = 6, minus over_enegi. A result at or below zero is
					// re-armed by the next frame's check.
					if(Time.realtimeSinceStartup >= bom_timer)
					{
						
						if(Time.timeScale == 0.001f)
							player_mat.mainTexture = tmp_blue_tex;
						Time.timeScale = 1f;
						Time.fixedDeltaTime = 0.02F;
						// Restores the duration value into bom_timer.
						bom_timer = bom_timer_abso;
						is_boming = false;
						bom_stanby = false;
						if(!prot_mode)
							reload_rimit = reload_rimit_abso * tmp_enegi;
						else
							reload_rimit = reload_rimit_abso;
						reload_rimit -= over_enegi;
						over_enegi = 0;
						Destroy(tmp_bom);
						(GameObject.Find("bom_pow_circle/circle_inside").GetComponent(typeof(circlr_gauge_script))as circlr_gauge_script).gauge_value = 0;
					}
				}
				
				////////////ダメージ処理///////////
				if(controller.collisionFlags != CollisionFlags.None && !is_imotal)
				{
					// Any contact reported by the CharacterController's last Move kills the ship
					// unless it is invincible.
					ImDeth();
				}
			}
			else
			{
				//////////////リサフェン//////////////
				if(regene_timer >= 1.2f)
				{
					// The first respawn frame shows the flame and places the ship at z = -14.
					fier_obj.SetActive(true);
					transform.position = new Vector3(0,0,-14);
					Quaternion tmp_rot = transform.localRotation;
					tmp_rot.z = 180;
					transform.localRotation = tmp_rot;
				}
				else if(regene_timer < 1.2f && regene_timer > 0)
				{
					// Over 1.2 seconds the ship moves 8 units forward and spins once. The flame
					// grows 5% per frame until 0.3 seconds remain, then shrinks 15% per frame.
					transform.Translate(0,0,8*(Time.deltaTime/1.2f));
					transform.Rotate(0,0,360*(Time.deltaTime/1.2f));
					if(regene_timer >= 0.3f)
						fier_obj.transform.localScale = new Vector3(fier_obj.transform.localScale.x,fier_obj.transform.localScale.y,fier_obj.transform.localScale.z*1.05f);
					else if(regene_timer < 0.3f)
						fier_obj.transform.localScale = new Vector3(fier_obj.transform.localScale.x,fier_obj.transform.localScale.y,fier_obj.transform.localScale.z*0.85f);
				}
				else if(regene_timer < 0)
				{
					// Hands control back, which also starts the invincibility blink, and hides the
					// flame.
					is_regenerate = false;
					Quaternion tmp_rot = transform.localRotation;
					tmp_rot.z = 0;
					transform.localRotation = tmp_rot;
					fier_obj.SetActive(false);
					regene_timer = 1.3f;
				}
				regene_timer -= Time.deltaTime;
			}
		}
	}
	
	/// <summary>
	/// Spawns an enemy of the given colour that moves straight at the heading of the object tagged
	/// BOSS. Atan2 of the boss's local x and z gives that heading in degrees. The spawn point is
	/// the raycast hit from 5 units below the ship, raised by 5.
	/// </summary>
	public virtual void EnemyShoot(string e_color)
	{
		Vector3 screenPos = transform.InverseTransformPoint(GameObject.FindWithTag("BOSS").transform.position);
 		float angle = Mathf.Atan2(screenPos.x, screenPos.z) * Mathf.Rad2Deg ;
 		
 		  RaycastHit hitInfo = new RaycastHit();
        Physics.Raycast(transform.position+new Vector3(0,-5,0), -screenPos, out hitInfo);
 		
 		if(e_color == "BLUE")
 		tmp_baret = Instantiate (blue_enemy,hitInfo.point+new Vector3(0,5,0) , this.transform.rotation)as GameObject;
 		else if(e_color == "RED")
 		tmp_baret = Instantiate (red_enemy,hitInfo.point+new Vector3(0,5,0) , this.transform.rotation)as GameObject;
 		
 		
 		(tmp_baret.GetComponent(typeof(enemy_move_script))as enemy_move_script).move_mode = "STRAIGHT";
 		(tmp_baret.GetComponent(typeof(enemy_move_script))as enemy_move_script).action_value = new Vector3(angle,10,0);
 		
 		
	}
	
	/// <summary>
	/// Shortens the reload by time_cont when the bomb is not ready and not active, and always in
	/// prot_mode. During a bomb the amount goes to over_enegi instead, which is taken off the next
	/// refill.
	/// </summary>
	public virtual void BomLimitDown(float time_cont)
	{
		if((!bom_stanby && reload_rimit > 0f && !is_boming) || prot_mode )
		{
			reload_rimit -= time_cont;
			if(reload_rimit <= 0)
			{	
				reload_rimit = 0;
				bom_stanby = true;
			}	
		}
		if(is_boming)
			over_enegi += time_cont;
	}
	
	/// <summary>
	/// Red shots and normal or 0.001 scales play at pitch 1. In between, the blue pitch sits
	/// halfway from the scale to 1: scale 0.4 gives 0.7.
	/// </summary>
	public virtual void SoundPitch(bool red_se)
	{
		if(red_se)
			audio.pitch = 1f;
		else if(Time.timeScale >= 1f || Time.timeScale <= 0.001f)//プレイ時と倒された時
			audio.pitch = 1f;
		else if(Time.timeScale < 1f && Time.timeScale > 0.001f)
		{
			audio.pitch = 1f-(1f-Time.timeScale)/2;
		}
		audio.Play();
	}
	
	/// <summary>
	/// Acts only when the ship is not invincible. It undoes any bomb slowdown and texture swap,
	/// removes the bomb wave, zeroes both gauges and tells the combo and score scripts before
	/// spawning dead_fire and destroying the ship.
	/// </summary>
	public virtual void ImDeth()
	{
		if(!is_imotal)
	 	{
	 		if(Time.timeScale == 0.001f)
				player_mat.mainTexture = tmp_blue_tex;
			Time.timeScale = 1f;
			Time.fixedDeltaTime = 0.02F;
			
			Destroy(tmp_bom);
			
			(GameObject.Find("bom_pow_circle/circle_inside").GetComponent(typeof(circlr_gauge_script))as circlr_gauge_script).gauge_value = 0;
			(GameObject.Find("bom_pow_circle/circle_outside").GetComponent(typeof(circlr_gauge_script))as circlr_gauge_script).gauge_value = 0;
			
			(GameObject.Find("gui_camera/combo_counter").GetComponent(typeof(combo_count_script))as combo_count_script).CntReset();
			(GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))as scoer_count_script).DeadPlayer();
			
			
			
			Instantiate (dead_fire,this.transform.position+new Vector3(0,3,0) , this.transform.rotation);
			
		 	Destroy(this.gameObject);
	 	}
	}
	
}
