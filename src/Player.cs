/*
 * Drives the player body with forces from the horizontal axis, spending energy while input is held
 * and showing it as a bar. Each frame it compares position with the last frame to detect stalling,
 * folds the z tilt into a slope angle that scales or blocks force, and on a facing change turns
 * the body 180 degrees around y over several frames. Running dry while still, or stalling on a
 * steep slope, kills it and sends endGame(false) to Menu.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	public float speed;
	public float power;
	public float slopeMinDegree;
	public float slopeMaxDegree;
	public float energyConsume;
	private float slopeDeg;
	private float energy;
	private float deg;
	private sbyte flip;
	private sbyte idle;
	private Vector2 nPosition;
	private Vector2 oPosition;
	private Vector2 force;
	private Vector2 Direction;
	private bool _canMove;
	private bool oRight;
	private bool _alive;
	private bool rotate;
	private bool _Right;
	
	public bool canMove{
		get{return _canMove;}
	}
	public bool alive {
		get {return _alive;}
	}
	public bool Right {
		get{return _Right;}
	}

	void OnGUI(){
		GUI.HorizontalScrollbar(new Rect(Screen.width/4,25,Screen.width/2,25),0,energy,0,100);
		GUI.Box (new Rect(Screen.width*3/4+10,20,65,25),energy.ToString());
		GUI.Label (new Rect(Screen.width/4-65,20,55,25),"Energy");
	}

	// Use this for initialization
	void Start () {
		_alive = true;
		rotate = false;
		force.y = 0;
		flip = idle = 0;
		oPosition = this.transform.position;
		nPosition = Direction = Vector3.zero;
		_canMove = _Right= oRight = true;
		energy = 100;
	}
	
	// Update is called once per frame
	void Update () {
		if (_alive && !rotate) {

			// Death waits until the body has also been still for more than 10 frames.
			if(energy <= 0 && idle > 10){
				energy = 0;
				_alive = false;
				GameObject.Find("Menu").GetComponent<Menu>().SendMessage("endGame",false);
			}

			nPosition = this.transform.position;
			Direction = nPosition-oPosition;
			// Tilt either way counts alike, so a z angle of 350 gives 10.
			if (this.transform.rotation.eulerAngles.z > 180) {
				slopeDeg = 360 - this.transform.rotation.eulerAngles.z;
			}else {
				slopeDeg = this.transform.rotation.eulerAngles.z;
			}

			if (Direction == Vector2.zero){
				idle ++;
			}else {
				idle = 0;
			}

			if(Direction == Vector2.zero && slopeDeg >= slopeMaxDegree) {
				flip ++;
			}else {
				flip = 0;
			}

			if(flip > 10){
				_alive = false;
				GameObject.Find("Menu").GetComponent<Menu>().SendMessage("endGame",false);
			}

			if (_canMove && slopeDeg < slopeMaxDegree && energy>0) {
				force.x = Input.GetAxis ("Horizontal");
				// Flat ground or downward movement uses speed alone; climbing a slope between the
				// two limits also multiplies by power.
				if (slopeDeg < slopeMinDegree) {
					force *= speed;
				}else if (Direction.y < 0){
					force *= speed;
				}else {
					force *= speed * power;
				}
				if (force.x != 0){
					energy -= energyConsume;
					if(force.x > 0){
						_Right = true;
					}else {
						_Right = false;
					}
				}

				rigidbody2D.AddForce (force);
			}
			// Facing flips only on ground flatter than slopeMinDegree; on a slope the new facing
			// is reverted.
			if ( _Right != oRight && slopeDeg < slopeMinDegree){
				rotate = true;
				deg = transform.rotation.eulerAngles.y;
				oRight = _Right;
			} else if ( _Right != oRight){
				_Right = oRight;
			}
			oRight = _Right;
			oPosition = nPosition;
		} else if (rotate) {
			// Spins at 180 degrees per second until about 170 degrees from the start, then snaps
			// to 0 or 180.
			if (Mathf.Abs( deg - this.transform.rotation.eulerAngles.y) < 170) {
				this.transform.Rotate(new Vector3(0,180 * Time.deltaTime,0));
				
			}else {
				if (transform.rotation.eulerAngles.y > 170 && transform.rotation.eulerAngles.y < 200){
					transform.eulerAngles = new Vector3(0,180,0);
				}else if (transform.rotation.eulerAngles.y > 350 || transform.rotation.eulerAngles.y < 10){
					transform.eulerAngles = new Vector3(0,0,0);
				}
				rotate = false;
			}
		}
	}

	void toggleMoving(){
		_canMove = !_canMove;
	}

	void goal(){
		_alive = false;
	}
}
