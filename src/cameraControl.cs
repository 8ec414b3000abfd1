/*
 * Moves the camera freely with the input axes; in game mode, C switches between free movement and
 * following the player, toggling the player's movement in step so the player stands still while
 * the camera roams. Menu sets status to 2 after spawning the player.
 */
using UnityEngine;

public class cameraControl : MonoBehaviour {
	private GameObject player;
	private Vector3 oposition;
	private Vector3 nposition;
	private bool canMove;
	private byte _status;

	public byte status{
		get {return _status;}
		set {
			_status = value;
			// Status 1 parks the camera at the origin, and status 2 returns it to its saved free
			// position in follow mode.
			if (_status == 1){
				transform.position = new Vector3(0,0,0);
				canMove = false;
			} else if (_status == 2){
				transform.position = nposition;
				canMove = false;
				player = GameObject.FindWithTag("Player");
			}
		}
	}

	//_status == 0: initialization, _status == 1: main menu, _status == 2: game

	// Use this for initialization
	void Start () {
		nposition = transform.position;
		nposition.z = -20;
		canMove = true;

	}
	
	// Update is called once per frame
	void Update () {
		if (_status == 2){
			if (Input.GetKeyDown(KeyCode.C)){
				player.GetComponent<Player>().SendMessage("toggleMoving");
				canMove = !canMove;
				if (canMove){
					nposition = oposition = transform.localPosition;
					nposition.z = -20;
				}else {
					transform.localPosition = oposition;
				}
			}
			if (canMove) {
				move ();
			}else{
				transform.position = player.transform.position + new Vector3(0,1,-7);
			}
		}else if (canMove) {
			move ();
		}
	}

	void move(){
		nposition.x += Input.GetAxis("Horizontal")*0.2f;
		nposition.y += Input.GetAxis("Vertical")*0.2f;
		// Free movement keeps y at 1 or above.
		if (nposition.y < 1) {
			nposition.y = 1;
		}
		transform.localPosition = nposition;
	}
}
