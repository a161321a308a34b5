/*
 * Sets the wave's size from its charge, scaling the object evenly on all three axes; a charge of
 * 100 gives 4.5.
 */
using UnityEngine;

[System.Serializable]

public class bomb_wave_script : MonoBehaviour {
//ビームボムの波の大きさ(フルチャージで4.5)
public float max_wave;

//チャージ量(30～100)から波の大きさを決める
public virtual void FixWaveSize(float bom_enegi){
	max_wave = bom_enegi / 100f * 4.5f;
	transform.localScale = new Vector3(max_wave, max_wave, max_wave);
}
}
