/*
 * Switches between the objects in has_crips by name: Start leaves active only those named like
 * now_plaing_clip, and ActionAnimeClip hides the current one and shows the named one.
 */
using UnityEngine;

public class td_clip_manager : MonoBehaviour {

	public GameObject[] has_crips;
	public GameObject now_plaing_clip;

	// Use this for initialization
	void Start () {
		foreach (GameObject chip in has_crips) {
			if (chip.name == now_plaing_clip.name) {
				chip.SetActive(true);
			}
			else { chip.SetActive(false); }
		}
	}

	public void ActionAnimeClip(string clip_name) {
		foreach (GameObject chip in has_crips) {
			// An unknown name changes nothing; with duplicate names each match is switched to in
			// turn, so the last becomes current.
			if (clip_name == chip.name) {
				now_plaing_clip.SetActive(false);
				if (now_plaing_clip.GetComponent(typeof(td_animation_clip)) == true) {
					((td_animation_clip) now_plaing_clip.GetComponent(typeof(td_animation_clip))).bignnig = true;
				}
				chip.SetActive(true);
				if (chip.GetComponent(typeof(td_animation_clip)) == true) {
					((td_animation_clip) chip.GetComponent(typeof(td_animation_clip))).bignnig = true;
				}
				now_plaing_clip = chip;
			}
		}
	}
}
