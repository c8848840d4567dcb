// The host's part: composes the levels garag, selectMap and track_1 in code, as their scene files
// would, with blank placeholders for art and sound, on a 1280 x 720 screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Cubemapper;
using UnityEngine;

public static class Levels
{
	public static void Start (string level)
	{
		// Numbers turn into text and back the same way on every machine, so a float always prints
		// with a dot, on this thread and on threads started later.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The scripts size their fonts and buttons from these; VehicleGUI's button font, for
		// example, is 1280 / 30 = 42 in integer division.
		Screen.width = 1280;
		Screen.height = 720;
		// This must be set before Engine.Load, which calls it; every later load the game asks for
		// also goes through Build.
		Engine.levels = Build;
		Engine.Load (level);
	}

	static void Build (string level)
	{
		// Names must match exactly. Any other name throws after Load has already cleared the old
		// objects, so the level is left empty.
		if (level == "garag")
			Garag ();
		else if (level == "selectMap")
			SelectMap ();
		else if (level == "track_1")
			Track ();
		else
			throw new ArgumentException ("no level " + level);
	}

	static void Garag ()
	{
		// The garage's camera object carries the garag script, which receives the cars, prices,
		// camera stops, click sound and style arrays below.
		GameObject cam = Make ("Main Camera", 0, 2, -8);
		cam.AddComponent<Camera> ();
		garag garage = Script<garag> (cam);
		garage.car = new GameObject[10];
		garage.priceCar = new int[10];
		for (int i = 0; i < 10; i++) {
			garage.car [i] = Make ("car_" + i, 0, 0, 0);
			Body (garage.car [i], i);
			// Car slot i and its price share the index: car_0 costs 0, and car_9 costs 9 * 5000 =
			// 45000.
			garage.priceCar [i] = i * 5000;
		}
		garage.moveCam = new Transform[4];
		for (int i = 0; i < 4; i++) {
			// The camera stops climb and turn with i: stop 0 is at (-3, 1.5, -6) facing 0 degrees,
			// and stop 3 is at (3, 4.5, -3) turned 90 degrees around y.
			garage.moveCam [i] = Make ("moveCam_" + i, i * 2 - 3, 1.5f + i, -6 + i).transform;
			garage.moveCam [i].localEulerAngles = new Vector3 (10, i * 30, 0);
		}
		garage.click = Make ("click", 0, 0, 0).AddComponent<AudioSource> ();
		garage.colorCarTexture = Styles ("colorCarTexture", 6);
		garage.wheelTexture = Styles ("wheelTexture", 6);
	}

	static void SelectMap ()
	{
		GameObject cam = Make ("Main Camera", 0, 2, -8);
		cam.AddComponent<Camera> ();
		Script<selectMap> (cam).click = Make ("click", 0, 0, 0).AddComponent<AudioSource> ();
	}

	static void Track ()
	{
		// A single emitter below the ground, shared as brakeParticle by all eleven cars.
		GameObject particle = Make ("skid particle", 0, -100, 0);
		particle.AddComponent<ParticleEmitter> ();
		GameObject[] cars = new GameObject[10];
		for (int i = 0; i < 10; i++)
			cars [i] = Car ("car_" + i, "Player", i, particle);
		GameObject line = Make ("finish", 400, 0, -34);
		line.AddComponent<Collider> ();
		finish finishLine = Script<finish> (line);
		finishLine.carPlayer = cars;
		// A single bot with id 0 and tag bot, starting 8 units further along z than the players
		// (-30 against -38).
		finishLine.carBot = new GameObject[] { Car ("bot_0", "bot", 0, particle) };
		Make ("start", 0, 0, 0).AddComponent<start> ();

		GameObject main = Make ("Main Camera", 0, 5, -48);
		Camera mainCam = main.AddComponent<Camera> ();
		// The follow targets keep the order of cars, so target i is car_i's transform.
		main.AddComponent<SmoothFollow> ().target = cars.Select (c => c.transform).ToArray ();
		GameObject second = Make ("Camera 2", 0, 3, -20);
		// The second camera starts disabled, and cameraControl gets the main camera first.
		second.AddComponent<Camera> ().enabled = false;
		main.AddComponent<cameraControl> ().cameras = new GameObject[] { main, second };
		Camera finishCam = Make ("finish camera", 400, 5, -20).AddComponent<Camera> ();
		finishCam.enabled = false;
		// The camFin trigger sits 20 units before the finish line on x (380 against 400). It holds
		// the car camera and the disabled finish camera.
		GameObject swap = Make ("camFin", 380, 0, -34);
		swap.AddComponent<Collider> ();
		camFin toFinish = swap.AddComponent<camFin> ();
		toFinish.camCar = mainCam;
		toFinish.camFinish = finishCam;

		GameObject barrier = Make ("barrier", 200, 0, -42);
		barrier.AddComponent<Collider> ();
		crashSounds crash = barrier.AddComponent<crashSounds> ();
		// Two blank clips named crash_0 and crash_1 for the barrier's crash script.
		crash.sounds = new AudioClip[] { new AudioClip { name = "crash_0" }, new AudioClip { name = "crash_1" } };
		crash.name = "barrier";
		Make ("skidmark", 50, 0, -38).AddComponent<destroySkidmark> ();

		GameObject water = Make ("water", 0, -1, 0);
		water.AddComponent<PlanarReflection> ();
		water.AddComponent<WaterBase> ();
		// The tiles are children of water, so their positions are local: water_tile_1 ends up at
		// (100, -1, 0) in the world.
		for (int i = 0; i < 2; i++)
			Make ("water_tile_" + i, i * 100, 0, 0, water.transform).AddComponent<WaterTile> ();
		// This tile carries its own reflection and water base on the same object and has no
		// parent.
		GameObject lone = Make ("water_tile_lone", 300, -1, 0);
		lone.AddComponent<PlanarReflection> ();
		lone.AddComponent<WaterBase> ();
		lone.AddComponent<WaterTile> ();
		Make ("cubemap", 0, 10, 0).AddComponent<CubemapGenerator> ();
		Make ("cubemap nodes", 0, 10, 0).AddComponent<CubemapNodeContainer> ();

		GameObject trailer = Make ("trailer", -20, 1, -60);
		trailer.AddComponent<Rigidbody> ();
		TrailerControl hitch = trailer.AddComponent<TrailerControl> ();
		// COM and support are children, so their coordinates are relative to the trailer at (-20,
		// 1, -60).
		hitch.COM = Make ("COM", 0, -0.3f, 0.5f, trailer.transform).transform;
		hitch.support = Make ("support", 0, 0.5f, 2, trailer.transform);
		hitch.supportUpY = 0.5f;
		hitch.supportLength = 0.4f;
		hitch.cargoMass = 2000;
		hitch.wColAll = new WheelCollider[4];
		// i % 2 picks the side and i < 2 picks the axle: wheel 0 is at (-1, -0.5, -1) and wheel 3
		// at (1, -0.5, -2.5), both relative to the trailer.
		for (int i = 0; i < 4; i++)
			hitch.wColAll [i] = Make ("trailer_wheel_" + i, i % 2 == 0 ? -1 : 1, -0.5f, i < 2 ? -1 : -2.5f, trailer.transform).AddComponent<WheelCollider> ();
	}

