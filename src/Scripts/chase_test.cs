/*
 * Moves a homer with the same steering as chase_amo_script, toward a target_obj set in the
 * inspector, always on scaled time and with no collision handling. The lock ends only when the aim
 * point is within 0.5 of the target and the target is within neer_dist. With re_lock set, it locks
 * again at far_dist or farther.
 */
using System;
using UnityEngine;

[Serializable]
public class chase_test : MonoBehaviour
{
	public GameObject target_obj;

	public float neer_dist;

	public float far_dist;

	public float move_speed;

	public float max_speed;

	public float acsel_time;

	public float turn_speed;

	private float turn_speed_abso;

	public float start_delay;

	public bool lock_on;

	public bool re_lock;

	private Vector3 target_point;

	private Vector3 move_vect;

	private Vector3 tmp_vct;

	private CharacterController controller;

	private float tmp_time;

	private float tmp_dist;

	public virtual void Start()
	{
		turn_speed_abso = turn_speed;
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		move_vect = transform.TransformDirection(Vector3.forward);
		// The first aim point lies 20 × move_speed ahead, so steering starts from the current
		// heading.
		target_point = transform.position + move_vect * move_speed * 20f;
	}

	public virtual void Update()
	{
		// With no target, the object still moves every frame along the last move_vect.
		if (target_obj)
		{
			start_delay -= Time.deltaTime;
			tmp_dist = Vector3.Distance(transform.position, target_obj.transform.position);
			if (lock_on && !(start_delay > 0f))
			{
				if (!(tmp_time >= 1f))
				{
					tmp_time += Time.deltaTime / acsel_time;
				}
				move_speed = Mathf.SmoothStep(move_speed, max_speed, tmp_time);
				// turn_speed falls by one per second until it reaches a tenth of its start value,
				// and it stops falling within far_dist × 0.1 of the target.
				if (!(turn_speed <= turn_speed_abso * 0.1f) && !(far_dist * 0.1f >= tmp_dist))
				{
					turn_speed -= Time.deltaTime;
				}
				if (!(Vector3.Distance(target_point, target_obj.transform.position) > 0.5f) && !(tmp_dist > neer_dist))
				{
					lock_on = false;
				}
				target_point = Vector3.SmoothDamp(target_point, target_obj.transform.position, ref tmp_vct, turn_speed);
				transform.LookAt(target_point);
				move_vect = transform.TransformDirection(Vector3.forward);
				Debug.DrawLine(transform.position, target_point);
			}
			if (!lock_on && re_lock && !(far_dist > tmp_dist))
			{
				// Re-locking puts the aim point far_dist ahead and restores the starting
				// turn_speed, so the pursuit starts over.
				target_point = transform.position + move_vect * far_dist;
				turn_speed = turn_speed_abso;
				lock_on = true;
			}
		}
		controller.Move(move_vect * move_speed * Time.deltaTime);
	}
}
