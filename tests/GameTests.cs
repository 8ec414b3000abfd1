/*
 * Drives the example through the stub engine, either frame by frame with Engine.Frame or through
 * Game.Run with typed lines, and checks positions, colours and the recorded GUI calls. A scene
 * asked for during a frame loads at that frame's end, so many inputs end with an empty line to let
 * the next frame draw the new scene's GUI. Forces added in Update move bodies only in the next
 * frame's physics, which runs before Update.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts at the example's title, with stage.txt copied to a folder of its own.
/// </summary>
public class GameTests {
	/// <summary>
	/// xUnit builds the class anew for each test, so this runs before every one; the copy keeps a
	/// win's rewrite of stage.txt away from other tests, and Game.Start reads the file from the
	/// current folder.
	/// </summary>
	public GameTests () {
		string folder = Directory.CreateTempSubdirectory ().FullName;
		File.Copy (Path.Combine (System.AppContext.BaseDirectory, "stage.txt"), Path.Combine (folder, "stage.txt"));
		Directory.SetCurrentDirectory (folder);
		Game.Start ();
	}

	/// <summary>
	/// No click and no printing; each frame lasts Time.deltaTime, 0.02.
	/// </summary>
	static void frames (int count, params string[] keys) {
		for (int i = 0; i < count; i++) {
			Engine.Frame (keys);
		}
	}

	static void play (string input) {
		Game.Run (new StringReader (input));
	}

	/// <summary>
	/// The prefab is not live after Open, so tests place a live copy.
	/// </summary>
	static GameObject spawn (float x) {
		return (GameObject)Object.Instantiate (Resources.Load ("Player1"), new Vector3 (x, 0, 0), new Quaternion ());
	}

	static Color look (string name) {
		return GameObject.Find (name).GetComponent<Renderer> ().material.color;
	}

	/// <summary>
	/// The empty frame lets the physics step see the overlap with the Goal.
	/// </summary>
	static void reachGoal () {
		GameObject.Find ("Player1").transform.position = GameObject.Find ("Goal").transform.position;
		play ("\n");
	}

	[Fact]
	public void KeysOpenTheDoorWhileEnoughAreActive () {
		Engine.Open ("Stage1");
		GameObject body = new GameObject ("Body"), box = GameObject.Find ("Box");
		body.AddComponent<Collider2D> ();
		Collider2D door = GameObject.Find ("Door").GetComponent<Collider2D> ();
		// A solid 1 by 1 body on the Key at 2, off it at -5, then back on leaves only one of the
		// amountOfKey 2 keys pressed, so the door must stay red.
		foreach (float x in new float[] { 2, -5, 2 }) {
			body.transform.position = new Vector3 (x, 0, 0);
			frames (1);
		}
		Assert.Equal (Color.yellow, look ("Key"));
		Assert.Equal (Color.red, look ("Door"));
		Assert.True (door.enabled);

		body.transform.position = box.transform.position = new Vector3 (7, 0, 0);
		frames (1);
		Assert.Equal (Color.yellow, look ("Key2"));
		Assert.Equal (Color.green, look ("Door"));
		Assert.False (door.enabled);
		body.transform.position = new Vector3 (-5, 0, 0);
		frames (1);
		Assert.Equal (Color.yellow, look ("Key2"));
		Assert.False (door.enabled);
		// The box alone has kept Key2 pressed; at 4, a gap of 3, it no longer overlaps.
		box.transform.position = new Vector3 (4, 0, 0);
		frames (1);
		Assert.Equal (Color.green, look ("Key2"));
		Assert.Equal (Color.red, look ("Door"));
		Assert.True (door.enabled);
	}

	[Fact]
	public void UpArrowPicksUpAndDropsTheBox () {
		Engine.Open ("Stage1");
		GameObject player = spawn (0), box = GameObject.Find ("Box");
		Rigidbody2D body = box.GetComponent<Rigidbody2D> ();
		// GetKeyDown holds only when up was not held the frame before, hence an empty frame before
		// each press.
		frames (1);
		frames (1, "up");
		Assert.False (body.isKinematic);
		// At 3.1 the player's collider overlaps the box at 4: the gap of 0.9 is under 1, half
		// their summed sizes.
		player.transform.position = new Vector3 (3.1f, 0, 0);
		player.SendMessage ("toggleMoving");
		frames (1);
		frames (1, "up");
		Assert.False (body.isKinematic);

		player.SendMessage ("toggleMoving");
		frames (1);
		frames (1, "up");
		Assert.True (body.isKinematic);
		Assert.Equal (new Vector3 (3.1f, 1, 0), box.transform.position);
		player.transform.eulerAngles = new Vector3 (0, 0, 30);
		frames (1);
		Assert.Equal (player.transform.position + player.transform.up, box.transform.position);
		Assert.Equal (30, box.transform.eulerAngles.z);

		player.transform.eulerAngles = Vector3.zero;
		// One left frame moves x from 3.1 to 3; after the 60 idle frames the box drops 0.9 to the
		// left, at 2.1.
		frames (1, "left");
		frames (60);
		frames (1, "up");
		Assert.False (body.isKinematic);
		Assert.Equal (3f - 0.9f, box.transform.position.x, 3);
	}

	[Fact]
	public void PlayerPushesClimbsAndTurnsOnlyOnLevelGround () {
		Engine.Open ("Stage1");
		Transform player = spawn (-5).transform;
		// The push lands in the next frame's physics: 0.1, the prefab's speed 5 times
		// Time.deltaTime 0.02.
		frames (1, "right");
		frames (1);
		Assert.Equal (-4.9f, player.position.x, 3);
		Assert.Contains ("Box 99.5", Engine.gui);

		// Tilted 20 degrees, one push moves 0.2 and left no longer turns the player.
		player.eulerAngles = new Vector3 (0, 0, 20);
		frames (1, "right");
		frames (1);
		Assert.Equal (-4.7f, player.position.x, 3);
		frames (1, "left");
		frames (60);
		Assert.Equal (0, player.eulerAngles.y);

		player.eulerAngles = Vector3.zero;
		frames (1, "left");
		frames (60);
		Assert.Equal (180, player.eulerAngles.y);
		frames (1, "right");
		frames (60);
		Assert.Equal (0, player.eulerAngles.y);
	}

	[Fact]
	public void CameraFollowsOrLooksAroundFreely () {
		Engine.Open ("Stage1");
		frames (1);
		cameraControl view = GameObject.Find ("Main Camera").GetComponent<cameraControl> ();
		view.status = 1;
		Assert.Equal (Vector3.zero, view.transform.position);
		Player player = spawn (-3).GetComponent<Player> ();
		view.status = 2;
		frames (1);
		Assert.Equal (new Vector3 (-3, 1, -7), view.transform.position);

		// In free look the arrows move the camera 0.2 a frame, but down leaves y at 1.
		frames (1, "c");
		Assert.False (player.canMove);
		frames (1, "right");
		frames (1, "down");
		Assert.Equal (-2.8f, view.transform.position.x, 3);
		Assert.Equal (1, view.transform.position.y);
		frames (1, "up");
		Assert.Equal (1.2f, view.transform.position.y, 3);
		frames (1, "c");
		Assert.True (player.canMove);
		Assert.Equal (new Vector3 (-3, 1, -7), view.transform.position);
	}

	[Fact]
	public void TitleLeadsToTheStageList () {
		// A leading number runs that many frames; any key leaves the title.
		play ("2\n");
		Assert.Contains ("Texture BG", Engine.gui);
		play ("x\nclick Stage2\n");
		Assert.Contains ("Button Stage1 " + Color.green, Engine.gui);
		Assert.Contains ("Button Stage2 " + Color.gray, Engine.gui);
		Assert.Null (GameObject.Find ("Main Camera"));
		play ("click Back\n\n");
		Assert.Contains ("Texture BG", Engine.gui);
		play ("x\nclick Stage1\n");
		Assert.NotNull (GameObject.Find ("Main Camera"));
	}

	[Fact]
	public void StageMenuSpawnsThePlayerAndGoesBack () {
		play ("x\nclick Stage1\nclick Back\n\n");
		Assert.Null (GameObject.Find ("Main Camera"));
		Assert.Contains ("Button Stage1 " + Color.green, Engine.gui);

		play ("click Stage1\nclick Next\n\n");
		Assert.Equal (GameObject.FindWithTag ("Respawn").transform.position, GameObject.Find ("Player1").transform.position);
		Assert.Equal (new Vector3 (0, 1, -7), GameObject.Find ("Main Camera").transform.position);
		play ("click Back\n\n");
		Assert.Null (GameObject.Find ("Player1"));
		Assert.Contains ("Button Next " + Color.white, Engine.gui);
	}

	[Fact]
	public void WinningUnlocksTheNextStageOnce () {
		// Winning writes the next stage number to the first line of stage.txt.
		play ("x\nclick Stage1\nclick Next\n31 right\nup\n35 right\nup\n60 right\n");
		Assert.Contains ("Box Seccess", Engine.gui);
		Assert.Equal ("2", File.ReadAllLines ("stage.txt")[0]);

		play ("click Next\nclick Next\n");
		reachGoal ();
		Assert.Contains ("Box Seccess", Engine.gui);
		Assert.DoesNotContain ("Button Next " + Color.white, Engine.gui);
		Assert.Equal ("3", File.ReadAllLines ("stage.txt")[0]);
		play ("click Menu\nclick Stage1\nclick Next\n");
		reachGoal ();
		Assert.Contains ("Box Seccess", Engine.gui);
		Assert.Equal ("3", File.ReadAllLines ("stage.txt")[0]);
	}

	[Fact]
	public void RunningOutOfEnergyOrTippingOverFails () {
		play ("x\nclick Stage1\nclick Next\n300 left\n");
		Assert.Contains ("Box Fail", Engine.gui);
		play ("click Retry\n\n");
		Assert.Null (GameObject.Find ("Player1"));
		Assert.Contains ("Button Next " + Color.white, Engine.gui);

		// Tilt sets the z angle to 60, past slopeMaxDegree 45.
		play ("click Next\ntilt Player1 60\n12\n");
		Assert.Contains ("Box Fail", Engine.gui);
		play ("click Menu\n\n");
		Assert.Contains ("Button Stage1 " + Color.green, Engine.gui);
	}
}
