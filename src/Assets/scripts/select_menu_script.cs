/*
 * Runs a vertical button menu. SetButtomPosition shows only the buttons flagged in active_btm,
 * packs them into bottom_list and highlights the first one. Update moves the highlight with the
 * vertical axis, wrapping at both ends, and a fire button starts OnButtomClick. OnButtomClick
 * plays a sound and waits, then moves the camera and sets screen_no on title_master, or loads
 * stage_01. SetButtomPosition must run before selest_active is set, because Update reads
 * bottom_list.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class select_menu_script : MonoBehaviour
{
	public int selected_no;
	public GameObject[] bottom_obj;
	/// <summary>
	/// Holds only the active buttons, in bottom_obj order; selected_no indexes this list, not
	/// bottom_obj.
	/// </summary>
	private GameObject[] bottom_list;
	public bool[] active_btm;
	public Color active_color;
	/// <summary>
	/// Set when the axis leaves zero and cleared only when it returns to exactly 0, so holding the
	/// stick moves the highlight one step.
	/// </summary>
	private bool axis_on;
	public bool selest_active;
	public Camera main_camera;
	public Camera bg_camera;
	public AudioClip click_se;
	public AudioClip select_se;
	public virtual void  Start (){
		selest_active = false;
		for (int i = 0; i < bottom_obj.Length; i++) {
			bottom_obj[i].SetActive(false);
		}
	}
	
	public virtual void  SetButtomPosition (){
		int list_size = 0;
		// Both loops index each other's array, so active_btm and bottom_obj need the same length.
		for (int i = 0; i < active_btm.Length; i++) {
			if (active_btm[i]) {
				bottom_obj[i].SetActive(true);
				list_size++;
			} else {
				bottom_obj[i].SetActive(false);
			}
		}
		// Example: flags {true, false, true} give list_size 2 and bottom_list {bottom_obj[0],
		// bottom_obj[2]}.
		bottom_list = new GameObject[list_size];
		list_size = 0;
		for (int i = 0; i < bottom_obj.Length; i++) {
			if (active_btm[i]) {
				bottom_list[list_size++] = bottom_obj[i];
			}
		}
		selected_no = 0;
		ChengeSelectBtm(selected_no);
	}
	
	public virtual void  Update (){
		if (selest_active) {
			if (Input.GetAxis("Vertical") < 0 && !axis_on) {
				axis_on = true;
				// With 3 buttons, down at index 2 wraps to 0; up at index 0 wraps to 2.
				if (selected_no < bottom_list.Length - 1) {
					selected_no++;
				} else {
					selected_no = 0;
				}
				audio.clip = select_se;
				audio.Play();
				ChengeSelectBtm(selected_no);
			}
			else if (Input.GetAxis("Vertical") > 0 && !axis_on) {
				axis_on = true;
				if (selected_no > 0) {
					selected_no--;
				} else {
					selected_no = bottom_list.Length - 1;
				}
				audio.clip = select_se;
				audio.Play();
				ChengeSelectBtm(selected_no);
			}
			else if (Input.GetAxis("Vertical") == 0 && axis_on) {
				axis_on = false;
			}
			else if (Input.GetButtonDown ("Fire1") || Input.GetButtonDown ("Fire2")) {
				// IndexOf turns the list position back into the bottom_obj index that
				// OnButtomClick switches on; in the example above, position 1 gives 2.
				StartCoroutine(OnButtomClick(System.Array.IndexOf(bottom_obj, bottom_list[selected_no])));
			}
		}
	}
	
	public virtual void  SerchName ( string btm_name  ){
		for (int i = 0; i < bottom_list.Length; i++) {
			// If several names match, the last one stays selected; no match leaves the selection
			// unchanged.
			if (bottom_list[i].name == btm_name) {
				ChengeSelectBtm(i);
			}
		}
	}
	
	public virtual void  ChengeSelectBtm ( int sel_number  ){
		selected_no = sel_number;
		bottom_list[sel_number].renderer.material.color = active_color;
		for (int i = 0; i < bottom_list.Length; i++) {
			if (i != sel_number) {
				bottom_list[i].renderer.material.color = Color.white;
			}
		}
	}
	
	public virtual IEnumerator  OnButtomClick ( int b_code  ){
		// Code -1 works even while the menu is inactive and turns it back on; codes 1 and 2 turn
		// it off.
		if (selest_active || b_code == -1) {
			audio.clip = click_se;
			audio.Play();
			yield return new WaitForSeconds(0.1f);
			if (b_code == -1) {
				Vector3 pos = main_camera.transform.position;
				pos.x = 0;
				main_camera.transform.position = pos;
				selest_active = true;
				((main_title_script) GameObject.Find("title_master").GetComponent(typeof(main_title_script))).screen_no = 2;
			}
			else if (b_code == 1) {
				Vector3 pos = main_camera.transform.position;
				pos.x = 40;
				main_camera.transform.position = pos;
				selest_active = false;
				((main_title_script) GameObject.Find("title_master").GetComponent(typeof(main_title_script))).screen_no = 3;
			}
			else if (b_code == 2) {
				Vector3 pos = main_camera.transform.position;
				pos.x = 20;
				main_camera.transform.position = pos;
				selest_active = false;
				((main_title_script) GameObject.Find("title_master").GetComponent(typeof(main_title_script))).screen_no = 3;
			}
			else if (b_code == 0) {
				bg_camera.clearFlags = CameraClearFlags.Depth;
				Vector3 pos = main_camera.transform.position;
				pos.x = -40;
				main_camera.transform.position = pos;
				Application.LoadLevel("stage_01");
			}
			else if (b_code == 3) {
				bg_camera.clearFlags = CameraClearFlags.Depth;
				Vector3 pos = main_camera.transform.position;
				pos.x = -40;
				main_camera.transform.position = pos;
				((save_load_script) GameObject.Find("seva_load_master").GetComponent(typeof(save_load_script))).SaveInt("PROT_MODE",1);
				Application.LoadLevel("stage_01");
			}
			else if (b_code == 4) {
				bg_camera.clearFlags = CameraClearFlags.Depth;
				Vector3 pos = main_camera.transform.position;
				pos.x = -40;
				main_camera.transform.position = pos;
				((save_load_script) GameObject.Find("seva_load_master").GetComponent(typeof(save_load_script))).SaveInt("BAN_MODE",1);
				Application.LoadLevel("stage_01");
			}
		}
	}
	
	public virtual void  Main (){
	}
}
