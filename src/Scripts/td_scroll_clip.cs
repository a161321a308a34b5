/*
 * Scrolls a texture continuously on this object's shared material, so every renderer using that
 * material scrolls too. StartSetting tiles it to x_cells by y_cells cells and zeroes the offset,
 * and FixedUpdate shifts the offset each step while is_playing.
 */
using UnityEngine;

public class td_scroll_clip : MonoBehaviour {

	public string clip_name;

	public Texture texture_file;

	public int x_splits;
	public int y_splits;
	public float cell_width;
	public float cell_height;

	private float all_width;
	private float all_height;

	public int x_cells;
	public int y_cells;

	public float second_move_x;
	public float second_move_y;
	public float move_speed_x = 1;
	public float move_speed_y = 1;

	public bool wake_playing = true;
	
	public bool auto_next_clip = false;
	public System.Type next_clip_name = typeof(string);

	public bool is_playing = true;

	private bool bignnig = true;

	// Use this for initialization
	void Start () {
		// The texture size is read only here, so later StartSetting calls keep this size.
		all_width = texture_file.width;
		all_height = texture_file.height;
		StartSetting();
	}
	
	void FixedUpdate () {
		if (bignnig) { StartSetting(); }

		if (is_playing) {
			// Per second the offset moves second_move_x * move_speed_x cells, a cell being
			// 1/x_splits of the texture, and likewise on y; x_splits 4 and second_move_x 2 give
			// 0.5 per second. Inside FixedUpdate, Time.deltaTime is the fixed step.
			gameObject.renderer.sharedMaterial.mainTextureOffset = gameObject.renderer.sharedMaterial.mainTextureOffset + new Vector2(((1.0f / x_splits) * Time.deltaTime) * second_move_x * move_speed_x, ((1.0f / y_splits) * Time.deltaTime) * second_move_y * move_speed_y);
			// Reaching 1 or -1 on an axis, a whole texture width, snaps that axis back to 0.
			if ((gameObject.renderer.sharedMaterial.mainTextureOffset.x >= 1) || (gameObject.renderer.sharedMaterial.mainTextureOffset.x <= -1)) {
				Vector2 tmp_offset = gameObject.renderer.sharedMaterial.mainTextureOffset;
				tmp_offset.x = 0;
				gameObject.renderer.sharedMaterial.mainTextureOffset = tmp_offset;
			}
			if ((gameObject.renderer.sharedMaterial.mainTextureOffset.y >= 1) || (gameObject.renderer.sharedMaterial.mainTextureOffset.y <= -1)) {
				Vector2 tmp_offset = gameObject.renderer.sharedMaterial.mainTextureOffset;
				tmp_offset.y = 0;
				gameObject.renderer.sharedMaterial.mainTextureOffset = tmp_offset;
			}
		}
	}

	public void StartSetting () {
		bignnig = false;

		gameObject.renderer.sharedMaterial.mainTexture = texture_file;
		gameObject.renderer.sharedMaterial.mainTextureScale = new Vector2((cell_width / all_width) * x_cells, (cell_height / all_height) * y_cells);
		gameObject.renderer.sharedMaterial.mainTextureOffset = Vector2.zero;

		if (wake_playing) { is_playing = true; }
	}
}
