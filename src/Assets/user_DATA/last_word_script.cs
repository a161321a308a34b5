using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class last_word_script : MonoBehaviour
{
	public float[] event_timer;
	public int event_count;
	public GameObject word_01;
	public GameObject word_02;
	public GameObject word_03;
	public GameObject word_04;
	public GameObject word_05;
	
	public last_word_script() {}
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		float new_alpha;
		Color temp_color;
		float new_alpha_1;
		Color temp_color_1;
		float new_alpha_2;
		Color temp_color_2;
		float new_alpha_3;
		Color temp_color_3;
		float new_alpha_4;
		Color temp_color_4;
		float new_alpha_5;
		Color temp_color_5;
		float new_alpha_6;
		Color temp_color_6;
		float new_alpha_7;
		Color temp_color_7;
		float new_alpha_8;
		Color temp_color_8;
		float new_alpha_9;
		Color temp_color_9;
		float new_alpha_10;
		Color temp_color_10;
		float new_alpha_11;
		Color temp_color_11;
		float new_alpha_12;
		Color temp_color_12;
		float new_color;
		Color temp_color_13;
		if (event_count == 0)
		{
			new_alpha = 1 - event_timer[event_count] / 1f;
			temp_color = ((Color)gameObject.renderer.material.color);
			temp_color.a = new_alpha;
			gameObject.renderer.material.color = temp_color;
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				event_count++;
			}
		}
		else if (event_count == 1)
		{
			new_alpha_1 = 1 - event_timer[event_count] / 1f;
			temp_color_1 = ((Color)word_01.renderer.material.color);
			temp_color_1.a = new_alpha_1;
			word_01.renderer.material.color = temp_color_1;
			new_alpha_2 = 1 - event_timer[event_count] / 1f;
			temp_color_2 = ((Color)word_02.renderer.material.color);
			temp_color_2.a = new_alpha_2;
			word_02.renderer.material.color = temp_color_2;
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				event_count++;
			}
		}
		else if (((((event_count == 2) || (event_count == 5)) || (event_count == 8)) || (event_count == 10)))
		{
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				event_count++;
			}
		}
		else if (event_count == 3)
		{
			new_alpha_3 = event_timer[event_count] / 1f;
			temp_color_3 = ((Color)word_01.renderer.material.color);
			temp_color_3.a = new_alpha_3;
			word_01.renderer.material.color = temp_color_3;
			new_alpha_4 = event_timer[event_count] / 1f;
			temp_color_4 = ((Color)word_02.renderer.material.color);
			temp_color_4.a = new_alpha_4;
			word_02.renderer.material.color = temp_color_4;
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				event_count++;
			}
		}
		else if (event_count == 4)
		{
			new_alpha_5 = 1 - event_timer[event_count] / 1f;
			temp_color_5 = ((Color)word_03.renderer.material.color);
			temp_color_5.a = new_alpha_5;
			word_03.renderer.material.color = temp_color_5;
			new_alpha_6 = 1 - event_timer[event_count] / 1f;
			temp_color_6 = ((Color)word_04.renderer.material.color);
			temp_color_6.a = new_alpha_6;
			word_04.renderer.material.color = temp_color_6;
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				event_count++;
			}
		}
		else if (event_count == 6)
		{
			new_alpha_7 = event_timer[event_count] / 1f;
			temp_color_7 = ((Color)word_03.renderer.material.color);
			temp_color_7.a = new_alpha_7;
			word_03.renderer.material.color = temp_color_7;
			new_alpha_8 = event_timer[event_count] / 1f;
			temp_color_8 = ((Color)word_04.renderer.material.color);
			temp_color_8.a = new_alpha_8;
			word_04.renderer.material.color = temp_color_8;
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				event_count++;
			}
		}
		else if (event_count == 7)
		{
			new_alpha_9 = 1 - event_timer[event_count] / 1f;
			temp_color_9 = ((Color)word_05.renderer.material.color);
			temp_color_9.a = new_alpha_9;
			word_05.renderer.material.color = temp_color_9;
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				event_count++;
			}
		}
		else if (event_count == 9)
		{
			new_alpha_10 = event_timer[event_count] / 1f;
			temp_color_10 = ((Color)word_05.renderer.material.color);
			temp_color_10.a = new_alpha_10;
			word_05.renderer.material.color = temp_color_10;
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				event_count++;
			}
		}
		else if (event_count == 11)
		{
			new_alpha_11 = event_timer[event_count] / 1f;
			temp_color_11 = ((Color)gameObject.renderer.material.color);
			temp_color_11.r = new_alpha_11;
			gameObject.renderer.material.color = temp_color_11;
			new_alpha_12 = event_timer[event_count] / 1f;
			temp_color_12 = ((Color)gameObject.renderer.material.color);
			temp_color_12.g = new_alpha_12;
			gameObject.renderer.material.color = temp_color_12;
			new_color = event_timer[event_count] / 1f;
			temp_color_13 = ((Color)gameObject.renderer.material.color);
			temp_color_13.b = new_color;
			gameObject.renderer.material.color = temp_color_13;
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				Application.LoadLevel("main_title");
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
}
