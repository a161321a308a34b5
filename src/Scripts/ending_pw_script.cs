/*
 * Plays a timed sequence. For 1.6 s the object spins one full turn around z while moving in a
 * straight line from its start to set_position. Over the first 0.6 s, back_fire's z scale grows
 * from zero to about one. From 2 s on, it starts the two camera animations on "boss_camera" and
 * "boss_camera_sub" and switches the main camera to skybox clearing.
 */
using System;
using UnityEngine;

[Serializable]
public class ending_pw_script : MonoBehaviour
{
	public float act_timer;

	public Vector3 set_position;

	private Vector3 start_postion;

	public GameObject back_fire;

	private GameObject end_cam_obj;

	private GameObject end_sub_cam_obj;

	public virtual void Start()
	{
		start_postion = transform.position;
		Vector3 localScale = back_fire.transform.localScale;
		localScale.z = 0f;
		back_fire.transform.localScale = localScale;
		end_cam_obj = GameObject.Find("boss_camera");
		end_sub_cam_obj = GameObject.Find("boss_camera_sub");
	}

	public virtual void Update()
	{
		act_timer += Time.deltaTime;
		if (!(act_timer > 1.6f))
		{
			transform.Rotate(0f, 0f, 360f * (Time.deltaTime / 1.6f));
			// Linear interpolation: at act_timer 0.8 the object is halfway from start_postion to
			// set_position.
			transform.position = (set_position - start_postion) * (act_timer / 1.6f) + start_postion;
		}
		if (!(act_timer > 0.6f))
		{
			Vector3 localScale = back_fire.transform.localScale;
			localScale.z += Time.deltaTime / 0.6f;
			back_fire.transform.localScale = localScale;
		}
		// This check repeats every frame after 2 s, so both animations start again whenever the
		// main camera animation is not playing.
		if (!(act_timer < 2f) && !end_cam_obj.animation.IsPlaying("ending_camera_anim"))
		{
			end_cam_obj.animation.Play("ending_camera_anim");
			end_sub_cam_obj.animation.Play("ending_s-camera_anim");
			end_cam_obj.camera.clearFlags = CameraClearFlags.Skybox;
		}
	}
}
