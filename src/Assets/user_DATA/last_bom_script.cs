/*
 * Grows its object by 1% each frame while the x scale is 130 or less, and destroys whatever enters
 * its trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class last_bom_script : MonoBehaviour
{
	public virtual void Update()
	{
		if (!(transform.localScale.x > 130))
		{
			transform.localScale = transform.localScale * 1.01f;
		}
	}
	
	public virtual void OnTriggerEnter( Collider hit )
	{
		UnityEngine.Object.Destroy(hit.gameObject);
	}
	
	public virtual void Main()
	{
	}
	
}
