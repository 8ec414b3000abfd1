using UnityEngine;

public class Key : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Green marks an untouched key; it turns yellow once it has been counted.
		renderer.material.color = Color.green;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter2D (Collider2D other){
		SendMessageUpwards ("keyActive",true);
		// With the collider disabled this key can report activation only once.
		collider2D.enabled = false;//when this key is touched, the collider2D will be disactived
		renderer.material.color = Color.yellow;
	}
}
