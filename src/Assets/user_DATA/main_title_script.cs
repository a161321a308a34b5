/*
 * Runs the title screen as a state machine on screen_no. State 0 uses rogo_view_time[0] to [3] as
 * countdowns to fade the logo in, hold it, fade it out and wait. It then moves the camera and
 * starts music. State 1 waits for a key press. State 10 waits for a frame with no new press before
 * enabling the menu. State 3 returns to the menu on a key press.
 */
using System;
using UnityEngine;

[Serializable]
public class main_title_script : MonoBehaviour
{
	public int screen_no;
	public float[] rogo_view_time;
	float tmp_time;
	public Material zenrizo_rogo_mat;
	public Camera main_camera;
	public Camera bg_camera;
	public GameObject text_0;
	public GameObject text_1;
	public int selected_no;
	public bool axis_on;
	public AudioClip click_se;
	
	public virtual void Start()
	{
		// Keeps a 1.6 aspect window. A display 1024 wide gets 1024x640, and anything 1088 or wider
		// gets 1088x680.
		if (Screen.currentResolution.width < 1088)
		{
			Screen.SetResolution(Screen.currentResolution.width, (int)(Screen.currentResolution.width / 1.6f), false);
		}
		else
		{
			Screen.SetResolution(1088, 680, false);
		}
		screen_no = 0;
		Vector3 temp_position = main_camera.transform.position;
		temp_position.x = -20;
		main_camera.transform.position = temp_position;
		// tmp_time stores each phase's starting length so the alpha can be a fraction of it,
		// because rogo_view_time is decremented in place.
		tmp_time = rogo_view_time[0];
		Color temp_color = zenrizo_rogo_mat.color;
		temp_color.a = 0;
		zenrizo_rogo_mat.color = temp_color;
		text_0.renderer.enabled = true;
	}
	
	public virtual void Update()
	{
		Color temp_color;
		Vector3 temp_position;
		if (screen_no == 0)
		{
			if (!(rogo_view_time[0] <= 0))
			{
				temp_color = zenrizo_rogo_mat.color;
				// With rogo_view_time[0] starting at 2, after 0.5 s the alpha is 1 - 1.5/2 = 0.25.
				temp_color.a = 1 - rogo_view_time[0] / tmp_time;
				zenrizo_rogo_mat.color = temp_color;
				rogo_view_time[0] -= Time.deltaTime;
				if (!(rogo_view_time[0] > 0))
				{
					tmp_time = rogo_view_time[1];
				}
			}
			else
			{
				if (!(rogo_view_time[1] <= 0))
				{
					temp_color = zenrizo_rogo_mat.color;
					temp_color.a = 1;
					zenrizo_rogo_mat.color = temp_color;
					rogo_view_time[1] -= Time.deltaTime;
					if (!(rogo_view_time[1] > 0))
					{
						tmp_time = rogo_view_time[2];
					}
				}
				else
				{
					if (!(rogo_view_time[2] <= 0))
					{
						temp_color = zenrizo_rogo_mat.color;
						temp_color.a = rogo_view_time[2] / tmp_time;
						zenrizo_rogo_mat.color = temp_color;
						rogo_view_time[2] -= Time.deltaTime;
						if (!(rogo_view_time[2] > 0))
						{
							temp_color = zenrizo_rogo_mat.color;
							temp_color.a = 0;
							zenrizo_rogo_mat.color = temp_color;
						}
					}
					else
					{
						if (!(rogo_view_time[3] <= 0))
						{
							rogo_view_time[3] -= Time.deltaTime;
							if (!(rogo_view_time[3] > 0))
							{
								temp_position = main_camera.transform.position;
								temp_position.x = 0;
								main_camera.transform.position = temp_position;
								bg_camera.clearFlags = CameraClearFlags.Skybox;
								screen_no = 1;
								main_camera.audio.Play();
							}
						}
					}
				}
			}
			// A key held during the fade-in or the hold ends phase 0 and cuts the hold to 0.01 s,
			// leaving the fade-out and the final wait.
			if (Input.anyKey && !(rogo_view_time[2] <= 0) && !(rogo_view_time[1] <= 0))
			{
				rogo_view_time[0] = 0;
				rogo_view_time[1] = 0.01f;
			}
		}
		if (Input.anyKeyDown && screen_no == 1)
		{
			audio.clip = click_se;
			audio.Play();
			((select_menu_script)text_1.GetComponent(typeof(select_menu_script))).SetButtomPosition();
			text_0.renderer.enabled = false;
			// Going through state 10 delays setting selest_active until a frame with no new key
			// press.
			screen_no = 10;
		}
		else if (!Input.anyKeyDown && screen_no == 10)
		{
			((select_menu_script)text_1.GetComponent(typeof(select_menu_script))).selest_active = true;
			screen_no = 2;
		}
		else if (Input.anyKeyDown && screen_no == 3)
		{
			// From state 3, a key press runs OnButtomClick(-1) as a coroutine, sets the state back
			// to 2 and puts the camera back at x 0.
			StartCoroutine_Auto(((select_menu_script)text_1.GetComponent(typeof(select_menu_script))).OnButtomClick(-1));
			screen_no = 2;
			temp_position = main_camera.transform.position;
			temp_position.x = 0;
			main_camera.transform.position = temp_position;
		}
	}
	
	public virtual void Main()
	{
	}
	
}
