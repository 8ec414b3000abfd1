/*
 * Acts as a pressure plate: it counts colliders inside its trigger, turning yellow and sending
 * keyActive(true) upward on the first entry, and green with false when the last one leaves.
 */
using UnityEngine;

public class Key2 : MonoBehaviour {
	private byte num;

	// Use this for initialization
	void Start () {
		renderer.material.color = Color.green;
		num = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D (Collider2D other){
		num ++;
		if (num == 1) {
			renderer.material.color = Color.yellow;
			SendMessageUpwards ("keyActive",true);
		}
	}

	void OnTriggerExit2D (Collider2D other){
		num --;
		if (num == 0) {
			renderer.material.color = Color.green;
			SendMessageUpwards("keyActive",false);
		}
	}
}
