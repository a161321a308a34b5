/*
 * Moves a bullet through its CharacterController, either at a fixed compass angle on the XZ plane
 * or toward the object named "player_01" as aimed at spawn. The speed drops by speed_down each
 * second. Start adds a random offset to the spawn point and a random percentage to the speed and
 * angle. When is_red is set, timing uses unscaled time, with frames of 0.2 s or more counted as
 * 0.016 s. A collision on one of four layers ends the bullet.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy_amo_script : MonoBehaviour
{
	public string comment;

	public float move_speed;

	/// <summary>
	/// Degrees clockwise from +z: 0 gives (0,0,1) and 90 gives (1,0,0).
	/// </summary>
	public float move_angle;

	public bool is_red;

	public bool to_player;

	public float speed_down;

	/// <summary>
	/// Radius of the random offset on the XZ plane, applied once at spawn.
	/// </summary>
	public float random_position;

	/// <summary>
	/// Percent jitter: with move_speed 10 and random_speed 20, the speed becomes a value from 8 to
	/// 12.
	/// </summary>
	public float random_speed;

	public float random_angle;

	/// <summary>
	/// Direction to the player fixed at spawn; the bullet does not follow the player afterwards.
	/// </summary>
	private Vector3 to_p_angle;

	private CharacterController controller;

	public virtual void Start()
	{
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		Vector2 vector = UnityEngine.Random.insideUnitCircle * random_position;
		transform.position = transform.position + new Vector3(vector.x, 0f, vector.y);
		if (random_speed != 0)
		{
			move_speed += move_speed * UnityEngine.Random.Range(random_speed * -1f, random_speed) / 100f;
		}
		if (random_angle != 0)
		{
			// The jitter is a percentage of move_angle itself, so an angle of 0 never changes.
			move_angle += move_angle * UnityEngine.Random.Range(random_angle * -1f, random_angle) / 100f;
		}
		if (to_player && GameObject.Find("player_01"))
		{
			to_p_angle = GameObject.Find("player_01").transform.position - transform.position;
			if (random_angle != 0)
			{
				// Only x and z get jitter; y keeps the height difference before normalizing.
				to_p_angle.x = to_p_angle.x + to_p_angle.x * UnityEngine.Random.Range(random_angle * -1f, random_angle) / 100f;
				to_p_angle.z = to_p_angle.z + to_p_angle.z * UnityEngine.Random.Range(random_angle * -1f, random_angle) / 100f;
			}
			to_p_angle.Normalize();
		}
		else if (to_player && !GameObject.Find("player_01"))
		{
			to_player = false;
			// With no player to aim at, the bullet falls back to 180°, straight along −z.
			move_angle = 180f;
		}
	}

	public virtual void Update()
	{
		if (is_red)
		{
			if (to_player)
			{
				if (Time.deltaTime / Time.timeScale < 0.2f)
				{
					controller.Move(to_p_angle * move_speed * Time.deltaTime / Time.timeScale);
					move_speed -= speed_down * Time.deltaTime / Time.timeScale;
				}
				else
				{
					controller.Move(to_p_angle * move_speed * 0.016f);
					move_speed -= speed_down * 0.016f;
				}
			}
			else if (Time.deltaTime / Time.timeScale < 0.2f)
			{
				controller.Move(new Vector3(Mathf.Sin(move_angle * Mathf.Deg2Rad), 0f, Mathf.Cos(move_angle * Mathf.Deg2Rad)) * move_speed * Time.deltaTime / Time.timeScale);
				move_speed -= speed_down * Time.deltaTime / Time.timeScale;
			}
			else
			{
				controller.Move(new Vector3(Mathf.Sin(move_angle * Mathf.Deg2Rad), 0f, Mathf.Cos(move_angle * Mathf.Deg2Rad)) * move_speed * 0.016f);
				move_speed -= speed_down * 0.016f;
			}
		}
		else
		{
			if (to_player)
			{
				controller.Move(to_p_angle * move_speed * Time.deltaTime);
			}
			else
			{
				controller.Move(new Vector3(Mathf.Sin(move_angle * Mathf.Deg2Rad), 0f, Mathf.Cos(move_angle * Mathf.Deg2Rad)) * move_speed * Time.deltaTime);
			}
			move_speed -= speed_down * Time.deltaTime;
		}
	}

	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (hit.gameObject.layer == 9)
		{
			// Hitting layer 9 reports a death only when the player's is_imotal is false, and the
			// bullet is destroyed either way.
			if (!((player_move_script)GameObject.Find("player_01").GetComponent(typeof(player_move_script))).is_imotal)
			{
				((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).DeadPlayer();
				((player_move_script)GameObject.Find("player_01").GetComponent(typeof(player_move_script))).ImDeth();
			}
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
