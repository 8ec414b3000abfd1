// Does the engine host's part: builds the scenes and the Player1 prefab, runs frames from typed
// input and prints the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Game {
	static void Main () {
		Start ();
		Run (Console.In);
	}

	/// <summary>
	/// Registers the scenes and the prefab, and opens the title, the scene that holds the Menu.
	/// </summary>
	public static void Start () {
		Engine.prefabs["Player1"] = prefab ();
		Engine.scenes["Title"] = title;
		Engine.scenes["m2"] = () => {};
		foreach (string name in File.ReadAllLines ("stage.txt").Skip (1)) {
			Engine.scenes[name] = stage;
		}
		Engine.Open ("Title");
	}

	/// <summary>
	/// Runs a line of input as one frame, or N frames when it begins with a number N, then prints
	/// the screen.
	/// </summary>
	public static void Run (TextReader input) {
		print ();
		string line;
		while (!Engine.quit && (line = input.ReadLine ()) != null) {
			List<string> words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries).ToList ();
			int frames;
			if (words.Count == 0 || !int.TryParse (words[0], out frames)) {
				frames = 1;
			} else {
				words.RemoveAt (0);
			}
			string click = null;
			List<string> keys = new List<string> ();
			for (int i = 0; i < words.Count; i++) {
				if (words[i] == "click") {
					click = words[++i];
				} else if (words[i] == "tilt") {
					Transform body = GameObject.Find (words[++i]).transform;
					body.eulerAngles = new Vector3 (body.eulerAngles.x, body.eulerAngles.y, float.Parse (words[++i]));
				} else {
					keys.Add (words[i]);
				}
			}
			for (int frame = 0; frame < frames && !Engine.quit; frame++) {
				Engine.Frame (keys, frame == 0 ? click : null);
			}
			print ();
		}
	}

	static void print () {
		foreach (string call in Engine.gui) {
			Console.WriteLine (call);
		}
		foreach (GameObject o in Engine.objects.Where (o => o.components.Any (c => c is Renderer || c is Rigidbody2D || c is Camera))) {
			Renderer look = o.GetComponent<Renderer> ();
			Collider2D box = o.GetComponent<Collider2D> ();
			Console.WriteLine ("{0} at {1} rotation {2} {3}{4}", o.name, o.transform.position, o.transform.eulerAngles, look?.material.color, box != null && !box.enabled ? " collider off" : "");
		}
		Console.WriteLine ();
	}

	static void title () {
		GameObject menu = new GameObject ("Menu");
		menu.AddComponent<Camera> ();
		menu.AddComponent<Menu> ().BG = new Texture { name = "BG" };
	}

	/// <summary>
	/// One layout for every stage: the Key, the box to carry onto the Key2, the door they open and
	/// the Goal behind it.
	/// </summary>
	static void stage () {
		GameObject view = make ("Main Camera", 0, 1, null);
		view.tag = "MainCamera";
		view.AddComponent<Camera> ();
		view.AddComponent<cameraControl> ();
		make ("Respawn", 0, 0, null).tag = "Respawn";
		GameObject box = make ("Box", 4, 0, true);
		box.AddComponent<Rigidbody2D> ();
		box.AddComponent<MObject> ();
		GameObject control = make ("KeyAndDoorControl", 0, 0, null);
		control.AddComponent<KeyAndDoorControl> ().amountOfKey = 2;
		make ("Key", 2, 0, true, control).AddComponent<Key> ();
		make ("Key2", 7, 0, true, control).AddComponent<Key2> ();
		make ("Door", 10, 0, false, control).AddComponent<door> ();
		make ("Goal", 12, 0, true).AddComponent<Goal> ();
	}

	static GameObject prefab () {
		GameObject body = make ("Player1", 0, 0, false);
		body.tag = "Player";
		body.AddComponent<Rigidbody2D> ();
		Player player = body.AddComponent<Player> ();
		player.speed = 5;
		player.power = 2;
		player.slopeMinDegree = 10;
		player.slopeMaxDegree = 45;
		player.energyConsume = 0.5f;
		return body;
	}

	/// <summary>
	/// An object at x and y under its parent; with trigger given, it has a collider and a renderer.
	/// </summary>
	static GameObject make (string name, float x, float y, bool? trigger, GameObject parent = null) {
		GameObject o = new GameObject (name);
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3 (x, y, 0);
		if (trigger != null) {
			o.AddComponent<Collider2D> ().isTrigger = trigger.Value;
			o.AddComponent<Renderer> ();
		}
		return o;
	}
}
