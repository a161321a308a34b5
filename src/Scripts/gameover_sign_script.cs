/*
 * Fades out the sub camera's music, then counts down time_limit, fading this object's own sound
 * over the final second, and loads main_title at zero.
 */
using UnityEngine;

public class gameover_sign_script : MonoBehaviour {

	public float time_limit;
	public AudioClip next_bgm;

	private AudioSource bgm_obj;

	// Use this for initialization
	void Start () {
		bgm_obj = (AudioSource)GameObject.Find("Main Camera/sub_Camera").GetComponent(typeof(AudioSource));
	}
	
	// Update is called once per frame
	void Update () {
		// Volume falls by 2 per second, so full volume is gone in half a second.
		if (bgm_obj.volume > 0) { bgm_obj.volume -= Time.deltaTime / 0.5f; }

		time_limit -= Time.deltaTime;
		if (time_limit < (1.0f)) {
			GetComponent<AudioSource>().volume -= Time.deltaTime;
		}
		if (time_limit <= 0) {
			Application.LoadLevel("main_title");
		}
	}
}
