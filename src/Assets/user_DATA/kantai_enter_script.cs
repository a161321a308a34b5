/*
 * Holds prefab references for four actions that each work on their own. One spawns kantai_obj at
 * the origin, one moves the object named storn_mash to layer 0 and spawns storn_bom if it is set,
 * one hides fier_obj if it is found, and one spawns last_word. None of them is called inside this
 * class.
 */
using System;
using UnityEngine;

[Serializable]
public class kantai_enter_script : MonoBehaviour
{
	public GameObject kantai_obj;
	public GameObject storn_bom;
	public GameObject last_word;
	
	public virtual void EnterTheKantai()
	{
		UnityEngine.Object.Instantiate(kantai_obj, Vector3.zero, Quaternion.identity);
	}
	
	public virtual void StornLastBom()
	{
		GameObject.Find("storn_mash").layer = 0;
		if (storn_bom)
		{
			UnityEngine.Object.Instantiate(storn_bom, new Vector3(0, 0, 9.452f), Quaternion.identity);
		}
	}
	
	public virtual void DeleteFier()
	{
		if (GameObject.Find("fier_obj"))
		{
			GameObject.Find("fier_obj").SetActive(false);
		}
	}
	
	public virtual void EnterLastWord()
	{
		UnityEngine.Object.Instantiate(last_word, new Vector3(0, 18, 0), Quaternion.identity);
	}
	
	public virtual void Main()
	{
	}
	
}
