/*
 * Plays a sprite-sheet animation by stepping the material's texture offset one cell at a time
 * through a grid of x_splits by y_splits cells, holding each frame for its frame_seconds entry
 * divided by frame_speed. StartSetting prepares the scale, start offset and last frame, from Start
 * when wake_playing is set or else from the next Update. At the end of the range the clip is
 * destroyed, looped or stopped, optionally handing over to another clip through td_clip_manager on
 * root_obj. It also swaps its texture by language, blinks, repeats a sound and pauses its audio
 * while time is stopped.
 */
using UnityEngine;

public class td_animation_clip : MonoBehaviour {

	public GameObject root_obj;

	public Texture texture_file;
	public bool switch_extur;
	private Texture defo_textur;
	public Texture sub_texture_file;
	private string switch_mode = "JP_MODE";

	public int x_splits;
	public int y_splits;
	public float cell_width;
	public float cell_height;

	private float all_width;
	private float all_height;

	public float[] frame_seconds;
	public bool wake_playing = true;
	public bool loop_play = true;
	public bool return_top;
	public bool between_anime;
	public int start_frame;
	public int end_frame;
	
	public bool set_timeout;
	public float onece_timer;
	private float abs_onece_timer;

	public bool auto_next_clip;
	public string next_clip_name;
	
	public bool dead_end = false;
	
	public bool blinking_play = false;
	public float blink_span;
	private float abs_blink_span;
	
	public bool on_sound;
	public float sound_span;
	private float abs_sound_span;

	public bool fit_pich = true;
	
	public bool is_playing;
	public int frame_count;
	public float frame_speed = 1.0f;
	public float frame_timer;
	
	public bool same_timescale = true;

	public bool bignnig = true;
	private Vector2 starting_pos;
	
	private int ending_cnt;

	public bool now_poseing;

