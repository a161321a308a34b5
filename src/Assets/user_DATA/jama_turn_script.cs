/*
 * Spins its object every frame by turn_speed degrees per second on each axis. On a collision it
 * calls ImDeth on a layer-8 object, or sets my_hp to zero on the parent's enemy_move_script for
 * layers 12 and 13.
 */
using System;
using UnityEngine;

[Serializable]
public class jama_turn_script : MonoBehaviour
{
	public Vector3 turn_speed;
	
	public virtual void Update()
	{
		transform.localEulerAngles = transform.localEulerAngles + turn_speed * Time.deltaTime;
	}
	
	public virtual void OnCollisionEnter( Collision collision )
	{
		if (collision.gameObject.layer == 8)
		{
			((player_move_script)collision.gameObject.GetComponent(typeof(player_move_script))).ImDeth();
		}
		else if ((collision.gameObject.layer == 12) || (collision.gameObject.layer == 13))
		{
			((enemy_move_script)collision.gameObject.transform.parent.gameObject.GetComponent(typeof(enemy_move_script))).my_hp = 0;
		}
	}
	
	public virtual void Main()
	{
	}
	
}
