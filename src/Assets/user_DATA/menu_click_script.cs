/*
 * Opens braus_url in the browser when the object is clicked, but only while go_braus is set.
 */
using System;
using UnityEngine;

[Serializable]
public class menu_click_script : MonoBehaviour
{
	public GameObject master_obj;
	public bool go_braus;
	public string braus_url;
	
	public virtual void OnMouseDown()
	{
		if (go_braus)
		{
			Application.OpenURL(braus_url);
		}
	}
	
	public virtual void Main()
	{
	}
	
}
