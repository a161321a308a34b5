/*
 * Keeps the object facing the object tagged "BOSS" and counts time in act_timer. At enter_time it
 * shows the hidden "main_mesh" child and slides it from offset_pos back to the local origin, then
 * fires shot_obj once at shot_time.
 */
using System;
using UnityEngine;

[Serializable]
public class ending_enemy_script : MonoBehaviour
{
	public float act_timer;

	private float tmp_timer;

	private bool move_in;

	public float enter_time;

	public Vector3 offset_pos;

	private Transform my_mesh;

	private GameObject target_obj;

	public float shot_time;

	public GameObject shot_obj;

	public virtual void Start()
	{
		target_obj = GameObject.FindWithTag("BOSS");
		my_mesh = transform.Find("main_mesh");
		my_mesh.gameObject.renderer.enabled = false;
		my_mesh.localPosition = offset_pos;
	}

	public virtual void Update()
	{
		act_timer += Time.deltaTime;
		if (target_obj)
		{
			transform.LookAt(target_obj.transform.position);
		}
		if (act_timer >= enter_time && !my_mesh.gameObject.renderer.enabled)
		{
			my_mesh.gameObject.renderer.enabled = true;
			move_in = true;
		}
		if (move_in)
		{
			tmp_timer += Time.deltaTime;
			// Works out to offset_pos × (1 − tmp_timer), so the mesh reaches the origin after one
			// second: at 0.5 s it sits at half the offset.
			my_mesh.localPosition = Vector3.zero - offset_pos * tmp_timer + offset_pos;
			if (tmp_timer > 1f)
			{
				move_in = false;
			}
		}
		if (!(act_timer < shot_time) && shot_obj)
		{
			GameObject shot = (GameObject)UnityEngine.Object.Instantiate(shot_obj, transform.position, transform.rotation);
			shot.rigidbody.AddRelativeForce(0f, 0f, 900f);
			// Clearing the prefab reference makes the shot fire only once.
			shot_obj = null;
		}
	}
}
