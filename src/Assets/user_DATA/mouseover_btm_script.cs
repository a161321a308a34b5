/*
 * On mouse hover, sends this object's name to master_object's SerchName handler.
 */
using System;
using UnityEngine;

[Serializable]
public class mouseover_btm_script : MonoBehaviour
{
	public GameObject master_object;
	
	public virtual void OnMouseEnter()
	{
		master_object.SendMessage("SerchName", gameObject.name);
	}
	
	public virtual void Main()
	{
	}
	
}
