using UnityEngine;

public class Goal : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D (Collider2D other){
		// Only a living player can finish; the alive check stops a second trigger after goal() has
		// cleared it.
		if (other.tag == "Player" && other.GetComponent<Player>().alive) {
			GameObject.Find ("Menu").GetComponent<Menu>().SendMessage("endGame",true);
			other.SendMessage ("goal");
		}
	}
}
