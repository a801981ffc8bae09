// The start: does the engine's part, as Unity can't run here: builds the scene, sends Start, then runs frames in
// Unity's order: bodies move, trigger and collision messages, then Update.
using UnityEngine;

public static class Program {
	public static GameObject player, enemy;
	public static Olum olum;
	/// <summary>
	/// Whether the player overlapped the enemy's sight sphere on the previous frame, so Step sends
	/// OnTriggerExit once, on the first frame outside.
	/// </summary>
	static bool inTrigger;

	/// <summary>
	/// Compares the centres only, and the edge counts as inside.
	/// </summary>
	static bool Within(GameObject a, GameObject b, float r) => (a.transform.position - b.transform.position).magnitude <= r;

	// The player the given distance ahead, a little aside; the enemy at the origin facing +z; Olum; a wall halfway.
	public static void Setup(float distance, bool wall) {
		GameObject.scene.Clear();
		inTrigger = false;
		// 0.02 s a frame gives 50 frames a second, so Main's 1500 frames last 30 s.
		Time.deltaTime = 0.02f;
		player = new GameObject("Player") { tag = "Player" };
		player.transform.position = new Vector3(3, 0, distance);
		player.AddComponent<SphereCollider>().radius = 2;
		player.AddComponent<Rigidbody>();
		enemy = new GameObject("Enemy");
		enemy.AddComponent<LineRenderer>();
		enemy.AddComponent<AudioSource>();
		var sight = enemy.AddComponent<SphereCollider>();
		sight.radius = 150;
		sight.isTrigger = true;
		var vision = enemy.AddComponent<EnemyVision>();
		vision.tank = vision.rocketspawn = enemy;	// no child objects here: the rocket leaves from the tank
		olum = new GameObject("Olum").AddComponent<Olum>();
		// Every public GameObject field of Olum except tank gets a fresh object named after the
		// field, so Showing can report them by field name; tank is set to the player next.
		foreach (var f in typeof(Olum).GetFields().Where(f => f.FieldType == typeof(GameObject) && f.Name != "tank")) f.SetValue(olum, new GameObject(f.Name));
		olum.tank = player;
		// These two start inactive, so Showing lists them only after something sets them active
		// again.
		olum.butonmenu.SetActive(false);
		olum.yazi.SetActive(false);
		if (wall) {
			var w = new GameObject("Wall") { layer = 8 };
			// Halfway along the line from the enemy at the origin: with distance 110 the wall sits
			// at (1.5, 0, 55), on layer 8 with radius 2.
			w.transform.position = player.transform.position * 0.5f;
			w.AddComponent<SphereCollider>().radius = 2;
		}
		// A snapshot, because a List that changes during foreach throws, and handlers may add or
		// destroy objects.
		foreach (var g in GameObject.scene.ToArray()) g.SendMessage("Start");
	}

	public static void Step() {
		// Only non-kinematic bodies move, one Euler step each: at speed 100 a body moves 2 units a
		// frame.
		foreach (var g in GameObject.scene.ToArray().Where(g => g.rigidbody is { isKinematic: false })) {
			g.transform.position += g.rigidbody.velocity * Time.deltaTime;
			// Only the other object's non-trigger radius is tested against this body's centre, and
			// the message repeats every frame while they overlap.
			foreach (var o in GameObject.scene.ToArray().Where(o => o != g && o.GetComponent<SphereCollider>() is { isTrigger: false } c && Within(o, g, c.radius)))
				g.SendMessage("OnCollisionEnter", new Collision { gameObject = o });
		}
		var collider = player.GetComponent<SphereCollider>();
		// The spheres overlap when the centres are closer than 150 + 2 = 152, so a player at 110
		// is inside and one at 400 is not.
		bool inside = Within(player, enemy, enemy.GetComponent<SphereCollider>().radius + collider.radius);
		// Stay goes every frame inside and Exit once on leaving; no Enter message is sent.
		if (inside || inTrigger) enemy.SendMessage(inside ? "OnTriggerStay" : "OnTriggerExit", collider);
		inTrigger = inside;
		foreach (var g in GameObject.scene.ToArray()) g.SendMessage("Update");
	}

	/// <summary>
	/// Names of Olum's GameObject fields whose objects are active, joined by spaces.
	/// </summary>
	public static string Showing() => string.Join(" ", typeof(Olum).GetFields().Where(f => f.GetValue(olum) is GameObject g && g.activeSelf).Select(f => f.Name));

	static string At(Vector3 v) => $"({v.x:F0}, {v.y:F0}, {v.z:F0})";

	public static void Main(string[] args) {
		Menu.tiltacik = args.Contains("tilt");
		Menu.steeracik = args.Contains("steer");
		float distance = 110;
		// The last numeric argument sets the distance; without one it stays 110.
		foreach (var a in args) if (float.TryParse(a, out var d)) distance = d;
		Setup(distance, args.Contains("wall"));
		var line = enemy.GetComponent<LineRenderer>();
		string last = null;
		for (int frame = 1; frame <= 1500 && !Olum.oyuncuoldu; frame++) {
			Step();
			var now = $"enemy {At(enemy.transform.position)}, pitch {enemy.audio.pitch}, alert plays: {enemy.audio.isPlaying}, sight line: "
				+ (line.GetPosition(0).Equals(line.GetPosition(1)) ? "hidden" : At(line.GetPosition(1)));
			// A line prints only when the state changes, stamped frame × 0.02 s (frame 50 prints
			// 1.00s); the assignment inside the string keeps last current.
			if (now != last) Console.WriteLine($"{frame * Time.deltaTime:F2}s {last = now}");
		}
		Console.WriteLine($"player dead: {Olum.oyuncuoldu}, tank kinematic: {player.rigidbody.isKinematic}, Olum's objects that show: {Showing()}");
	}
}
