/*
 * Gives the attached audio source a random pitch between MinPich and MaxPich once, at start.
 */
using UnityEngine;

[System.Serializable]

public class randm_pich : MonoBehaviour {
public float MinPich;
public float MaxPich;

public virtual void Start () {
	audio.pitch = Random.Range(MinPich,MaxPich);
}
}
