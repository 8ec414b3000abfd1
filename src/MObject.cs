/*
 * Lets the player carry this object: pressing up while touching it picks it up, and pressing again
 * drops it. While held, the body is kinematic and snaps above the player every frame.
 */
using UnityEngine;

public class MObject : MonoBehaviour {
	//movable object control
	private bool hold;//hold state
	private bool stay;
	private Vector3 distance;
	private GameObject player;

	// Use this for initialization
	void Start () {
		hold = false;
		stay = false;
	}
	
	// Update is called once per frame
	void Update () {
		player = GameObject.FindWithTag ("Player");
		if (Input.GetKeyDown (KeyCode.UpArrow) && player != null && player.GetComponent<Player>().canMove) {
			if (hold) {
				rigidbody2D.isKinematic = false;
				hold = false;
				if (player.GetComponent<Player>().Right){
					transform.position = player.transform.position + distance;
				}else {
					transform.position = player.transform.position - distance;
				}
			} else if (stay) {
				rigidbody2D.isKinematic = true;
				hold = true;
				if (player.GetComponent<Player>().Right){
					// The offset is stored mirrored by facing, so a drop puts the object back on
					// the side it was picked from, flipped if the player has turned since.
					distance = this.transform.position - player.transform.position;
				}else {
					distance = player.transform.position - this.transform.position;
				}
			}
		}

		if (hold) {
			this.transform.position = player.transform.position + player.transform.up;
			this.transform.rotation = player.transform.rotation;
		}

		// Cleared every frame, so a pickup needs a trigger contact reported since the last Update.
		stay = false;
	}

	void OnTriggerStay2D (Collider2D other){
		if(other.tag == "Player"){
			stay = true;
		}
	}
}
