/*
 * Greys the object while the game is paused at timeScale 0.001 and restores it when time runs
 * again; on_glay makes each swap happen once.
 */
using UnityEngine;

public class glay_color_script : MonoBehaviour {

	public Texture glay_out_tex;
	public bool on_glay;

	private Texture texture_file;
	private Color enemy_color;
	private int orign_layer;

	void Update () {
		if ((Time.timeScale == 0.001f) && (on_glay == false)) {
			// Animated objects show the clip's sub_texture_file; others save their texture for
			// restoring and show glay_out_tex.
			if (gameObject.GetComponent(typeof(td_animation_clip)) == true) {
				texture_file = ((td_animation_clip) gameObject.GetComponent(typeof(td_animation_clip))).sub_texture_file;
				gameObject.renderer.material.mainTexture = texture_file;
			}
			else {
				texture_file = gameObject.renderer.material.mainTexture;
				gameObject.renderer.material.mainTexture = glay_out_tex;
			}
			// The layer is saved before moving to layer 15 and put back on restore.
			orign_layer = gameObject.layer;
			gameObject.layer = 15;
			on_glay = true;
		}
		else if ((on_glay == true) && (Time.timeScale > 0.001f)) {
			// The saved texture field holds the sub texture here, so the clip's texture_file is
			// used instead.
			if (gameObject.GetComponent(typeof(td_animation_clip)) == true) {
				texture_file = ((td_animation_clip) gameObject.GetComponent(typeof(td_animation_clip))).texture_file;
				gameObject.renderer.material.mainTexture = texture_file;
			}
			else { gameObject.renderer.material.mainTexture = texture_file; }
			gameObject.layer = orign_layer;
			on_glay = false;
		}
	}
}