	// A car standing on its wheels, facing +x, inactive until finish.Start picks it.
	static GameObject Car (string name, string tag, int id, GameObject particle)
	{
		// Only the Player tag makes a human car; any other tag builds a bot.
		bool human = tag == "Player";
		// Players start at z = -38 and bots at z = -30, all 0.7 above the ground at x = 0.
		GameObject car = Make (name, 0, 0.7f, human ? -38 : -30);
		car.tag = tag;
		car.SetActive (false);
		car.transform.localEulerAngles = new Vector3 (0, 90, 0);
		car.AddComponent<Rigidbody> ().mass = 1200;
		car.AddComponent<Collider> ();
		// The car's own sound source starts silent.
		car.AddComponent<AudioSource> ().volume = 0;
		VehicleControl control = car.AddComponent<VehicleControl> ();
		control.human = human;
		control.idCar = id;
		control.automatic = false;
		control.wheelDrive = JWheelDrive.Back;
		control.switchGear = Make ("switchGear", 0, 0, 0, car.transform).AddComponent<AudioSource> ();
		control.brakeParticle = particle;
		// A human car gets the colored body and six sets of four wheel transforms, wheel_1_0 to
		// wheel_6_3. A bot gets an uncolored body and one set, wheel_0 to wheel_3.
		if (human) {
			Body (car, id);
			control.wheelPart_1 = Wheels (car, "wheel_1_");
			control.wheelPart_2 = Wheels (car, "wheel_2_");
			control.wheelPart_3 = Wheels (car, "wheel_3_");
			control.wheelPart_4 = Wheels (car, "wheel_4_");
			control.wheelPart_5 = Wheels (car, "wheel_5_");
			control.wheelPart_6 = Wheels (car, "wheel_6_");
			// This goes through Script so that the HUD's button and text styles exist before its
			// Start sets their font sizes.
			Script<VehicleGUI> (car);
		} else {
			Make ("body", 0, 0.5f, 0, car.transform).AddComponent<Renderer> ();
			control.BotWheel = Wheels (car, "wheel_");
		}
		return car;
	}

	// Front left, front right, back left, back right.
	static Transform[] Wheels (GameObject car, string name)
	{
		// In the stated slot order, i = 0 sits at (-0.8, -0.2, 1.3) and i = 3 at (0.8, -0.2,
		// -1.3), relative to the car.
		Transform[] wheels = new Transform[4];
		for (int i = 0; i < 4; i++)
			wheels [i] = Make (name + i, i % 2 == 0 ? -0.8f : 0.8f, -0.2f, i < 2 ? 1.3f : -1.3f, car.transform).transform;
		return wheels;
	}

	static void Body (GameObject car, int id)
	{
		// The body sits 0.5 above the car's origin, and color receives the car's own id, so
		// car_3's body gets id 3.
		GameObject body = Make ("body", 0, 0.5f, 0, car.transform);
		body.AddComponent<Renderer> ();
		body.AddComponent<color> ().idCar = id;
	}

	static GameObject Make (string name, float x, float y, float z, Transform parent = null)
	{
		GameObject go = new GameObject (name);
		// The parent is set first, so the coordinates that follow are local to it; with no parent
		// they are world coordinates.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	// Each GUIStyle field holds a blank style named after it, as the inspector would.
	static T Script<T> (GameObject go) where T : MonoBehaviour
	{
		T script = go.AddComponent<T> ();
		// GetFields without flags returns public fields only, so private GUIStyle fields stay
		// null, and fields of other types keep what they had.
		foreach (FieldInfo field in typeof(T).GetFields ())
			if (field.FieldType == typeof(GUIStyle))
				field.SetValue (script, new GUIStyle { name = field.Name });
		return script;
	}

	static GUIStyle[] Styles (string name, int count)
	{
		// For example, Styles ("wheelTexture", 6) gives six styles named wheelTexture0 to
		// wheelTexture5.
		return Enumerable.Range (0, count).Select (i => new GUIStyle { name = name + i }).ToArray ();
	}
}
