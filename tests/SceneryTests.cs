/*
 * Checks the props of track_1 through triggers, set values and frame counts: crash sounds and
 * labels, skidmarks, water tiles, the cubemap objects, the trailer's mass, leg, brakes and grip,
 * and the centre-of-mass gizmo. The water and gizmo checks read what the stubs recorded.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneryTests
{
	[Fact]
	public void a_crash_plays_one_of_its_clips_where_it_stands_and_the_label_shows ()
	{
		Play.Level ("track_1");
		Engine.Trigger (Engine.Find ("barrier"), Play.Get<Collider> ("car_0"));
		// The barrier's trigger plays crash_0 or crash_1 on a One shot audio object at the
		// barrier, and draws the barrier label at (235, 155), 200 pixels square.
		AudioSource shot = Play.Get<AudioSource> ("One shot audio");
		Assert.True (shot.isPlaying);
		Assert.Contains (shot.clip.name, new[] { "crash_0", "crash_1" });
		Assert.Equal (Engine.Find ("barrier").transform.position, shot.transform.position);
		Assert.Equal (new Rect (235, 155, 200, 200), Play.Drawn ("barrier").rect);
	}

	[Fact]
	public void a_skidmark_goes_after_its_life_time ()
	{
		Play.Level ("track_1");
		// A skidmark still exists 46 frames in and is gone by 61.
		Engine.Frames (45);
		Assert.NotNull (Engine.Find ("skidmark"));
		Engine.Frames (15);
		Assert.Null (Engine.Find ("skidmark"));
	}

	[Fact]
	public void water_tiles_pass_each_enabled_camera_to_the_reflection_and_the_water ()
	{
		Play.Level ("track_1");
		Camera main = Play.Get<Camera> ("Main Camera"), second = Play.Get<Camera> ("Camera 2");
		// The first frame, inside Play.Level, had only the main camera enabled and this one has
		// both, so each tile lists main, main, second; the water object gets six entries, three of
		// them for water_tile_0, and the lone tile has a reflection and water of its own.
		second.enabled = true;
		Engine.Frame ();
		Transform tile = Engine.Find ("water_tile_0").transform, lone = Engine.Find ("water_tile_lone").transform;
		Camera[] cameras = { main, main, second };
		PlanarReflection reflection = Play.Get<PlanarReflection> ("water"), loneReflection = Play.Get<PlanarReflection> ("water_tile_lone");
		WaterBase water = Play.Get<WaterBase> ("water"), loneWater = Play.Get<WaterBase> ("water_tile_lone");
		Assert.Equal (6, reflection.rendered.Count);
		Assert.Equal (cameras, reflection.rendered.Where (r => r.tile == tile).Select (r => r.camera));
		Assert.Equal (cameras, water.rendered.Where (r => r.tile == tile).Select (r => r.camera));
		Assert.Equal (cameras.Select (c => (lone, c)), loneReflection.rendered);
		Assert.Equal (cameras.Select (c => (lone, c)), loneWater.rendered);
	}

	[Fact]
	public void the_cubemap_generator_goes_at_start_and_the_node_container_stays ()
	{
		Play.Level ("track_1");
		Assert.Null (Engine.Find ("cubemap"));
		Assert.NotNull (Engine.Find ("cubemap nodes"));
	}

	static void Near (float[] expected, WheelCollider w)
	{
		// Compares the sideways and then the forward friction, extremum and asymptote, to two
		// decimals.
		float[] actual = { w.sidewaysFriction.extremumValue, w.sidewaysFriction.asymptoteValue, w.forwardFriction.extremumValue, w.forwardFriction.asymptoteValue };
		for (int i = 0; i < 4; i++)
			Assert.Equal (expected [i], actual [i], 2);
	}

	[Fact]
	public void the_trailer_sets_its_mass_moves_its_leg_brakes_and_grips ()
	{
		Play.Level ("track_1");
		TrailerControl trailer = Play.Get<TrailerControl> ("trailer");
		Rigidbody body = trailer.rigidbody;
		Transform leg = trailer.support.transform;
		WheelCollider wheel = trailer.wColAll [0];
		// The mass is 8000 + 2000 and the centre of mass is the COM child's local position; the
		// leg starts at 0.49 and comes down to about 0.1 within 100 frames.
		Assert.Equal (8000 + 2000, body.mass);
		Assert.Equal (trailer.COM.localPosition, body.centerOfMass);
		Assert.Equal (0.49f, leg.localPosition.y, 4);
		Engine.Frames (100);
		Assert.InRange (leg.localPosition.y, 0.089f, 0.101f);

		Near (new[] { 2500f, 1250, 2500, 1250 }, wheel);
		foreach (WheelCollider w in trailer.wColAll)
			w.rpm = 50;
		body.velocity = new Vector3 (0, 0, 2.6f);
		Engine.Frame ();
		// Wheel rpm times the circumference (2 * 3.14 * radius metres) times 60 minutes, over
		// 1000, gives km/h; at 2.6 m/s the sideways values are divided by it and the forward ones
		// become 300 and 150, while at the faster velocity all four drop to 200 and 100.
		float kph = 50 * wheel.radius * 2 * 3.14f * 60 / 1000;
		Near (new[] { 2500 / kph, 1250 / kph, 300, 150 }, wheel);
		body.velocity = new Vector3 (10, 0, 5);
		Engine.Frame ();
		Near (new[] { 200f, 100, 200, 100 }, wheel);

		// Once the trailer is connected, Vertical -1 gives 5000 brake torque, Vertical 1 gives 50,
		// and wheels rolling back at -50 rpm give 5000 again; after 100 frames the leg is back
		// near 0.5.
		trailer.isConnected = true;
		Engine.Axis ("Vertical", -1);
		Engine.Frame ();
		Assert.All (trailer.wColAll, w => Assert.Equal (5000, w.brakeTorque));
		Engine.Axis ("Vertical", 1);
		Engine.Frame ();
		Assert.All (trailer.wColAll, w => Assert.Equal (50, w.brakeTorque));
		foreach (WheelCollider w in trailer.wColAll)
			w.rpm = -50;
		Engine.Frame ();
		Assert.All (trailer.wColAll, w => Assert.Equal (5000, w.brakeTorque));
		Engine.Frames (100);
		Assert.InRange (leg.localPosition.y, 0.499f, 0.511f);
	}

	[Fact]
	public void the_centre_of_mass_gizmo_draws_only_when_on_and_not_playing ()
	{
		Play.Level ("track_1");
		VehicleControl car = Play.Get<VehicleControl> ("car_0");
		// With scale 2 and the editor not playing, nothing is drawn until showNormalGizmos is on;
		// then a cube and a sphere at shiftCentre / 2 are drawn, and nothing once playing again.
		car.transform.localScale = new Vector3 (2, 2, 2);
		Engine.Play (false);
		Engine.Frame ();
		Assert.Empty (Engine.gizmos);
		car.showNormalGizmos = true;
		Engine.Frame ();
		Assert.Equal (new[] { "cube", "sphere" }, Engine.gizmos.Select (g => g.kind));
		Assert.Equal (car.shiftCentre / 2, Engine.gizmos [1].center);
		Engine.Play (true);
		Engine.Frame ();
		Assert.Empty (Engine.gizmos);
	}
}
