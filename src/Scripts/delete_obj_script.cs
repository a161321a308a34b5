/*
 * Destroys the parent object of any collider on layers 10 to 14 entering this trigger.
 */
using System;
using UnityEngine;

[Serializable]
public class delete_obj_script : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.layer >= 10 && hit.gameObject.layer <= 14)
		{
			UnityEngine.Object.Destroy(hit.transform.parent.gameObject);
		}
	}
}
