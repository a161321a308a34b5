/*
 * Moves this object's height in proportion to gauge_value, read as a percentage, and blinks
 * gauge_obj's colour whenever the gauge is at 100 or more.
 */
using System;
using UnityEngine;

[Serializable]
public class circlr_gauge_script : MonoBehaviour
{
	public float gauge_value;

	public float min_hight;

	public float max_hight;

	public GameObject gauge_obj;

	public Color maxpow_color;

	private Color defo_color;

	public float blink_span;

	private float blink_span_abso;

	public virtual void Start()
	{
		defo_color = gauge_obj.renderer.material.color;
		blink_span_abso = blink_span;
	}

	public virtual void Update()
	{
		Vector3 localPosition = transform.localPosition;
		// Example: min_hight 0, max_hight 10 and gauge_value 50 give y = 10 * 50 * 0.01 + 0 = 5.
		localPosition.y = (max_hight - min_hight) * gauge_value * 0.01f + min_hight;
		transform.localPosition = localPosition;
		if (gauge_value >= 100f)
		{
			blink_span -= Time.deltaTime / Time.timeScale;
			if (blink_span > 0f)
			{
				gauge_obj.renderer.material.color = maxpow_color;
			}
			else if (blink_span <= 0f)
			{
				gauge_obj.renderer.material.color = defo_color;
			}
			// blink_span falls from +abso to -abso, so one blink cycle lasts twice the starting
			// span, half in each colour.
			if (!(blink_span > blink_span_abso * -1f))
			{
				blink_span = blink_span_abso;
			}
		}
		else
		{
			gauge_obj.renderer.material.color = defo_color;
		}
	}
}
