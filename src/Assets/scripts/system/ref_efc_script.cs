/*
 * Widens the object along x from 1 to max_width over life_rimit seconds of unscaled time with
 * SmoothStep easing, then destroys it.
 */
using UnityEngine;

[System.Serializable]

public class ref_efc_script : MonoBehaviour {
public float life_rimit;
public float max_width;

private float tmp_time;

public virtual void Update () {
	// Frames with an unscaled delta of 0.2 s or more count as 0.016 s.
	if(Time.deltaTime / Time.timeScale < 0.2f)
		tmp_time += Time.deltaTime / Time.timeScale / life_rimit; 
	else
		tmp_time += 0.016f / life_rimit;
		
	float val = Mathf.SmoothStep(1,max_width,tmp_time);
	Vector3 tmp = transform.localScale;
	tmp.x = val; 
	transform.localScale = tmp;
	if(tmp_time >= 1)
		Destroy(gameObject);
}
}
