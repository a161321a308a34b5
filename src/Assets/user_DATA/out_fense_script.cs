/*
 * Destroys this character-controller object when it moves into a layer-14 object tagged ENDLINE.
 */
using System;
using UnityEngine;

[Serializable]
public class out_fense_script : MonoBehaviour
{
	public virtual void OnControllerColliderHit( ControllerColliderHit hit )
	{
		if ((hit.gameObject.layer == 14) && (hit.gameObject.tag == "ENDLINE"))
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
	
	public virtual void Main()
	{
	}
	
}
