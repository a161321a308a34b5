/*
 * Spawns obstacle prefabs in order as its clock passes each take_time entry, hands each one its
 * move and turn speeds, and destroys its own object after the last entry.
 */
using UnityEngine;

public class jama_schedule_script : MonoBehaviour {

	public string comment;
	public bool is_red;
	public float[] take_time;
	public GameObject[] jama_obj;
	public Vector2[] move_speed;
	public Vector3[] turn_speed;
	public Vector3[] offset_pos;

	public float time_count;
	public int jama_number;
	private GameObject tmp_jama;

	void Update () {
		if (is_red) {
			// With is_red the clock follows unscaled time, counting a frame of 0.2 s or longer as
			// 0.016 s; otherwise it follows scaled time.
			if (!((Time.deltaTime / Time.timeScale) < 0.2f)) {
				time_count += (0.016f);
			}
			else {
				time_count += (Time.deltaTime / Time.timeScale);
			}	
		}
		else {
			time_count += Time.deltaTime;
		}

		if (time_count >= take_time[jama_number]) {
			tmp_jama = (GameObject)Instantiate(jama_obj[jama_number], transform.position + offset_pos[jama_number], transform.rotation);
			if (tmp_jama.GetComponent(typeof(jama_move_script))) {
				((jama_move_script) tmp_jama.GetComponent(typeof(jama_move_script))).move_vect = move_speed[jama_number];
				((jama_turn_script) tmp_jama.GetComponentInChildren(typeof(jama_turn_script))).turn_speed = turn_speed[jama_number];
			}
			jama_number++;
			if (jama_number >= take_time.Length) { Destroy(this.gameObject); }
		}
	}
}
