/*
 * Tracks a six-slot run of alternating shot-down colours. ComboCheck records each colour and
 * drives the icon animations. A full run raises now_bonus and starts a 10-second timer. Update
 * counts that timer down, scales bar_obj to the share left, shows the bonus and calls CntReset
 * when the timer expires.
 */
using System;
using UnityEngine;

[Serializable]
public class combo_count_script : MonoBehaviour
{
	public float now_bonus;

	public TextMesh bonus_text;

	public float time_limit;

	private float time_limit_abso;

	public GameObject bar_obj;

	public GameObject[] combo_icon;

	public int combo_count;

	public int max_combo;

	private int tmp_combo;

	public string[] shotdown_color;

	public combo_count_script()
	{
		now_bonus = 1f;
	}

	public virtual void Start()
	{
		// The inspector value becomes the full-bar reference; the timer itself starts at zero, so
		// no run is active.
		time_limit_abso = time_limit;
		time_limit = 0f;
		max_combo = 0;
		tmp_combo = 0;
	}

	public virtual void Update()
	{
		// The timer only runs after a completed run has set it to 10.
		if (!(time_limit <= 0f))
		{
			time_limit -= Time.deltaTime;
			if (!(time_limit > 0f))
			{
				CntReset();
			}
		}
		Vector3 localScale = bar_obj.transform.localScale;
		// Example: with 10 as reference and 5 seconds left, the bar's x scale is 0.5.
		localScale.x = time_limit / time_limit_abso;
		bar_obj.transform.localScale = localScale;
		bonus_text.text = Boo.Lang.Runtime.RuntimeServices.op_Addition("x ", now_bonus);
	}

	public virtual void ComboCheck(string dest_color)
	{
		// Slots 3 to 5 must hold the opposite colour of the slot three places earlier. A mismatch
		// clears every slot, and the block below then records this colour as the new slot 0.
		if (combo_count >= 3 && combo_count < 6)
		{
			shotdown_color[combo_count] = dest_color;
			if (dest_color == "BLUE" && shotdown_color[combo_count - 3] == "RED")
			{
				((td_clip_manager)combo_icon[combo_count].GetComponent(typeof(td_clip_manager))).ActionAnimeClip("c_hit_blue");
			}
			else if (dest_color == "RED" && shotdown_color[combo_count - 3] == "BLUE")
			{
				((td_clip_manager)combo_icon[combo_count].GetComponent(typeof(td_clip_manager))).ActionAnimeClip("c_hit_red");
			}
			else
			{
				combo_count = 0;
				for (int i = 0; i < 6; i++)
				{
					shotdown_color[i] = string.Empty;
					((td_clip_manager)combo_icon[i].GetComponent(typeof(td_clip_manager))).ActionAnimeClip("c_white");
				}
			}
		}
		// Slots 0 to 2 accept either colour and cue the opposite colour on the paired slot three
		// places later.
		if (combo_count <= 2)
		{
			// A fresh run clears leftovers in slots 1 to 5.
			if (combo_count == 0)
			{
				for (int j = 1; j < 6; j++)
				{
					shotdown_color[j] = string.Empty;
					((td_clip_manager)combo_icon[j].GetComponent(typeof(td_clip_manager))).ActionAnimeClip("c_white");
				}
			}
			shotdown_color[combo_count] = dest_color;
			if (dest_color == "BLUE")
			{
				((td_clip_manager)combo_icon[combo_count].GetComponent(typeof(td_clip_manager))).ActionAnimeClip("c_hit_blue");
				((td_clip_manager)combo_icon[combo_count + 3].GetComponent(typeof(td_clip_manager))).ActionAnimeClip("c_next_red");
			}
			else if (dest_color == "RED")
			{
				((td_clip_manager)combo_icon[combo_count].GetComponent(typeof(td_clip_manager))).ActionAnimeClip("c_hit_red");
				((td_clip_manager)combo_icon[combo_count + 3].GetComponent(typeof(td_clip_manager))).ActionAnimeClip("c_next_blue");
			}
		}
		// Example: BLUE, RED, BLUE then RED, BLUE, RED reaches 6 and completes a run.
		combo_count++;
		if (combo_count < 6)
		{
			return;
		}
		// Each completed run adds 0.2, so two runs show x 1.4. tmp_combo counts runs since the
		// last reset, and max_combo keeps the highest count.
		now_bonus += 0.2f;
		combo_count = 0;
		time_limit = 10f;
		tmp_combo++;
		if (max_combo < tmp_combo)
		{
			max_combo = tmp_combo;
		}
		audio.Play();
		for (int i = 0; i < 6; i++)
		{
			if (shotdown_color[i] == "BLUE")
			{
				((td_clip_manager)combo_icon[i].GetComponent(typeof(td_clip_manager))).ActionAnimeClip("c_succes_blue");
			}
			else if (shotdown_color[i] == "RED")
			{
				((td_clip_manager)combo_icon[i].GetComponent(typeof(td_clip_manager))).ActionAnimeClip("c_succes_red");
			}
			shotdown_color[i] = string.Empty;
		}
	}

	/// <summary>
	/// Runs when the timer expires; returns the multiplier to 1 and whitens all six icons.
	/// </summary>
	public virtual void CntReset()
	{
		time_limit = 0f;
		now_bonus = 1f;
		combo_count = 0;
		tmp_combo = 0;
		for (int i = 0; i < 6; i++)
		{
			shotdown_color[i] = string.Empty;
			((td_clip_manager)combo_icon[i].GetComponent(typeof(td_clip_manager))).ActionAnimeClip("c_white");
		}
	}
}
