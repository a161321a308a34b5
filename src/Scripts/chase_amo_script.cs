/*
 * Steers a projectile toward the object named "player_01" and moves it through its
 * CharacterController every frame, ending on collision. While locked on, it gathers speed toward
 * max_speed, pulls a smoothed aim point onto the player and faces it. It lets go inside neer_dist
 * and, with re_lock set, locks again once at least far_dist away. When is_red is set, every timed
 * step uses unscaled time, with frames of 0.2 s or more counted as a fixed 0.016 s.
 */
using System;
using UnityEngine;

[Serializable]
public class chase_amo_script : MonoBehaviour
{
	public string comment;

	public float move_speed;

	public float max_speed;

	public float acsel_time;

	public bool is_red;

	private GameObject target_obj;

	public float neer_dist;

	public float far_dist;

	public float turn_speed;

	/// <summary>
	/// Starting turn_speed, kept so a re-lock can restore it and so it can serve as the lower bound
	/// for turn_speed.
	/// </summary>
	private float turn_speed_abso;

	/// <summary>
	/// Counted down in every frame that has a target; homing starts only once it is no longer
	/// positive.
	/// </summary>
	public float start_delay;

	public bool lock_on;

	public bool re_lock;

	private Vector3 target_point;

	private Vector3 move_vect;

	/// <summary>
	/// Velocity that SmoothDamp keeps for target_point between frames.
	/// </summary>
	private Vector3 tmp_vct;

	private CharacterController controller;

	/// <summary>
	/// Acceleration progress: it reaches 1 after acsel_time seconds of lock-on and is then no
	/// longer increased.
	/// </summary>
	private float tmp_time;

	private float tmp_dist;

	public virtual void Start()
	{
		turn_speed_abso = turn_speed;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		move_vect = transform.TransformDirection(Vector3.forward);
		// The first aim point lies 20 × move_speed along the facing, so the first homing frames
		// turn only slightly.
		target_point = transform.position + move_vect * move_speed * 20f;
		// Without a player there is no target, and Update only moves the projectile straight
		// ahead.
		if (GameObject.Find("player_01"))
		{
			target_obj = GameObject.Find("player_01");
		}
	}

	public virtual void Update()
	{
		if (target_obj)
		{
			if (is_red)
			{
				// Example: deltaTime 0.01 at timeScale 0.5 counts as 0.02 s of unscaled time.
				if (Time.deltaTime / Time.timeScale < 0.2f)
				{
					start_delay -= Time.deltaTime / Time.timeScale;
				}
				else
				{
					start_delay -= 0.016f;
				}
			}
			else
			{
				start_delay -= Time.deltaTime;
			}
			tmp_dist = Vector3.Distance(transform.position, target_obj.transform.position);
			if (lock_on && !(start_delay > 0f))
			{
				if (tmp_dist <= neer_dist)
				{
					lock_on = false;
				}
				if (!(tmp_time >= 1f))
				{
					if (is_red)
					{
						if (Time.deltaTime / Time.timeScale < 0.2f)
						{
							tmp_time += Time.deltaTime / Time.timeScale / acsel_time;
						}
						else
						{
							tmp_time += 0.016f / acsel_time;
						}
					}
					else
					{
						tmp_time += Time.deltaTime / acsel_time;
					}
				}
				// The start value is the speed from the last frame, so the speed closes on
				// max_speed faster than one SmoothStep curve would.
				move_speed = Mathf.SmoothStep(move_speed, max_speed, tmp_time);
				// A smaller smooth time makes the aim follow the player more tightly. turn_speed
				// falls by one per second until it reaches 10% of its start value (2 stops at
				// 0.2), and it stops falling within far_dist × 0.1 of the player.
				if (!(turn_speed <= turn_speed_abso * 0.1f) && !(far_dist * 0.1f >= tmp_dist))
				{
					if (is_red)
					{
						if (Time.deltaTime / Time.timeScale < 0.2f)
						{
							turn_speed -= Time.deltaTime / Time.timeScale;
						}
						else
						{
							turn_speed -= 0.016f;
						}
					}
					else
					{
						turn_speed -= Time.deltaTime;
					}
				}
				if (!(Vector3.Distance(target_point, target_obj.transform.position) > 0.5f) && !(tmp_dist > neer_dist))
				{
					lock_on = false;
				}
				if (is_red)
				{
					if (Time.deltaTime / Time.timeScale < 0.2f)
					{
						// SmoothDamp advances by the scaled deltaTime, so multiplying the smooth
						// time by timeScale keeps the damping at the same pace in unscaled time.
						target_point = Vector3.SmoothDamp(target_point, target_obj.transform.position, ref tmp_vct, turn_speed * Time.timeScale);
					}
					else
					{
						target_point = Vector3.SmoothDamp(target_point, target_obj.transform.position, ref tmp_vct, turn_speed);
					}
				}
				else
				{
					target_point = Vector3.SmoothDamp(target_point, target_obj.transform.position, ref tmp_vct, turn_speed);
				}
				transform.LookAt(target_point);
				// Movement always follows the current facing, so the projectile travels toward the
				// aim point and not straight at the player.
				move_vect = transform.TransformDirection(Vector3.forward);
				Debug.DrawLine(transform.position, target_point);
			}
			if (!lock_on && re_lock && !(far_dist > tmp_dist))
			{
				// The new aim point starts far_dist ahead along the current heading, so the turn
				// back begins gently.
				target_point = transform.position + move_vect * far_dist;
				turn_speed = turn_speed_abso;
				lock_on = true;
			}
		}
		if (is_red)
		{
			if (Time.deltaTime / Time.timeScale < 0.2f)
			{
				controller.Move(move_vect * move_speed * Time.deltaTime / Time.timeScale);
			}
			else
			{
				controller.Move(move_vect * move_speed * 0.016f);
			}
		}
		else
		{
			controller.Move(move_vect * move_speed * Time.deltaTime);
		}
	}

	/// <summary>
	/// Every hit that is handled destroys the projectile. Layer 9 also reports the player's death
	/// to "game_master" and "player_01", and layer 16 first passes the hit point and is_red to that
	/// object's reflect_attack_script.
	/// </summary>
	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.gameObject.layer == 9)
		{
			((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).DeadPlayer();
			((player_move_script)GameObject.Find("player_01").GetComponent(typeof(player_move_script))).ImDeth();
			UnityEngine.Object.Destroy(gameObject);
		}
		else if (hit.gameObject.layer == 0)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		else if (hit.gameObject.layer == 15)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
		else if (hit.gameObject.layer == 16)
		{
			((reflect_attack_script)hit.gameObject.GetComponent(typeof(reflect_attack_script))).ReflectAttack(hit.point, is_red);
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
