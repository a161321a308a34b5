/*
 * Moves a shot along world z through its CharacterController each frame and handles whatever it
 * hits by layer. Layers 12 and 13 deal attack_power, spawn hit_effect_obj and destroy the shot.
 * Layer 15 only spawns the effect and destroys the shot. Layer 0 only destroys it.
 */
using System;
using UnityEngine;

[Serializable]
public class player_amo_script : MonoBehaviour
{
	public float move_speed;
	public float attack_power;
	public bool is_red;
	public GameObject hit_effect_obj;
	CharacterController controller;
	
	public virtual void Start()
	{
		controller = ((CharacterController)GetComponent(typeof(CharacterController)));
	}
	
	public virtual void Update()
	{
		if (is_red)
		{
			// With is_red set, the shot moves on unscaled time. A frame of 0.2 s or more moves it
			// only by a fixed 0.016 s step.
			if (!(Time.deltaTime / Time.timeScale < 0.2f))
			{
				controller.Move(new Vector3(0, 0, move_speed) * 0.016f);
			}
			else
			{
				controller.Move(new Vector3(0, 0, move_speed) * Time.deltaTime / Time.timeScale);
			}
		}
		else
		{
			controller.Move(new Vector3(0, 0, move_speed) * Time.deltaTime);
		}
	}
	
	public virtual void OnControllerColliderHit( ControllerColliderHit hit )
	{
		if (hit.gameObject.layer == 12)
		{
			// On layer 12, damage is skipped while timeScale is 0.001 or less, but the shot is
			// still used up. Layer 13 always applies damage.
			if (!(Time.timeScale <= 0.001f))
			{
				// A boss_hit_script on the hit object takes priority. Without one, the damage goes
				// to the enemy_move_script on its parent.
				if (hit.transform.gameObject.GetComponent(typeof(boss_hit_script)))
				{
					((boss_hit_script)hit.transform.gameObject.GetComponent(typeof(boss_hit_script))).HitDamage(attack_power);
				}
				else
				{
					((enemy_move_script)hit.transform.parent.gameObject.GetComponent(typeof(enemy_move_script))).HitDamage(attack_power);
				}
			}
			UnityEngine.Object.Instantiate(hit_effect_obj, transform.position, transform.rotation);
			UnityEngine.Object.Destroy(gameObject);
		}
		else if (hit.gameObject.layer == 13)
		{
			if (hit.transform.gameObject.GetComponent(typeof(boss_hit_script)))
			{
				((boss_hit_script)hit.transform.gameObject.GetComponent(typeof(boss_hit_script))).HitDamage(attack_power);
			}
			else
			{
				((enemy_move_script)hit.transform.parent.gameObject.GetComponent(typeof(enemy_move_script))).HitDamage(attack_power);
			}
			UnityEngine.Object.Instantiate(hit_effect_obj, transform.position, transform.rotation);
			UnityEngine.Object.Destroy(gameObject);
		}
		else if (hit.gameObject.layer == 15)
		{
			UnityEngine.Object.Instantiate(hit_effect_obj, transform.position, transform.rotation);
			UnityEngine.Object.Destroy(gameObject);
		}
		else if (hit.gameObject.layer == 0)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
	
	public virtual void Main()
	{
	}
	
}
