using UnityEngine;

public class jama_move_script : MonoBehaviour {

	public Vector2 move_vect;

	private CharacterController controller;

	// Use this for initialization
	void Start () {
		controller = (CharacterController) GetComponent(typeof(CharacterController));
	}
	
	// Update is called once per frame
	void Update () {
		controller.Move(new Vector3(move_vect.x, 0, move_vect.y) * Time.deltaTime);
	}
}
