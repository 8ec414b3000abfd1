/*
 * Runs the game's screen flow from one persistent object: a title image, a stage-select grid read
 * from stage.txt, in-stage Quit/Back/Next buttons, and a win or fail box. Goal and Player call
 * endGame by message, which switches to the result box and saves progress back to the first line
 * of stage.txt.
 */
using UnityEngine;

public class Menu : MonoBehaviour {
	public Texture BG;
	private Vector2 buttonSize;
	/// <summary>
	/// Screen state: 0 title, 1 stage select, 2 stage loaded before Next, 3 playing, 4 result.
	/// </summary>
	private byte status;
	private byte maxStage;
	/// <summary>
	/// Used as the loop index in stage select, then kept as the stageList index of the current
	/// stage.
	/// </summary>
	private byte count;
	private string[] stageList;
	private bool win;

	// Use this for initialization
	void Start () {
		status = 0;
		stageList = readFile("stage.txt");
		// The first line of the file is the highest unlocked stage number, and later lines are
		// scene names.
		maxStage = byte.Parse (stageList[0]);
		// Kept across LoadLevel, so status, count and maxStage survive stage loads.
		DontDestroyOnLoad (this);
	}
	
	// Update is called once per frame
	void Update () {
		buttonSize = new Vector2 (Screen.width / 10, Screen.height / 6);
	}

	void OnGUI(){
		if (status == 0) {
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),BG);
			if(Input.anyKey){
				status ++;
			}
		}

		else if (status == 1){
			GUI.Box (new Rect (Screen.width / 20, Screen.height-Screen.height/2.5f,(float)Screen.width/3,Screen.height/2.5f), "We need this object                        ");
			if (button(new Vector2(Screen.width-buttonSize.x, Screen.height-buttonSize.y),buttonSize,"Quit")){
				Application.Quit();
			}else if (button(new Vector2(Screen.width-buttonSize.x, Screen.height-buttonSize.y*2),buttonSize,"Back")){
				status--;
			}
			// Stages 1 to maxStage are green and load on click, while later ones are gray and
			// clicks do nothing; with maxStage 2, only stages 1 and 2 are playable.
			count = 1;
			while (count < stageList.LongLength){
				if(count <= maxStage){
					GUI.color = Color.green;
					if(levelButton(count)){
						Application.LoadLevel(stageList[count]);

						// The stage has its own camera; endGame later moves this one to it and
						// turns it back on.
						this.camera.enabled = false;
						status ++;
						break;
					}
				}else{
					GUI.color = Color.gray;
					levelButton(count);
				}
				count ++;
			}
		}
		else if (status == 2){
			if (button(new Vector2(Screen.width-buttonSize.x, Screen.height-buttonSize.y),buttonSize,"Quit")){
				Application.Quit();
			}else if (button(new Vector2(Screen.width-buttonSize.x, Screen.height-buttonSize.y*2),buttonSize,"Back")){
				Application.LoadLevel("m2");
				status --;
			}else if (button(new Vector2(Screen.width-buttonSize.x, Screen.height-buttonSize.y*3),buttonSize,"Next")){
				// Spawns the player at the Respawn-tagged object, and setting the camera status to
				// 2 makes the camera find that player.
				Instantiate(Resources.Load ("Player1"),GameObject.FindWithTag("Respawn").transform.position,transform.rotation);
				GameObject.FindWithTag("MainCamera").GetComponent<cameraControl>().status = 2;
				status ++;
			}
		}
		else if (status == 3){
			if (button (new Vector2(Screen.width-buttonSize.x, Screen.height-buttonSize.y),buttonSize,"Quit")){
				Application.Quit();
			}else if (button (new Vector2(Screen.width-buttonSize.x, Screen.height-buttonSize.y*2),buttonSize,"Back")){
				Application.LoadLevel(stageList[count]);
				this.camera.enabled = false;
				status = 2;
			}
		}
		else if (status == 4){
			Vector2 boxSize = new Vector2(Screen.width/3,Screen.height/3);
			Vector2 gap = (boxSize/30);
			if (win){
				textBox(new Vector2(Screen.width/10*3,Screen.height/10*3),boxSize,"Seccess");
				
				if (button(new Vector2(Screen.width/10*3 + gap.x,Screen.height/10*4),new Vector2(boxSize.x/2.2f,boxSize.y/2.2f),"Menu")){
					status = 1;
				}else if (count + 1 < stageList.Length && button(new Vector2(Screen.width/10*3 - boxSize.x/2.2f +boxSize.x - gap.x,Screen.height/10*4),new Vector2(boxSize.x/2.2f,boxSize.y/2.2f),"Next")){
					this.camera.enabled = false;
					// The stage index advances before loading; there is no Next after the last stage.
					count ++;
					Application.LoadLevel( stageList[count]);
					status = 2;
					
				}
			}else {
				textBox(new Vector2(Screen.width/10*3,Screen.height/10*3),boxSize,"Fail");
				
				if (button(new Vector2(Screen.width/10*3 + gap.x, Screen.height/10*4),new Vector2(boxSize.x/2.2f,boxSize.y/2.2f),"Menu")){
					status = 1;
				}else if (button(new Vector2(Screen.width/10*3 - boxSize.x/2.2f +boxSize.x - gap.x,Screen.height/10*4),new Vector2(boxSize.x/2.2f,boxSize.y/2.2f),"Retry")){
					Application.LoadLevel( stageList[count]);
					this.camera.enabled = false;
					status = 2;
					
				}
			}
		}
	}
	
	private bool button(Vector2 position, Vector2 size, string text){
		if(GUI.Button(new Rect(position.x,position.y, size.x, size.y),text)){
			return true;
		}
		return false;
	}
	
	private bool levelButton(byte num){
		// Grid of 7 columns by 4 rows: stage 9 sits at column 8 % 7 = 1 and row (8 / 7) % 4 = 1,
		// and after 28 stages the positions repeat.
		if(GUI.Button(new Rect(Screen.width/7*((num-1)%7),Screen.height/4*((num-1)/7%4),Screen.width/7,Screen.height/4),new GUIContent(stageList[num]))){
			return true;
		}
		return false;
	}
	
	private void textBox(Vector2 position,Vector2 size, string text){
		GUI.Box (new Rect (position.x, position.y, size.x, size.y), text);
	}

	private void writeFile(string path,byte num){
		string[] getFile = System.IO.File.ReadAllLines (path);
		// Only the unlock count is replaced; the scene names are written back unchanged.
		getFile [0] = num.ToString ();
		System.IO.File.WriteAllLines (path,getFile);
	}

	private string[] readFile(string path){
		return System.IO.File.ReadAllLines (path);
	}

	private void endGame(bool isWin){
		status = 4;
		win = isWin;
		// Takes over from the stage camera, copying its position before destroying it.
		this.camera.transform.position = GameObject.Find ("Main Camera").transform.position;
		Destroy (GameObject.Find ("Main Camera"));
		this.camera.enabled = true;
		
		if (win) {
			// Winning the highest unlocked stage unlocks the next one, so count 3 with maxStage 3
			// gives 4; any other win saves maxStage unchanged.
			if (count == maxStage){
				maxStage ++;
			}
			writeFile ("stage.txt", maxStage);
		}
	}
}
