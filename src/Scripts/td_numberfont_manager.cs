/*
 * Shows number_value as a row of digit objects cloned from number_obj and driven by their
 * td_nouber_font components. Start builds max_digits clones spaced chara_span apart, with the ones
 * place at this object's origin and higher places to the left; Update redraws every place only
 * when the value differs from the last one drawn.
 */
using UnityEngine;

public class td_numberfont_manager : MonoBehaviour {

	public float number_value = 0;
	private float bifor_number_value;
	public int max_digits = 1;

	public bool puton_zeros = false;
	public bool to_float = true;
	public int min_decimal = 0;
	public bool puls_sigin = false;

	public bool left_fit = false;

	public GameObject number_obj;
	private GameObject[] view_digits;

	public float chara_span;

	public float width_scale = 1.0f;
	public float height_scale = 1.0f;

	// Use this for initialization
	void Start () {
		GameObject tmp_num;
		tmp_num = (GameObject) Instantiate(number_obj, Vector3.zero, transform.rotation);
		tmp_num.transform.parent = this.transform;
		tmp_num.transform.localPosition = Vector3.zero;
		((td_nouber_font) tmp_num.GetComponent(typeof(td_nouber_font))).start_frame = 0;
		
		view_digits = new GameObject[max_digits];
		view_digits[0] = tmp_num;

		// left_fit shifts every digit right by (max_digits - 1) * chara_span, putting the highest
		// place at the origin.
		if (left_fit) {
			Vector3 tmp_pos = tmp_num.transform.position;
			tmp_pos.x = tmp_pos.x + ((max_digits - 1) * chara_span);
			tmp_num.transform.position = tmp_pos;
		}

		int cnt;
		for (cnt = 1; cnt < max_digits; cnt ++) {
			tmp_num = (GameObject) Instantiate(number_obj, Vector3.zero, transform.rotation);
			tmp_num.transform.parent = this.transform;
			tmp_num.transform.localPosition = new Vector3(cnt * -chara_span, 0, 0);
			if (left_fit) {
				Vector3 tmp_pos = tmp_num.transform.position;
				tmp_pos.x = tmp_pos.x + ((max_digits - 1) * chara_span);
				tmp_num.transform.position = tmp_pos;
			}
			// Frame 15 is what Update also shows for unfilled leading places when puton_zeros is
			// off.
			if (puton_zeros) {
				((td_nouber_font) tmp_num.GetComponent(typeof(td_nouber_font))).start_frame = 0;
			}
			else {
				((td_nouber_font) tmp_num.GetComponent(typeof(td_nouber_font))).start_frame = 15;
			}
			view_digits[cnt] = tmp_num;
		}

		transform.localScale = new Vector3(width_scale, 1, height_scale);
	}

	// Update is called once per frame
	void Update () {
		if (bifor_number_value != number_value) {
			string num_string;
			// Only the integer magnitude is shown: -42.7 truncates to -42 and displays as 42.
			num_string = System.Math.Abs((int) number_value).ToString();
			int tmp_digi = 0;

			int cnt;
			for (cnt = max_digits - 1; cnt >= 0; cnt --) {
				// view_digits[0] is the ones place. For max_digits 4 and "42", cnt 3 and 2 read
				// characters 1 and 0, giving 2 then 4, and the two higher places get 0 or 15; a
				// longer string shows only its last max_digits digits.
				if (tmp_digi <= (num_string.Length - 1)) { ((td_nouber_font) view_digits[tmp_digi].GetComponent(typeof(td_nouber_font))).ChangeNumber(UnityScript.Lang.UnityBuiltins.parseInt(num_string.Substring(cnt + (num_string.Length - max_digits), 1))); }
				else if (puton_zeros) { ((td_nouber_font) view_digits[tmp_digi].GetComponent(typeof(td_nouber_font))).ChangeNumber(0); }
				else { ((td_nouber_font) view_digits[tmp_digi].GetComponent(typeof(td_nouber_font))).ChangeNumber(15); }
				tmp_digi ++;
			}
			bifor_number_value = number_value;
		}
	}
}
