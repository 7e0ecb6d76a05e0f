// The Unity host's part, and no more: it makes the levels' objects, feeds each typed line as a frame's input,
// calls the scripts' messages frame by frame, moves the bodies, delivers triggers and prints what happened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// Vector3.ToString and the interpolated numbers in each summary print with a dot as the decimal
// separator whatever the machine's locale, matching the invariant parse of axis values below.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var host = new Host();
for (string line; (line = Console.ReadLine()) != null;)
	Console.WriteLine(host.Run(line));

public class Host {
	/// <summary>
	/// Objects already sent Start; an object gets Start in the first Frame that finds it live, so
	/// one created during a frame is started in the next.
	/// </summary>
	HashSet<GameObject> started = new();
	/// <summary>
	/// Button words of the previous frame; Run compares against it so a button held over several
	/// frames or lines counts as down only in the first.
	/// </summary>
	HashSet<string> held = new();
	/// <summary>
	/// Collider pairs overlapping in the previous frame, stored in collider index order, which
	/// decides between Enter and Stay.
	/// </summary>
	HashSet<(GameObject, GameObject)> touching = new();

	/// <summary>
	/// The stub keeps all objects in static lists, so clearing them gives each Host a fresh world;
	/// levelMaker has to be set before LoadLevel calls it.
	/// </summary>
	public Host() {
		Object.live.Clear();
		Object.kept.Clear();
		Application.levelMaker = Make;
		Application.LoadLevel("mainMenu");
	}

