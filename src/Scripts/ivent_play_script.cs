/*
 * Destroys both boss objects at start and, when the entry at ivent_count is "IVENT", stops the
 * enemy_schedule_script on the same object. SwitchToEvent(1) later hides the ivent_01_item
 * objects, plays the BGM and enables the main and background cameras; other values do nothing.
 */
using UnityEngine;

public class ivent_play_script : MonoBehaviour {

	public int ivent_count;
	public string[] ivent_type;
	public float[] ivent_time;
	
	public float time_count;
	private GameObject tmp_player;

	public Camera ivent_camera;
	public Camera main_camera;
	public Camera bg_camera;
	public GameObject event_chara;
	public GameObject bgm_player;

	public GameObject[] ivent_01_item;

	public GameObject boss_01;
	public GameObject boss_02;

	// Use this for initialization
	void Start () {
		Destroy(boss_01);
		Destroy(boss_02);

		if (ivent_type[ivent_count] == "IVENT") {
			((enemy_schedule_script) this.gameObject.GetComponent(typeof(enemy_schedule_script))).play_game = false;
		}
	}

	public void SwitchToEvent (int ev_cnt) {
		if (ev_cnt == 1) {
			foreach (GameObject item in ivent_01_item) {
				item.SetActive(false);
			}
			bgm_player.audio.Play();
			main_camera.enabled = true;
			bg_camera.enabled = true;
		}
	}
}
