/*
 * Fades out the sub-camera's audio source each frame. When time_limit runs out, it switches that
 * source to next_bgm at a fixed volume, starts playback and destroys this object.
 */
using UnityEngine;

[System.Serializable]
public class boss_sign_script : MonoBehaviour{
	public float time_limit;		//再生時間
	public AudioClip next_bgm;		//次に流す音声
	AudioSource bgm_obj;


	public virtual void Start(){
	bgm_obj = (AudioSource)GameObject.Find("Main Camera/sub_Camera").GetComponent(typeof(AudioSource));
	}

	// Update is called once per frame
	public virtual  void  Update (){

		if(bgm_obj.volume > 0){
			// From volume 1, this reaches zero in about one second.
			bgm_obj.volume -= Time.deltaTime;											//徐々にフェードアウトさせる
		}//if


		time_limit -= Time.deltaTime;

		if(time_limit <= 0){
			bgm_obj.clip = next_bgm;
			bgm_obj.volume = 0.31f;															//0,2999999...になるので
			bgm_obj.Play();
			Destroy(this.gameObject);														//ゲーム開始後自分自身を消去
		}//if分
	}
}
