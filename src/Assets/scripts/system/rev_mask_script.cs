/*
 * Grows this object's scale from zero toward max_size over move_time real-time seconds, and
 * destroys the object once timeScale is back to 1.
 */
using UnityEngine;

[System.Serializable]

public class rev_mask_script : MonoBehaviour {
public Vector3 max_size;
public float move_time;
float move_time_abso;

public virtual void Start() {
	// move_time now counts elapsed time from zero.
	move_time_abso = move_time;
	move_time = 0;
}


public virtual void Update () {
	//実時間で動くように設定
	if(move_time < move_time_abso)
		move_time += Time.deltaTime / Time.timeScale;

	transform.localScale = (move_time / move_time_abso) * max_size;

	if(Time.timeScale == 1)
		Destroy(gameObject);
}
}
