/*
 * Sets the particle playback speed to 1/timeScale once at start, which offsets a slowed timescale.
 */
using System;
using UnityEngine;

[Serializable]
public class particle_speed_script : MonoBehaviour
{
	public virtual void Start()
	{
		((ParticleSystem)gameObject.GetComponent(typeof(ParticleSystem))).playbackSpeed = 1 / Time.timeScale;
	}
	
	public virtual void Main()
	{
	}
	
}