	static GameObject Obj(string name, float x, float y, string tag = "Untagged", bool trigger = false) {
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, 0);
		if (trigger) g.AddComponent<Collider2D>();
		return g;
	}

	/// <summary>
	/// deathParticle is looked up by name, so level1 makes it before the characters.
	/// </summary>
	static GameObject Character(string name, string tag, string mode, float x) {
		var g = Obj(name, x, 0, tag, true);
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<Animation>();
		var m = g.AddComponent<movementScript>();
		m.charMode = mode;
		m.characterObj = m.charMesh = g;
		m.jumpPower = 400;
		m.deathParticle = GameObject.Find("deathParticle");
		g.AddComponent<groundCollideController>().parentObj = g;
		return g;
	}

	void Make(string level) {
		var made = Object.live.Count;
		if (level == "mainMenu") {
			var screen = Obj("movieScreen", 0, 0);
			screen.AddComponent<Renderer>().sharedMaterial = new Material { mainTexture = new MovieTexture() };
			screen.AddComponent<movieScreen>();
			Obj("music", 0, 0).AddComponent<musicController>();
		}
		if (level == "level1") {
			Obj("deathParticle", 0, -50);
			// The ground spans y -0.55 to -0.45 and a character at y 0 spans -0.5 to 0.5, so
			// Overlap gives 0.5 * 2 = 1 < 1.1 and a standing character touches it.
			Obj("ground", 0, -0.5f, "Jumpable", true).GetComponent<Collider2D>().size = new Vector2(1000, 0.1f);
			Obj("hazard", 8, 0, "Damage", true);
			Obj("respawn", 4, 0, "Respawn");
			Obj("respawn", 14, 0, "Respawn");
			Obj("bouncer", -5, 0, "Bouncer", true);
			var camera = Obj("camera", 0, 0).AddComponent<cameraFollow>();
			camera.transform.position = new Vector3(0, 0, -10);
			camera.charLight = Character("charLight", "CharLight", "light", 1).transform;
			camera.charDark = Character("charDark", "CharDark", "dark", -1).transform;
			camera.yOffset = 2;
			Obj("cameraTarget", 0, 0);
			Obj("levelEnd", 26, 0, "Untagged", true).AddComponent<endLevel>();
			var enemy = Obj("enemy", 35, 0, "Untagged", true);
			enemy.AddComponent<Rigidbody2D>();
			var patrol = enemy.AddComponent<enemyWaypointSystem>();
			patrol.wp1 = Obj("wp1", 32, 0, "Untagged", true);
			patrol.wp2 = Obj("wp2", 38, 0, "Untagged", true);
			var reveal = Obj("reveal", 0, 0);
			reveal.AddComponent<Renderer>().sharedMaterial = new Material();
			reveal.AddComponent<revealDoer>().playerText = "charLight";
		}
		// Only objects made by this call are woken: kept objects stay at the list's front after
		// LoadLevel and get no second Awake, and the array snapshot leaves out objects that Awake
		// itself creates.
		foreach (var g in Object.live.Skip(made).ToArray())
			g.SendMessage("Awake");
	}

	/// <summary>
	/// Axis-aligned boxes centred on the positions; the strict test means two 1x1 boxes at x 0 and
	/// 1 (2 &lt; 2 is false) do not overlap.
	/// </summary>
	static bool Overlap(Collider2D a, Collider2D b) {
		Vector2 d = a.transform.position - b.transform.position;
		return Math.Abs(d.x) * 2 < a.size.x + b.size.x && Math.Abs(d.y) * 2 < a.size.y + b.size.y;
	}

	/// <summary>
	/// Each frame runs Start, then gravity and motion, then trigger messages, then Update, over the
	/// objects live when the frame began.
	/// </summary>
	void Frame() {
		var all = Object.live.ToArray();
		foreach (var g in all)
			if (started.Add(g)) g.SendMessage("Start");
		foreach (var b in Object.FindObjectsOfType<Rigidbody2D>()) {
			// Velocity changes first and the new value moves the body, taking 0.1962 off y
			// velocity per frame; y 0 acts as a floor that stops the fall.
			b.velocity.y -= 9.81f * Time.fixedDeltaTime;
			var p = b.transform.position;
			p = new Vector3(p.x + b.velocity.x * Time.fixedDeltaTime, p.y + b.velocity.y * Time.fixedDeltaTime, p.z);
			if (p.y < 0) { p.y = 0; b.velocity.y = 0; }
			b.transform.position = p;
		}
		var colliders = Object.FindObjectsOfType<Collider2D>();
		var overlapping = new HashSet<(GameObject, GameObject)>();
		// Each pair is tested once with i < j, and both sides get the message with the other's
		// collider.
		for (int i = 0; i < colliders.Length; i++)
			for (int j = i + 1; j < colliders.Length; j++) {
				GameObject a = colliders[i].gameObject, b = colliders[j].gameObject;
				if (!Overlap(colliders[i], colliders[j])) continue;
				var message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				overlapping.Add((a, b));
				a.SendMessage(message, colliders[j]);
				b.SendMessage(message, colliders[i]);
			}
		touching = overlapping;
		// Objects removed during this frame, for example by a level load, get no Update.
		foreach (var g in all)
			if (Object.live.Contains(g)) g.SendMessage("Update");
	}

	public string Run(string line) {
		// Example: "10 HorizontalChar1=1 JumpChar1" runs 10 frames with that axis at 1 and
		// JumpChar1 down only in the first, if it was not held on the previous line; a line
		// without a leading number runs one frame and "0" runs none. Axes are cleared on each
		// line, so they hold only for it.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var counted = int.TryParse(words.FirstOrDefault(), out var frames);
		var now = new HashSet<string>();
		Input.axes.Clear();
		foreach (var w in words.Skip(counted ? 1 : 0)) {
			var kv = w.Split('=');
			if (kv.Length == 2) Input.axes[kv[0]] = float.Parse(kv[1], CultureInfo.InvariantCulture);
			else now.Add(w);
		}
		for (int i = 0; i < (counted ? frames : 1); i++) {
			Input.buttonsDown = now.Except(held).ToHashSet();
			held = now;
			Frame();
		}
		var s = Application.loadedLevelName;
		foreach (var m in Object.FindObjectsOfType<movementScript>())
			s += $" | {m.gameObject.name} {m.transform.position} {m.charMesh.animation.clip} health {m.health}";
		foreach (var c in Object.FindObjectsOfType<cameraFollow>())
			s += $" | camera {c.transform.position}";
		var target = GameObject.Find("cameraTarget");
		if (target != null) s += $" | cameraTarget z {target.transform.position.z}";
		foreach (var e in Object.FindObjectsOfType<enemyWaypointSystem>())
			s += $" | enemy x {e.transform.position.x:F2}";
		foreach (var m in Object.FindObjectsOfType<movieScreen>())
			s += " | movie " + (m.mov?.isPlaying == true ? "plays" : "stopped");
		foreach (var r in Object.FindObjectsOfType<revealDoer>())
			s += $" | reveal _PlayerPosition {r.renderer.sharedMaterial.vectors.GetValueOrDefault("_PlayerPosition")}";
		return s + " | music " + (Object.FindObjectsOfType<musicController>().Length > 0 ? "alive" : "gone");
	}
}
