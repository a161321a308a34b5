/*
 * Spins the object by roll_speed degrees per second and sways it by swing_angle, reversing the
 * sway each time the swing_time countdown runs out; red objects move on unscaled time.
 */
using UnityEngine;

public class enemy_turn_script : MonoBehaviour {

	public Vector3 roll_speed;
	public Vector3 swing_angle;
	public float swing_time;

	private float swing_time_abso;

	public bool is_red;

	// Use this for initialization
	void Start () {
		// The first countdown is half a period, so the sway stays centred on the start angle:
		// swing_time 2 flips after 1 s, then every 2 s.
		swing_time_abso = swing_time;
		swing_time *= 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
		if (is_red) {
			// Dividing by timeScale gives real time, so red objects keep full speed in slow
			// motion; a real frame of 0.2 s or more uses a fixed 0.016 s step.
			if (!((Time.deltaTime / Time.timeScale) < 0.2f)) {
				transform.localEulerAngles = transform.localEulerAngles + (roll_speed * 0.016f);
				swing_time -= (0.016f);
				if (swing_time <= 0) {
					swing_time = swing_time_abso;
					swing_angle *= -1;
				}
				transform.localEulerAngles = transform.localEulerAngles + (swing_angle * 0.016f);
			}
			else {
				transform.localEulerAngles = transform.localEulerAngles + (roll_speed * Time.deltaTime / Time.timeScale);
				swing_time -= (Time.deltaTime / Time.timeScale);
				if (swing_time <= 0) {
					swing_time = swing_time_abso;
					swing_angle *= -1;
				}
				transform.localEulerAngles = transform.localEulerAngles + (swing_angle * Time.deltaTime / Time.timeScale);
			}
		}
		else {
			transform.localEulerAngles = transform.localEulerAngles + (roll_speed * Time.deltaTime);
			swing_time -= (Time.deltaTime);
			if (swing_time <= 0) {
				swing_time = swing_time_abso;
				swing_angle *= -1;
			}
			transform.localEulerAngles = transform.localEulerAngles + (swing_angle * Time.deltaTime);
		}
	}
}
