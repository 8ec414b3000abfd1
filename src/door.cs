using UnityEngine;

public class door : MonoBehaviour {
	// Use this for initialization
	void Start () {
		renderer.material.color = Color.red;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void activeDoor (bool open){
		if (open) {
			// An open door has its collider disabled so objects can pass through; closing it turns
			// the collider back on.
			collider2D.enabled = false;
			renderer.material.color = Color.green;
		}else{
			collider2D.enabled = true;
			renderer.material.color = Color.red;
		}
	}
}
