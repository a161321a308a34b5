/*
 * Reveals four result lines about 0.7 seconds apart, playing in_sound each time, and adds two
 * bonuses to the game_master score. After 7.5 seconds it destroys time_limit and then itself.
 * repot_cnt orders the steps so each one runs once.
 */
using UnityEngine;

[System.Serializable]

public class report_01_script : MonoBehaviour {

public GameObject obj_01;
public GameObject obj_02;
public GameObject obj_03;
public GameObject obj_04;
public TextMesh text_02;
public TextMesh text_03;
public TextMesh text_04;
public int repot_cnt;
public float report_time;
public AudioClip in_sound;
public float dest_rate;
public float dest_time;

public virtual void Start () {
	repot_cnt = 1;
	audio.clip = in_sound;
}

public virtual void FixedUpdate () {
	report_time += Time.deltaTime;
	//文章出していく
	//0.7秒毎に
	if(report_time > 0 && repot_cnt == 1){
		obj_01.SetActive(true);
		audio.Play();
		repot_cnt++;
	}else if(report_time > 0.7f && repot_cnt == 2){
		// dest_rate out of 7 as a percentage with one decimal: 3.5 gives Floor(500) / 10 = 50%.
		text_02.text = (Mathf.Floor(dest_rate / 7 * 1000 ) /10) + "％";
		
		obj_02.SetActive(true);
		audio.Play();
		repot_cnt++;
	}else if(report_time > 1.4f && repot_cnt == 3){
		// Bonus of dest_rate / 7 × 50000, rounded down to tens: 3.5 gives Floor(2500) × 10 =
		// 25000. The same amount is added to the score below.
		text_03.text = (Mathf.Floor(dest_rate / 7 * 10 * 500) * 10) + "";
		obj_03.SetActive(true);
		audio.Play();
		//加算点数
		((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).scoer_point = (int)(((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).scoer_point + Mathf.Floor(dest_rate / 7 * 10 * 500) * 10);
		repot_cnt++;
	}else if(report_time > 2.1f && repot_cnt == 4){
			// 500 points per whole second of dest_time, e.g. 12.8 gives 6000.
			text_04.text = (Mathf.Floor(dest_time)*500) + "";
		obj_04.SetActive(true);
		audio.Play();
			//加算点数
		((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).scoer_point = (int)(((scoer_count_script)GameObject.Find("game_master").GetComponent(typeof(scoer_count_script))).scoer_point + Mathf.Floor(dest_time) * 500);
		repot_cnt++;
	}else if(report_time > 7.5f){
		Destroy(GameObject.Find("time_limit"));
		Destroy(gameObject);
	}

}
}
