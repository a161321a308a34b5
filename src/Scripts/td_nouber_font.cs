/*
 * Shows one cell of a texture cut into cell_width by cell_height cells, by scaling the texture to
 * one cell and offsetting it to the chosen cell, and can blink the renderer. StartSetting does the
 * setup in Start and again whenever bignnig is set; ChangeNumber moves to another cell afterwards.
 */
using UnityEngine;

public class td_nouber_font : MonoBehaviour {

	public Texture texture_file;

	public int x_splits;
	public int y_splits;
	public float cell_width;
	public float cell_height;

	private float all_width;
	private float all_height;

	public int start_frame;
	
	public bool blinking_play = false;
	public float blink_span;
	private float abs_blink_span;

	public bool bignnig = true;
	private Vector2 starting_pos;
	
	private int ending_cnt;

	// Use this for initialization
	void Start () {
		StartSetting();
	}

	// Update is called once per frame
	void Update () {
		// Setting bignnig from outside makes this frame rerun the whole setup.
		if (bignnig) { StartSetting(); }

		if (blinking_play) {
			blink_span -= Time.deltaTime;
			// Each expiry toggles the renderer, so it is visible for one blink_span and hidden for
			// the next.
			if (blink_span <= 0) {
				if (gameObject.renderer.enabled == true) {
					gameObject.renderer.enabled = false;
				}
				else {
					gameObject.renderer.enabled = true;
				}
				blink_span = this.abs_blink_span;
			}
		}
	}

	public void ChangeNumber(int num_code) {
		if (num_code == 0) {
			starting_pos = Vector2.zero;
		}
		else {
			float tmp_x, tmp_y;

			// Offsets are fractions of the texture: a 320-pixel-wide texture with 32-pixel cells
			// gives x 0.3 for num_code 3; the row is num_code divided by x_splits, rounded down.
			tmp_x = ((cell_width / all_width) * (num_code));
			tmp_y = (cell_height / all_height) * (Mathf.Floor((num_code * 1.0f) / (x_splits * 1.0f)));

			starting_pos = new Vector2(tmp_x, tmp_y);
		}

		gameObject.renderer.material.mainTextureOffset = starting_pos;
	}

	public void StartSetting () {
		bignnig = false;
		
		all_width = texture_file.width;
		all_height = texture_file.height;
		
		// Texture and scale go on the shared material, so every renderer using it changes, while
		// the offset goes on this renderer's own material instance.
		gameObject.renderer.sharedMaterial.mainTexture = texture_file;
		gameObject.renderer.sharedMaterial.mainTextureScale = new Vector2(cell_width / all_width, cell_height / all_height);

		if (start_frame == 0) {
			starting_pos = Vector2.zero;
		}
		else {
			float tmp_x, tmp_y;
			tmp_x = ((cell_width / all_width) * (start_frame));
			tmp_y = (cell_height / all_height) * (Mathf.Floor((start_frame * 1.0f) / (x_splits * 1.0f)));
			starting_pos = new Vector2(tmp_x, tmp_y);
		}

		gameObject.renderer.material.mainTextureOffset = starting_pos;

		// The current blink_span becomes the value the blink countdown resets to.
		abs_blink_span = blink_span;
	}
}
