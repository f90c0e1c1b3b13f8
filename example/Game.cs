/*
 * Runs the scripts from standard input, one frame per line. The words of a line become held keys,
 * axis values, a mouse position and collision events. Every object then receives FixedUpdate, the
 * events, Update, coroutine steps and OnGUI, in that order. A level requested during a frame loads
 * only after OnGUI. Objects flagged by Destroy are dropped just before each object's position and
 * colour is printed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// Plays the engine's part: builds each level's objects, runs one frame a line of input and prints what a player sees.
public class Game {
	public static void Main(string[] args) {
		Game game = new Game(args.Length > 0 ? args[0] : "confined");
		string line;
		while ((line = Console.ReadLine()) != null)
			game.Frame(line);
	}

	public Game(string level) {
		// A new game starts as the engine does, with no objects, nothing held, the scripts' statics cleared and an 800 by 600 screen.
		GameObject.scene.Clear();
		Screen.height = 600;
		Input.held.Clear();
		DontDestroy.musicloaded = false;
		Load(level);
	}

	public GameObject Find(string name) => GameObject.scene.Find(o => o.name == name);

	public void Frame(string line) {
		// heldBefore keeps last frame's set so a press can be told from a hold; a new set is made
		// instead of clearing, since heldBefore still refers to the old one.
		Input.heldBefore = Input.held;
		Input.held = new HashSet<string>();
		Input.axes.Clear();
		List<string[]> events = new List<string[]>();
		// For example "mouse0 Horizontal=1 at=300,295 hit=target" holds mouse0, sets Horizontal to
		// 1, puts the mouse at (300, 295) and queues a hit on target.
		foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			string[] pair = word.Split('=');
			if (pair.Length == 1)
				Input.held.Add(word);
			else if (pair[0] == "at")
				Input.mouse = new Vector3(float.Parse(pair[1].Split(',')[0]), float.Parse(pair[1].Split(',')[1]), 0);
			else if (pair[0] == "hit" || pair[0] == "enter")
				events.Add(pair);
			else
				Input.axes[pair[0]] = float.Parse(pair[1]);
		}
		Send("FixedUpdate");
		foreach (string[] e in events) {
			// A name with no matching object is passed over.
			if (e[0] == "hit")
				Find(e[1])?.SendMessage("OnCollisionEnter");
			else
				Find(e[1])?.SendMessage("OnTriggerEnter", Find("player").GetComponent(typeof(Collider)));
		}
		Send("Update");
		Send("RunCoroutines");
		Send("OnGUI");
		Time.time += Time.deltaTime;
		string level = Application.requested;
		// Cleared before Load, so a request made while the level loads is kept for the next frame.
		Application.requested = null;
		if (level != null) Load(level);
		GameObject.scene.RemoveAll(o => !o);
		foreach (GameObject go in GameObject.scene) {
			Vector3 p = go.transform.position;
			Renderer renderer = (Renderer)go.GetComponent(typeof(Renderer));
			string text = go.name + Show(p.x, p.y, p.z);
			if (renderer) text += " color" + Show(renderer.material.color.r, renderer.material.color.g, renderer.material.color.b);
			Console.WriteLine(text);
		}
		Console.WriteLine(Screen.lockCursor ? "cursor locked" : "cursor free");
	}

	void Send(string message) {
		// Sends to a copy of the scene, since handlers may add objects while the message is going
		// out.
		foreach (GameObject go in GameObject.scene.ToArray()) go.SendMessage(message);
	}

	void Load(string level) {
		// Only objects marked kept by DontDestroyOnLoad survive; a name missing from
		// Application.levels sets loadedLevel to -1.
		GameObject.scene.RemoveAll(o => !o.kept);
		Application.loadedLevel = Array.IndexOf(Application.levels, level);
		Console.WriteLine("level " + level);
		Add("music", 0, 0, 0, "AudioSource", "DontDestroy");
		if (level == "confined") {
			Add("menu", 0, 0, 0, "levelSelecter");
			return;
		}
		Add("player", 0, 1, 0, "CharacterController", "ModifiedFPSWalker", "Camera", "gravityGun");
		Add("crate", 0, 1, 5, "Rigidbody", "Collider", "Renderer", "AudioSource", "CollisionSoundPlayer");
		Add("wall", 3, 1, 5, "Rigidbody", "Collider", "Renderer", "nonInteractable");
		targetHit target = (targetHit)Add("target", -3, 1, 5, "Collider", "targetHit").GetComponent(typeof(targetHit));
		target.bridge = Add("bridge", 0, 0, 10);
		Add("goal", 0, 1, 20, "CharacterController", "lockScreen", "win");
	}

	GameObject Add(string name, float x, float y, float z, params string[] components) {
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		foreach (string c in components) go.AddComponent(c);
		return go;
	}

	/// <summary>
	/// Two decimals at most, trailing zeros dropped: 1 prints as 1 and 0.333 as 0.33.
	/// </summary>
	static string Show(float a, float b, float c) => " (" + a.ToString("0.##") + ", " + b.ToString("0.##") + ", " + c.ToString("0.##") + ")";
}
