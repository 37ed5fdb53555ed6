/*
 * Checks single world behaviours in small built scenes: doors, locks and switches, patrolling and
 * chasing AIs, a camp controller, a teleport, reactions, ambient effects, a breakable wall, mesh
 * combining and touch zoom. Each fact builds its objects inside Play, sets private fields by name
 * with Engine.Set, then advances time with Engine.Run frames or Engine.RunSeconds. The results are
 * read from positions, active flags, animator and animation state, and Engine.played, the clips
 * played so far in order. At places an empty object at a point and is used for patrol points,
 * mount points, teleport targets and the positions of other pieces.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class WorldTests : GameTest
{
	/// <summary>
	/// seconds * 100 samples at 100 Hz on one channel, so the clip lasts the given seconds, e.g. 10
	/// gives 1000 samples.
	/// </summary>
	static AudioClip Clip(string name, int seconds = 1) { return AudioClip.Create(name, seconds * 100, 1, 100, false); }

	static Transform At(float x, float y = 0, float z = 0)
	{
		var t = new GameObject("At").transform;
		t.position = new Vector3(x, y, z);
		return t;
	}

	/// <summary>
	/// The door's private doorRootParent is an Animator on the door itself, which facts read back
	/// for the open and close flags.
	/// </summary>
	static Openable Door()
	{
		var door = Add<Openable>("Door");
		Engine.Set(door, "doorRootParent", door.gameObject.AddComponent<Animator>());
		return door;
	}

	/// <summary>
	/// Position of the first source holding that clip; First throws if none does.
	/// </summary>
	static Vector3 HeardAt(AudioClip clip) { return AudioSource.FindObjectsOfType<AudioSource>().First(s => s.clip == clip).transform.position; }

	[Fact]
	public void Doors()
	{
		AudioClip on = Clip("on"), off = Clip("off");
		AudioSource music = null;
		Openable door = null;
		Play(() => {
			music = Add<AudioSource>("Music");
			door = Door();
			door.activateSound = on;
			door.deactivateSound = off;
		});
		var anim = door.GetComponent<Animator>();
		// A new door starts closed.
		Assert.True(anim.GetBool("close"));
		door.Open();
		Assert.True(door.isActive && anim.GetBool("open"));
		// A second Open toggles it shut and plays the off clip.
		door.Open();
		Assert.True(!door.isActive && anim.GetBool("close"));
		Assert.Equal(new[] { on, off }, Engine.played);
		// the door's own source plays, not the music's
		Assert.True(door.GetComponent<AudioSource>().isPlaying);
		Assert.False(music.isPlaying || music.maxDistance < 500f);
	}

	[Fact]
	public void LockedDoorOpensOnlyWithSwitchOnAndAIClosesItAfter2s()
	{
		var locked = Clip("locked");
		var lockPrefab = Engine.Prefab(new GameObject("Lock"));
		lockPrefab.AddComponent<Activatable>();
		Openable door = null;
		Rigidbody ai = null;
		Play(() => {
			door = Door();
			door.gameObject.AddComponent<BoxCollider>();
			door.doorIsLockedSound = locked;
			door.lockPrefab = lockPrefab;
			door.lockMountPoint = At(0);
			// The AI body starts 5 units away and enters the door's collider once moved to the
			// origin below.
			ai = At(5).gameObject.AddComponent<Rigidbody>();
			ai.gameObject.AddComponent<BoxCollider>();
			ai.gameObject.AddComponent<DoorTrigger>();
		});
		// An AI reaching the door while the lock's switch is off leaves it shut and plays the
		// locked clip once.
		ai.transform.position = Vector3.zero;
		Engine.Run(1);
		Assert.False(door.isActive);
		Assert.Equal(new[] { locked }, Engine.played);
		// The lock made from lockPrefab is found under the door, so its Activatable can be
		// switched on here.
		door.GetComponentInChildren<Activatable>().UseSwitch();
		// The AI steps out and 2.5 s pass before it comes back.
		ai.transform.position = new Vector3(5, 0, 0);
		Engine.RunSeconds(2.5f);
		ai.transform.position = Vector3.zero;
		Engine.Run(1);
		Assert.True(door.isActive);
		// The door is still open after 1.9 s and shut after 2.1 s, so it closes 2 s after the AI
		// opened it.
		Engine.RunSeconds(1.9f);
		Assert.True(door.isActive);
		Engine.RunSeconds(0.2f);
		Assert.False(door.isActive);
		Assert.True(door.GetComponent<Animator>().GetBool("close"));
	}

	[Fact]
	public void Switches()
	{
		AudioClip on = Clip("on"), off = Clip("off");
		var fx = Engine.Prefab(new GameObject("Fx"));
		fx.AddComponent<Light>();
		Activatable sw = null;
		GameObject lamp = null;
		Play(() => {
			sw = Add<Activatable>("Switch");
			sw.objectToActivate = lamp = new GameObject("Lamp");
			sw.activateSound = on;
			sw.deactivateSound = off;
			sw.activation_effect_Prefab = fx;
		});
		// The target starts inactive.
		Assert.False(lamp.activeSelf);
		sw.UseSwitch();
		Assert.True(lamp.activeSelf && sw.IsCompleted());
		sw.UseSwitch();
		Assert.False(lamp.activeSelf);
		Assert.Equal(new[] { on, off }, Engine.played);
		Assert.Single(Light.FindObjectsOfType<Light>());
		// With DestroyItemAfterUse set, the third use turns the lamp on again and the switch is
		// gone one frame later; the destroyed component compares equal to null.
		sw.DestroyItemAfterUse = true;
		sw.UseSwitch();
		Engine.Run(1);
		Assert.True(lamp.activeSelf && sw == null);
	}

	[Fact]
	public void SwitchCompletesOnceAndSingleUseSwitchIsDestroyed()
	{
		Activatable sw = null, once = null;
		Play(() => {
			sw = Add<Activatable>("Switch");
			once = Add<Activatable>("Once");
			once.DestroyItemAfterUse = true;
		});
		// Completing twice still leaves it completed.
		sw.Complete();
		sw.Complete();
		Assert.True(sw.IsCompleted());
		once.UseSwitch();
		Engine.Run(1);
		Assert.True(once == null);
	}

	[Fact]
	public void Chaser()
	{
		var die = Clip("die");
		Transform[] points = { At(20), At(20, 0, 20), At(40) };
		global::Chaser chaser = null;
		RobloxFPSPlayer player = null;
		Play(() => {
			var agent = Add<NavMeshAgent>("Chaser");
			chaser = agent.gameObject.AddComponent<global::Chaser>();
			agent.gameObject.AddComponent<Animator>();
			chaser.points = points;
			// effectorRadius 3 is the catch range; the player starts 50 units away, far outside
			// it.
			Engine.Set(chaser, "effectorRadius", 3f);
			player = At(-50).gameObject.AddComponent<RobloxFPSPlayer>();
			Engine.Set(player, "dieSound", die);
		});
		var nav = chaser.GetComponent<NavMeshAgent>();
		var anim = chaser.GetComponent<Animator>();
		Assert.True(anim.GetBool("Walk"));
		// a new random point every 5 s, never the one before
		var picks = Enumerable.Range(0, 6).Select(i => { Engine.RunSeconds(i == 0 ? 2.5f : 5f); return nav.destination; }).ToList();
		Assert.All(picks, p => Assert.Contains(points, t => t.position == p));
		for (int i = 1; i < picks.Count; i++)
			Assert.NotEqual(picks[i - 1], picks[i]);
		// Placed 2 units away, inside the 3 unit radius, the player makes the chaser run.
		player.transform.position = chaser.transform.position + new Vector3(2, 0, 0);
		Engine.Run(1);
		Assert.True(anim.GetBool("Run"));
		// Up to 120 frames are allowed for the catch to play the death clip.
		for (int i = 0; i < 120 && !Engine.played.Contains(die); i++)
			Engine.Run(1);
		Assert.Contains(die, Engine.played);
		// After the catch the chaser is back at the origin.
		Assert.Equal(Vector3.zero, chaser.transform.position);
		// a single patrol point is picked again and again
		chaser.points = new[] { points[1] };
		// 11 s covers at least two 5 s picks.
		Engine.RunSeconds(11);
		Assert.Equal(points[1].position, nav.destination);
	}

	[Fact]
	public void Radiusai()
	{
		var die = Clip("die");
		ChaseAIOnRadius ai = null;
		RobloxFPSPlayer player = null;
		Play(() => {
			ai = Add<ChaseAIOnRadius>("AI");
			ai.gameObject.AddComponent<Animation>();
			ai.points = new[] { At(10), At(10, 0, 10) };
			Engine.Set(ai, "effectorRadius", 3f);
			player = At(-50).gameObject.AddComponent<RobloxFPSPlayer>();
			Engine.Set(player, "dieSound", die);
		});
		var anim = ai.GetComponent<Animation>();
		Engine.RunSeconds(1);
		// 5 units a second on patrol
		Assert.Equal(5.08f, ai.transform.position.x, 0.05f);
		Assert.True(anim.IsPlaying("Walk"));
		Engine.RunSeconds(2);
		// By 3 s it has reached (10, 0, 0) and turned toward (10, 0, 10), about 5 units along z.
		Assert.InRange(ai.transform.position.z, 4.5f, 6f);
		var from = ai.transform.position;
		// 2.9 units away is just inside the 3 unit radius.
		player.transform.position = from + new Vector3(0, 0, 2.9f);
		Engine.Run(20);
		// 1.2 times as fast chasing
		Assert.Equal(2f, (ai.transform.position - from).magnitude, 0.05f);
		Assert.True(anim.IsPlaying("Run"));
		// No death yet while 0.9 units remain; ten more frames cover 1 unit at that speed.
		Assert.Empty(Engine.played);
		Engine.Run(10);
		Assert.Contains(die, Engine.played);
	}

	[Fact]
	public void Campai()
	{
		CampAIController camp = null;
		Play(() => {
			camp = Add<CampAIController>("Camp");
			camp.aiObject = new GameObject("AI");
			camp.disablePositionPoint = At(0, -50);
			camp.activeAiCheckGameObject = new GameObject("Check");
		});
		// While the check object is active the AI is parked at the disable point.
		Assert.Equal(new Vector3(0, -50, 0), camp.aiObject.transform.position);
		// With the check inactive the controller leaves the AI where it is put.
		camp.activeAiCheckGameObject.SetActive(false);
		camp.aiObject.transform.position = Vector3.one;
		Engine.Run(1);
		Assert.Equal(Vector3.one, camp.aiObject.transform.position);
	}

	[Fact]
	public void Teleport()
	{
		Transform point = null, player = null, crate = null;
		Play(() => {
			var tp = Add<BoxCollider>("Teleport");
			tp.isTrigger = true;
			tp.gameObject.AddComponent<RobloxTeleport>();
			Engine.Set(tp.GetComponent<RobloxTeleport>(), "teleportPoint", point = At(30, 1, 30));
			point.rotation = Quaternion.Euler(0, 90, 0);
			player = At(10).gameObject.AddComponent<CharacterController>().transform;
			player.gameObject.AddComponent<RobloxFPSPlayer>();
			crate = At(0).gameObject.AddComponent<Rigidbody>().transform;
			crate.gameObject.AddComponent<BoxCollider>();
		});
		// The crate is a rigidbody inside the trigger, and it stays where it is.
		Assert.Equal(Vector3.zero, crate.position);
		player.position = Vector3.zero;
		Engine.Run(1);
		// On entering, the player is moved to the point and takes its 90 degree turn.
		Assert.Equal(point.position, player.position);
		Assert.Equal(0f, Quaternion.Angle(point.rotation, player.rotation), 0.1f);
	}

	[Fact]
	public void Reactions()
	{
		var info = Item<ReactionInfo>("Wow");
		Prefab("Wow", typeof(GameReaction)).transform.localPosition = new Vector3(1, 2, 3);
		ReactionController rc = null;
		Play(() => {
			rc = Add<ReactionController>("Reactions");
			rc.reactionsPoint = At(5);
		});
		// SpawnReaction is static; the copy keeps the prefab's name and local offset under
		// reactionsPoint.
		ReactionController.SpawnReaction(info);
		var r = rc.reactionsPoint.GetChild(0);
		Assert.Equal("Wow", r.name);
		Assert.NotNull(r.GetComponent<GameReaction>());
		Assert.Equal(new Vector3(1, 2, 3), r.localPosition);
	}

	[Fact]
	public void Ambient()
	{
		AudioClip a = Clip("a", 10), b = Clip("b", 10);
		Light light = null;
		Transform blade = null, spin = null;
		Play(() => {
			Engine.Set(At(10, 3).gameObject.AddComponent<AISounds>(), "clips", new[] { a });
			Engine.Set(At(0, 3).gameObject.AddComponent<RandomAmbientPlay>(), "clips", new[] { b });
			light = Add<Light>("Light");
			light.gameObject.AddComponent<FlickeringLight>();
			spin = Add<RotateAround>("Spin").transform;
			var saw = Add<SawAnimation>("Saw");
			Engine.Set(saw, "animation", blade = At(10));
			Engine.Set(saw, "p1", At(0));
			Engine.Set(saw, "p2", At(10));
			Engine.Set(saw, "timeMove", 1f);
		});
		int lit = 0;
		var xs = new System.Collections.Generic.List<int>();
		// Over 300 frames, every 60th frame rounds the blade's x to its nearest end, e.g. x 9.6
		// gives (int)(0.96 + 0.5) = 1.
		for (int i = 0; i < 300; i++) {
			Engine.Run(1);
			lit += light.enabled ? 1 : 0;
			if (i % 60 == 59)
				xs.Add((int)(blade.position.x / 10 + 0.5f));
		}
		// The flickering light was both on and off at some point.
		Assert.InRange(lit, 1, 299);
		// With timeMove 1 the blade is at the other end every 60 frames: 0, 10, 0, 10, 0.
		Assert.Equal(new[] { 0, 1, 0, 1, 0 }, xs);
		// The expected angle is 301 × 5 / 60, about 25.08 degrees.
		Assert.Equal(301 * 5f / 60, Quaternion.Angle(Quaternion.identity, spin.rotation), 0.1f);
		// AISounds plays from its own spot, (10, 3, 0).
		Assert.Equal(new Vector3(10, 3, 0), HeardAt(a));
		// around the object: its height, within a unit
		var p = HeardAt(b);
		Assert.Equal(3f, p.y);
		Assert.InRange(new Vector2(p.x, p.z).magnitude, 0f, 1f);
	}

	[Fact]
	public void Breakable()
	{
		BreakableFactured wall = null;
		Play(() => {
			wall = Add<BreakableFactured>("Wall");
			for (int i = 0; i < 2; i++) {
				var f = At(i).gameObject.AddComponent<Rigidbody>();
				f.isKinematic = true;
				f.transform.SetParent(wall.transform);
			}
		});
		bool blown = false;
		// Within 30 frames the callback has run and both kinematic pieces have left their local
		// spots.
		wall.Blow(() => blown = true);
		Engine.Run(30);
		Assert.True(blown);
		for (int i = 0; i < 2; i++)
			Assert.NotEqual(new Vector3(i, 0, 0), wall.transform.GetChild(i).localPosition);
		// Gather runs its callback and within 4 s puts each piece back within 0.001 of its spot.
		wall.Gather(() => blown = false);
		Engine.RunSeconds(4);
		Assert.False(blown);
		for (int i = 0; i < 2; i++)
			Assert.InRange((wall.transform.GetChild(i).localPosition - new Vector3(i, 0, 0)).magnitude, 0f, 0.001f);
		// blown again after a gather
		wall.Blow(null);
		Engine.Run(30);
		// Blown again with a null callback, the second piece moves more than 0.01 away from its
		// spot.
		Assert.InRange((wall.transform.GetChild(1).localPosition - Vector3.right).magnitude, 0.01f, 100f);
	}

	[Fact]
	public void Meshcombine()
	{
		MeshCombineScript m = null;
		GameObject part = null;
		Play(() => {
			m = Add<MeshCombineScript>("Combined");
			m.transform.position = new Vector3(0, 0, 3);
			for (int i = 1; i < 3; i++) {
				var f = At(i).gameObject.AddComponent<MeshFilter>();
				f.sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up }, triangles = new[] { 0, 1, 1 } };
				f.transform.SetParent(m.transform);
				part = f.gameObject;
			}
		});
		var mesh = m.GetComponent<MeshFilter>().mesh;
		// Each part adds two vertices and the triangle 0, 1, 1; the second part's indices are
		// shifted by 2 to give 2, 3, 3.
		Assert.Equal(new[] { 0, 1, 1, 2, 3, 3 }, mesh.triangles);
		// Vertices are in the combined object's local space: the part at x 2 puts its up vertex at
		// (2, 1, 0) in the world, and minus the parent's (0, 0, 3) that gives (2, 1, -3).
		Assert.Equal(new Vector3(2, 1, -3), mesh.vertices[3]);
		// The parts are switched off while the combined object stays active.
		Assert.False(part.activeSelf);
		Assert.True(m.gameObject.activeSelf);
	}

	[Fact]
	public void Touchzoom()
	{
		Camera cam = null;
		Play(() => {
			cam = Add<Camera>("Cam");
			cam.gameObject.AddComponent<TouchCamera>();
		});
		// fingers spread from 160 to 180 px apart: zoom in by 10
		Engine.SetTouches(new Touch { position = Vector2.zero, deltaPosition = new Vector2(-10, 0) }, new Touch { position = new Vector2(180, 0), deltaPosition = new Vector2(10, 0) });
		Engine.Run(1);
		// The default field of view of 60 narrows by 10 to 50.
		Assert.Equal(50f, cam.fieldOfView);
		Engine.Run(5);
		// Five more frames would take 50 down by 5 × 10 to 0, but it stops at the 0.1 bound.
		Assert.Equal(0.1f, cam.fieldOfView);
		cam.orthographic = true;
		Engine.Run(1);
		// An orthographic camera gets the same 0.1 bound on orthographicSize.
		Assert.Equal(0.1f, cam.orthographicSize);
	}
}
