/*
 * Plays a timed fade sequence driven by event_count, which picks both the current step and its
 * countdown in event_timer. Each frame the active step sets an alpha from the time left, subtracts
 * Time.deltaTime, and moves on once that time reaches zero or below. Steps 2, 5, 8 and 10 only
 * wait. The other steps fade this object or the word objects in or out, and step 11 darkens this
 * object before loading main_title.
 */
using System;
using UnityEngine;

[Serializable]
public class last_word_script : MonoBehaviour
{
	/// <summary>
	/// Needs at least twelve entries, one per step. Each entry is counted down in place, so the
	/// sequence cannot replay unless the values are reset.
	/// </summary>
	public float[] event_timer;
	public int event_count;
	public GameObject word_01;
	public GameObject word_02;
	public GameObject word_03;
	public GameObject word_04;
	public GameObject word_05;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		Color temp_color;
		if (event_count == 0)
		{
			temp_color = gameObject.renderer.material.color;
			// Fade-in with a timer of 1: alpha runs from 0 to 1 as the timer falls to zero. A
			// timer of 2 starts the alpha at -1, so nothing shows until one second remains.
			temp_color.a = 1 - event_timer[event_count] / 1f;
			gameObject.renderer.material.color = temp_color;
			event_timer[event_count] -= Time.deltaTime;
			// The not-greater-than test also moves on when a timer starts at or below zero, so
			// that step lasts a single frame.
			if (!(event_timer[event_count] > 0))
			{
				event_count++;
			}
		}
		else if (event_count == 1)
		{
			temp_color = word_01.renderer.material.color;
			temp_color.a = 1 - event_timer[event_count] / 1f;
			word_01.renderer.material.color = temp_color;
			temp_color = word_02.renderer.material.color;
			temp_color.a = 1 - event_timer[event_count] / 1f;
			word_02.renderer.material.color = temp_color;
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
			temp_color = word_01.renderer.material.color;
			// Fade-out mirrors the fade-in: alpha equals the time left, so a timer of 1 fades from
			// 1 to 0.
			temp_color.a = event_timer[event_count] / 1f;
			word_01.renderer.material.color = temp_color;
			temp_color = word_02.renderer.material.color;
			temp_color.a = event_timer[event_count] / 1f;
			word_02.renderer.material.color = temp_color;
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				event_count++;
			}
		}
		else if (event_count == 4)
		{
			temp_color = word_03.renderer.material.color;
			temp_color.a = 1 - event_timer[event_count] / 1f;
			word_03.renderer.material.color = temp_color;
			temp_color = word_04.renderer.material.color;
			temp_color.a = 1 - event_timer[event_count] / 1f;
			word_04.renderer.material.color = temp_color;
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				event_count++;
			}
		}
		else if (event_count == 6)
		{
			temp_color = word_03.renderer.material.color;
			temp_color.a = event_timer[event_count] / 1f;
			word_03.renderer.material.color = temp_color;
			temp_color = word_04.renderer.material.color;
			temp_color.a = event_timer[event_count] / 1f;
			word_04.renderer.material.color = temp_color;
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				event_count++;
			}
		}
		else if (event_count == 7)
		{
			temp_color = word_05.renderer.material.color;
			temp_color.a = 1 - event_timer[event_count] / 1f;
			word_05.renderer.material.color = temp_color;
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				event_count++;
			}
		}
		else if (event_count == 9)
		{
			temp_color = word_05.renderer.material.color;
			temp_color.a = event_timer[event_count] / 1f;
			word_05.renderer.material.color = temp_color;
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				event_count++;
			}
		}
		else if (event_count == 11)
		{
			temp_color = gameObject.renderer.material.color;
			// Red, green and blue all follow the time left, so the object darkens toward black.
			temp_color.r = event_timer[event_count] / 1f;
			gameObject.renderer.material.color = temp_color;
			temp_color = gameObject.renderer.material.color;
			temp_color.g = event_timer[event_count] / 1f;
			gameObject.renderer.material.color = temp_color;
			temp_color = gameObject.renderer.material.color;
			temp_color.b = event_timer[event_count] / 1f;
			gameObject.renderer.material.color = temp_color;
			event_timer[event_count] -= Time.deltaTime;
			if (!(event_timer[event_count] > 0))
			{
				// event_count is not advanced here, so step 11 stays selected and requests the
				// scene load on every frame after its timer expires.
				Application.LoadLevel("main_title");
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
}
