/*
 * Spawns enemies in order from parallel arrays, at most one per frame, when its clock reaches each
 * entry's take_time, and stops after the last entry.
 */
using UnityEngine;

public class enemy_schedule_script : MonoBehaviour {

	public bool on_debug;
	public bool play_game;
	public float[] take_time;
	public GameObject[] enemy_obj;
	public Vector3[] offset_pos;

	public float time_count;
	public int enemy_number;

	// Use this for initialization
	void Start () {
		if (on_debug) {
			time_count = take_time[enemy_number];
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (play_game) {
			// A frame of 0.2 s or more in unscaled time counts as a fixed 0.016 s.
			if (!((Time.deltaTime / Time.timeScale) < 0.2f)) {
				time_count += (0.016f);
			}
			else {
				time_count += Time.deltaTime;
			}
			if (time_count >= take_time[enemy_number]) {
				Instantiate(enemy_obj[enemy_number], transform.position + offset_pos[enemy_number], transform.rotation);
				enemy_number++;
				if (enemy_number >= take_time.Length) { play_game = false; }
			}
		}
	}
}
