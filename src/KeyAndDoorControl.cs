using UnityEngine;

public class KeyAndDoorControl : MonoBehaviour {
	public byte amountOfKey;
	private byte keyActived;

	// Use this for initialization
	void Start () {
		keyActived = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Keys report here through SendMessageUpwards, so they must be children of this object.
	/// </summary>
	void keyActive (bool ac){
		if (ac) {
			keyActived ++;
		}else {
			keyActived --;
		}

		// Doors open once the active count reaches amountOfKey; doors receive the result by
		// broadcast to children.
		if (keyActived >= amountOfKey) {
			BroadcastMessage("activeDoor",true);
		}else {
			BroadcastMessage("activeDoor",false);
		}
	}
}
