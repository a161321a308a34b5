using UnityEngine;

public class enemy_test_script : MonoBehaviour {

	public GameObject[] puton_enemy;
	public float put_span;

	private float put_span_abso;

	// Use this for initialization
	void Start () {
		put_span_abso = put_span;
	}
	
	// Update is called once per frame
	void Update () {
		put_span -= Time.deltaTime;
		if (put_span <= 0) {
			Instantiate(puton_enemy[Random.Range(0, puton_enemy.Length)], transform.position + new Vector3(Random.Range(-9f, 9f), 0, 0), transform.rotation);
			put_span = put_span_abso;
		}
	}
}
