/*
 * Destroys its object, or the parent if there is one, once limit_time counts down to zero.
 */
using System;
using UnityEngine;

[Serializable]
public class life_limit_script : MonoBehaviour
{
	public float limit_time;
	public bool is_red;
	
	public virtual void Update()
	{
		if (is_red)
		{
			// Dividing by Time.timeScale counts unscaled seconds, so the lifetime is the same
			// while time is slowed.
			limit_time -= Time.deltaTime / Time.timeScale;
		}
		else
		{
			limit_time -= Time.deltaTime;
		}
		if (!(limit_time > 0))
		{
			if (gameObject.transform.parent)
			{
				UnityEngine.Object.Destroy(gameObject.transform.parent.gameObject);
			}
			else
			{
				UnityEngine.Object.Destroy(gameObject);
			}
		}
	}
	
	public virtual void Main()
	{
	}
	
}
