/*
 * Spawns a scripted series of objects. When time_count reaches take_time[enemy_number], it
 * instantiates that enemy_obj at this position plus offset_pos and hands act_mode and act_value to
 * any enemy_move_script. It then steps to the next index and destroys itself after the last one.
 */
using System;
using UnityEngine;

[Serializable]
public class loc_schedule_script : MonoBehaviour
{
	public string comment;
	public bool is_red;
	/// <summary>
	/// These parallel arrays are indexed by enemy_number. time_count never resets, so take_time
	/// holds times counted from the start. At most one entry spawns per frame, so entries with
	/// equal times spawn on consecutive frames.
	/// </summary>
	public float[] take_time;
	public GameObject[] enemy_obj;
	public string[] act_mode;
	public Vector3[] act_value;
	public Vector3[] offset_pos;
	public float time_count;
	public int enemy_number;
	GameObject tmp_enemy;
	
	public virtual void Update()
	{
		if (is_red)
		{
			// With is_red set, unscaled frame time is used. A frame of 0.2 s or more adds only
			// 0.016 s, so a 0.5 s stall advances the count by 0.016.
			if (!(Time.deltaTime / Time.timeScale < 0.2f))
			{
				time_count += 0.016f;
			}
			else
			{
				time_count += Time.deltaTime / Time.timeScale;
			}
		}
		else
		{
			time_count += Time.deltaTime;
		}
		if (!(time_count < take_time[enemy_number]))
		{
			tmp_enemy = ((GameObject)UnityEngine.Object.Instantiate(enemy_obj[enemy_number], transform.position + offset_pos[enemy_number], transform.rotation));
			if (tmp_enemy.GetComponent(typeof(enemy_move_script)))
			{
				((enemy_move_script)tmp_enemy.GetComponent(typeof(enemy_move_script))).move_mode = act_mode[enemy_number];
				((enemy_move_script)tmp_enemy.GetComponent(typeof(enemy_move_script))).action_value = act_value[enemy_number];
			}
			enemy_number++;
			if (enemy_number >= take_time.Length)
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
}