	// Use this for initialization
	void Start () {
		abs_sound_span = sound_span;

		if (wake_playing) { StartSetting(); }

		// When the "langage" preference becomes "EN", the sub texture replaces the current one,
		// which is kept in defo_textur for the switch back on "JP"; switch_mode makes each swap
		// happen once, and Update repeats the check every frame.
		if (switch_extur) {
			if ((PlayerPrefs.GetString("langage") == "EN") && (switch_mode == "JP_MODE")) {
				switch_mode = "EN_MODE";
				defo_textur = this.texture_file;
				texture_file = sub_texture_file;
				gameObject.renderer.material.mainTexture = texture_file;
			}
			else if ((PlayerPrefs.GetString("langage") == "JP") && (switch_mode == "EN_MODE")) {
				switch_mode = "JP_MODE";
				texture_file = this.defo_textur;
				gameObject.renderer.material.mainTexture = texture_file;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		if (switch_extur) {
			if ((PlayerPrefs.GetString("langage") == "EN") && (switch_mode == "JP_MODE")) {
				switch_mode = "EN_MODE";
				defo_textur = this.texture_file;
				texture_file = sub_texture_file;
				gameObject.renderer.material.mainTexture = texture_file;
			}
			else if ((PlayerPrefs.GetString("langage") == "JP") && (switch_mode == "EN_MODE")) {
				switch_mode = "JP_MODE";
				texture_file = this.defo_textur;
				gameObject.renderer.material.mainTexture = texture_file;
			}
		}

		// Setup runs here whenever bignnig is true, such as when Start skipped it; StartSetting
		// clears the flag.
		if (bignnig) { StartSetting(); }
	
		if (is_playing) {
			if (same_timescale) {
				frame_timer += Time.deltaTime;
			}
			else {
				frame_timer += (Time.deltaTime / Time.timeScale);
			}

			// E.g. frame_seconds[2] = 0.1 with frame_speed 2 holds frame 2 for 0.05 s; the timer
			// restarts at 0, dropping any overshoot.
			if (frame_timer >= (frame_seconds[frame_count] / frame_speed)) {
					frame_timer = 0;
					frame_count++;
				
					// Steps one cell right; past the last column x wraps to 0 and y moves up a
					// row, and past the last row y wraps to 0. With 64-pixel cells, a 256-wide
					// sheet and x_splits 4, x moves by 0.25 and wraps at 1.0.
					if (frame_count <= ending_cnt) {
						Vector2 tmp_offset = gameObject.renderer.material.mainTextureOffset;
						tmp_offset.x = tmp_offset.x + (cell_width / all_width);
						gameObject.renderer.material.mainTextureOffset = tmp_offset;
						if (gameObject.renderer.material.mainTextureOffset.x >= ((cell_width / all_width) * x_splits)) {
							tmp_offset = gameObject.renderer.material.mainTextureOffset;
							tmp_offset.x = 0;
							gameObject.renderer.material.mainTextureOffset = tmp_offset;
							tmp_offset = gameObject.renderer.material.mainTextureOffset;
							tmp_offset.y = tmp_offset.y + (cell_height / all_height);
							gameObject.renderer.material.mainTextureOffset = tmp_offset;
							if (gameObject.renderer.material.mainTextureOffset.y >= ((cell_height / all_height) * y_splits)) {
								tmp_offset = gameObject.renderer.material.mainTextureOffset;
								tmp_offset.y = 0;
								gameObject.renderer.material.mainTextureOffset = tmp_offset;
							}
						}
					}
					else if (dead_end) {
						// Past ending_cnt the first set flag wins: dead_end destroys, loop_play
						// restarts, return_top restarts and stops, and otherwise the clip stops on
						// its last cell.
						Destroy (gameObject);
					}
					else if (loop_play) {
						frame_count = start_frame;
						gameObject.renderer.material.mainTextureOffset = starting_pos;
					}
					else if (return_top) {
						frame_count = start_frame;
						gameObject.renderer.material.mainTextureOffset = starting_pos;
						is_playing = false;
						if (auto_next_clip) {
							((td_clip_manager) root_obj.GetComponent(typeof(td_clip_manager))).ActionAnimeClip(next_clip_name);
						}
					}
					else {
						frame_count = start_frame;
						is_playing = false;
						if (auto_next_clip) {
							((td_clip_manager) root_obj.GetComponent(typeof(td_clip_manager))).ActionAnimeClip(next_clip_name);
						}
					}
			}

			if (set_timeout) {
				if (onece_timer > 0) {
					// The timeout stops the clip after onece_timer seconds of scaled time,
					// whatever frame it is on.
					onece_timer -= Time.deltaTime;
				}
				if (onece_timer <= 0) {
					frame_count = start_frame;
					is_playing = false;
					if (auto_next_clip) {
						((td_clip_manager) root_obj.GetComponent(typeof(td_clip_manager))).ActionAnimeClip(next_clip_name);
					}
				}
			}

			if (blinking_play) {
				blink_span -= Time.deltaTime;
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

			if (on_sound) {
				if (same_timescale) {
					sound_span += Time.deltaTime;
				}
				else {
					sound_span += (Time.deltaTime / Time.timeScale);
				}

				// With fit_pich the pitch follows frame_speed at a quarter rate: frame_speed 2
				// gives 1.25.
				if (sound_span >= (this.abs_sound_span / frame_speed)) {
					if (fit_pich) {
						audio.pitch = (frame_speed - 1.0f)/ 4.0f + 1.0f;
					}
					audio.Play();
					sound_span = 0;
				}
			}
		}
		// Runs even when the clip is stopped: at time scale 0 it notes whether the audio was
		// playing and pauses it, and at exactly 1 it resumes if it was.
		if ((GetComponent(typeof(AudioSource)) == true) && (Time.timeScale == 0) && (now_poseing == false)) {
			now_poseing = GetComponent<AudioSource>().isPlaying;
			GetComponent<AudioSource>().Pause();
		}
		else if ((GetComponent(typeof(AudioSource)) == true) && (Time.timeScale == 1) && (now_poseing == true)) {
			now_poseing = false;
			GetComponent<AudioSource>().Play();
		}
	}

	public void StartSetting () {
		bignnig = false;
		
		all_width = texture_file.width;
		all_height = texture_file.height;
		
		gameObject.renderer.material.mainTexture = texture_file;
		gameObject.renderer.sharedMaterial.mainTextureScale = new Vector2(cell_width / all_width, cell_height / all_height);

		if (between_anime) {
			if (start_frame == 0) {
				starting_pos = Vector2.zero;
			}
			else {
				float tmp_x, tmp_y;
				// E.g. 64-pixel cells on a 256x256 sheet with x_splits 4 and start_frame 5 give x
				// = 1.25, wrapped to 0.25, and y = 0.25 * floor(5 / 4) = 0.25.
				tmp_x = ((cell_width / all_width) * (start_frame));
				tmp_y = (cell_height / all_height) * (Mathf.Floor((start_frame * 1.0f) / (x_splits * 1.0f)));
				if (tmp_x >= 1.0f) { tmp_x -= Mathf.Floor(tmp_x); }
				if (tmp_y >= 1.0f) { tmp_y -= Mathf.Floor(tmp_y); }
				starting_pos = new Vector2(tmp_x, tmp_y);
			}

			ending_cnt = end_frame;
		}
		else {
			start_frame = 0;
			starting_pos = Vector2.zero;
			ending_cnt = this.frame_seconds.Length - 1;
		}

		// The first setup saves the inspector onece_timer; later setups restore it so each restart
		// gets the same timeout.
		if ((set_timeout) && (this.abs_onece_timer <= 0)) {
			abs_onece_timer = onece_timer;
		}
		else if ((set_timeout) && (this.abs_onece_timer > 0)) {
			onece_timer = abs_onece_timer;
		}

		abs_blink_span = blink_span;
		sound_span = abs_sound_span;

		frame_count = start_frame;
		gameObject.renderer.sharedMaterial.mainTextureOffset = starting_pos;

		if (wake_playing) { is_playing = true; }
	}
}
