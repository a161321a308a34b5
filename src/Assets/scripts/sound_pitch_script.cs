/*
 * Each frame, sets the attached audio pitch from the game's time scale, lowering it during slow
 * motion.
 */
using UnityEngine;
[System.Serializable]
public class sound_pitch_script : MonoBehaviour
{
	public virtual void  Update (){
		if (Time.timeScale >= 1) {
			audio.pitch = 1;
		}
		else if (Time.timeScale < 1 && Time.timeScale > 0.001f) {
			// Halves the slowdown: timeScale 0.5 gives pitch 0.75.
			audio.pitch = 1 - (1 - Time.timeScale) / 2;
		}
		else if (0.001f >= Time.timeScale) {
			audio.pitch = -0.2f;
		}
	}
	
	public virtual void  Main (){
	}
}
