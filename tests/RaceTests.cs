/*
 * Plays the race level, mostly track_1, by setting the car's state directly and running frames,
 * then checks the drive, the gears, the boosts, the cameras and the prize money against saved
 * preferences. The helpers hold the engine at a chosen rpm by turning the car's own wheel
 * colliders to match its current gear, and they cross the finish by firing its trigger. Race
 * crosses with one car, then overwrites finish.timerSlow so that the second crossing comes a
 * chosen gap later, and waits for the summary. The timed checks count frames, and the race-time
 * test has 50 frames make one second.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	static VehicleControl Car (string name)
	{
		return Play.Get<VehicleControl> (name);
	}

	/// <summary>
	/// Single needs exactly one object of that name directly under the parent, so a model found
	/// twice, or only deeper down, fails the test.
	/// </summary>
	static GameObject Child (string parent, string name)
	{
		return Engine.FindAll (name).Single (go => go.transform.parent == Engine.Find (parent).transform);
	}

	// The wheel colliders the car's script made.
	static WheelCollider[] Wheels (string car)
	{
		return Engine.FindAll ("WheelCollider").Where (go => go.transform.parent == Engine.Find (car).transform).Select (go => go.GetComponent<WheelCollider> ()).ToArray ();
	}

	// Holds the engine at rpm: the wheels turn at rpm over the ratio of the gear.
	static void Rev (string car, float rpm)
	{
		VehicleControl c = Car (car);
		c.motorRPM = rpm;
		foreach (WheelCollider w in Wheels (car))
			w.rpm = rpm / c.gears [c.currentGear];
	}

	static void Speed (string car, float metresPerSecond)
	{
		// Sets the speed as a velocity along x only.
		Play.Get<Rigidbody> (car).velocity = new Vector3 (metresPerSecond, 0, 0);
	}

	static void Cross (string car)
	{
		// Fires the finish's trigger with the car's collider, then runs one frame so the game
		// reacts to it.
		Engine.Trigger (Engine.Find ("finish"), Play.Get<Collider> (car));
		Engine.Frame ();
	}

	// The first car crosses, the other one gap seconds later; then the summary shows.
	static void Race (string first, string second, float gap)
	{
		Cross (first);
		Assert.True (Play.Shows (first == "car_0" ? "you win" : "you lose", "textFinish"));
		Engine.Frames (10);
		// The frame of Cross and ten more, at 0.02 s each, make the 0.22 expected; setting the
		// timer to gap makes the second car cross gap seconds later.
		Assert.Equal (0.22f, finish.timerSlow, 3);
		finish.timerSlow = gap;
		Cross (second);
		Engine.Frames (100);
	}

	[Fact]
	public void a_track_chosen_from_the_garage_sets_Track_and_level_and_pays_by_them ()
	{
		Play.Level ("garag", () => PlayerPrefs.SetInt ("playerLVL", 1));
		Play.Press ("", "clearButton", 3);
		Play.Press ("8", "button");
		// Index 3 is the bar's race button, and track button 8 saves Track 8 and level 2; the
		// loads requested are the map choice and then track_1.
		Assert.Equal (new[] { 8, 2 }, new[] { PlayerPrefs.GetInt ("Track"), PlayerPrefs.GetInt ("level") });
		Assert.Equal (new[] { "level selectMap", "level track_1" }, Engine.requests);
		Race ("car_0", "bot_0", 1);
		Assert.True (Play.Shows ("2353 $"));
	}

	[Fact]
	public void the_chosen_car_and_a_bot_take_part ()
	{
		Play.Level ("track_1", () => PlayerPrefs.SetInt ("indexCar", 3));
		// Of car_0 to car_9, only the one indexCar names is active, along with the bot.
		Assert.Equal (new[] { 3 }, Enumerable.Range (0, 10).Where (i => Engine.IsActive (Engine.Find ("car_" + i))));
		Assert.True (Engine.IsActive (Engine.Find ("bot_0")));
	}

	[Fact]
	public void wheels_and_torque_follow_the_garage_and_the_track ()
	{
		Play.Level ("track_1", () => {
			PlayerPrefs.SetInt ("indexCar", 2);
			PlayerPrefs.SetFloat ("torqueSUM_2", 0.4f);
			PlayerPrefs.SetInt ("idWhell_2", 3);
			PlayerPrefs.SetInt ("Track", 10);
		});
		// 25.4 is written as 20 + 2 * 2.5 + 0.4, the last term being torqueSUM_2; for the bot,
		// Track 10 gives 24 + 10 / 1.9, about 29.26.
		Assert.Equal (20 + 2 * 2.5f + 0.4f, Car ("car_2").torque, 4);
		Assert.Equal (24 + 10 / 1.9f, Car ("bot_0").torque, 4);
		foreach (WheelCollider w in Wheels ("car_2"))
			w.rpm = 100;
		Engine.Frame ();
		// With every wheel at 100 rpm, only wheel_4_0 of car_2's models, for wheel id 3, turns
		// about x, and wheel_1_0 stays at 0.
		Assert.NotEqual (0, Child ("car_2", "wheel_4_0").transform.localEulerAngles.x);
		Assert.Equal (0, Child ("car_2", "wheel_1_0").transform.localEulerAngles.x);
	}

	[Fact]
	public void the_drive_step_eases_the_engine_drives_the_back_wheels_and_sounds ()
	{
		Play.Level ("track_1");
		VehicleControl car = Car ("car_0");
		foreach (WheelCollider w in Wheels ("car_0"))
			w.rpm = 500;
		Engine.Frame ();
		// After one frame motorRPM is a twentieth of 500 * 9, which is 225.
		Assert.Equal (0.05f * 500 * 9, car.motorRPM, 3);
		// Standing still, the tyres keep the stiffness set on the car.
		Assert.All (Wheels ("car_0"), w => Assert.Equal (0.1f, w.forwardFriction.stiffness));
		// Two steps toward 20 * 9 * 0.6 (efficiency below 250 rpm): 10.8, then 10.8 * 0.9 + 10.8.
		Assert.All (Wheels ("car_0"), w => Assert.Equal (w.transform.localPosition.z < 0 ? 20.52f : 0, w.motorTorque, 3));
		Assert.Equal (0.04f, Play.Get<AudioSource> ("car_0").volume, 4);
		Assert.Equal (4, Engine.FindAll ("WheelParticle").Count (p => p.transform.parent == car.transform));

		Engine.Frames (300);
		// 300 frames bring motorRPM to 500 * 9 = 4500 to the whole rpm; the torque is then 20 * 9
		// * 0.33 = 59.4 and the pitch 2.
		Assert.Equal (4500, car.motorRPM, 0);
		// Just under 4500 rpm: the table's entry 17.
		Assert.Equal (20 * 9 * 0.33f, Wheels ("car_0").Max (w => w.motorTorque), 2);
		Assert.Equal (2, Play.Get<AudioSource> ("car_0").pitch, 3);

		// Placed at (0, 0.85, -38), wheel_1_0 settles at a local height of -0.35.
		car.transform.position = new Vector3 (0, 0.85f, -38);
		Engine.Frame ();
		Assert.Equal (-0.35f, Child ("car_0", "wheel_1_0").transform.localPosition.y, 4);
	}

	[Fact]
	public void a_hud_press_shifts_once_and_scores_the_red_and_green_frames ()
	{
		Play.Level ("track_1");
		VehicleControl car = Car ("car_0");
		Speed ("car_0", 10);
		// At 10 m/s, a shift at 4540 rpm scores as excellent, 4600 as good and 4000 as neither;
		// the first two shifts add 36 and then 18 torque, making 56 and then 74.
		Rev ("car_0", 4540);
		Play.Press ("gear up");
		Assert.Equal (new[] { 2, 1, 0 }, new[] { car.currentGear, VehicleControl.ExcellentSwitching, VehicleControl.GoodsSwitching });
		Assert.True (Play.Shows ("excellent"));
		Assert.Equal (20 + 36, car.torque, 3);
		// 60 frames later the label is gone.
		Engine.Frames (60);
		Assert.False (Play.Shows ("excellent"));

		Rev ("car_0", 4600);
		Play.Press ("gear up");
		Assert.Equal (new[] { 3, 1, 1 }, new[] { car.currentGear, VehicleControl.ExcellentSwitching, VehicleControl.GoodsSwitching });
		Assert.True (Play.Shows ("good"));
		Assert.Equal (20 + 36 + 18, car.torque, 3);
		Engine.Frames (60);

		Rev ("car_0", 4000);
		Play.Press ("gear up");
		Assert.Equal (new[] { 4, 1, 1 }, new[] { car.currentGear, VehicleControl.ExcellentSwitching, VehicleControl.GoodsSwitching });
		Assert.False (Play.Shows ("good") || Play.Shows ("excellent"));

		// In top gear a press neither shifts nor adds torque.
		Play.Press ("gear up");
		float top = car.torque;
		Play.Press ("gear up");
		Assert.Equal (new[] { 5f, top }, new[] { car.currentGear, car.torque });
	}

	[Fact]
	public void nitro_lasts_its_bought_seconds_and_nothing_without_it ()
	{
		Play.Level ("track_1", () => PlayerPrefs.SetFloat ("nitro_0", 2));
		VehicleControl car = Car ("car_0");
		Play.Press ("nitro");
		Engine.Frame ();
		// With nitro_0 at 2, the z of the shift centre is -2.5 while the boost runs and -0.5 after
		// it; it is still on 236 frames after the press and off 20 frames later.
		Assert.Equal (-5 / 2f, car.shiftCentre.z);
		Engine.Frames (235);
		Assert.Equal (-5 / 2f, car.shiftCentre.z);
		Engine.Frames (20);
		Assert.Equal (-1 / 2f, car.shiftCentre.z);

		Play.Level ("track_1");
		Play.Press ("nitro");
		Engine.Frame ();
		// With no nitro bought, the press leaves z at -0.5.
		Assert.Equal (-1 / 2f, Car ("car_0").shiftCentre.z);
	}

	[Fact]
	public void slowing_halves_time_for_its_bought_seconds_and_ends_with_the_race ()
	{
		Play.Level ("track_1", () => PlayerPrefs.SetFloat ("slowing_0", 1));
		VehicleControl car = Car ("car_0");
		Play.Press ("slowing");
		Assert.Equal (0.5f, Time.timeScale);
		car.motorRPM = 1000;
		int steps = 0;
		for (int i = 0; i < 10; i++) {
			float before = car.motorRPM;
			Engine.Frame ();
			if (car.motorRPM != before)
				steps++;
		}
		// With time at half speed, motorRPM moves on only 5 of the 10 frames.
		Assert.Equal (5, steps);
		Engine.Frames (280);
		// After the ten counted frames and 280 more the time scale is still 0.5, and 20 more
		// frames set it back to 1.
		Assert.Equal (0.5f, Time.timeScale);
		Engine.Frames (20);
		Assert.Equal (1, Time.timeScale);

		Play.Level ("track_1");
		Play.Press ("slowing");
		// Without slowing_0 the press leaves the time scale at 1.
		Assert.Equal (1, Time.timeScale);

		Play.Level ("track_1", () => PlayerPrefs.SetFloat ("slowing_0", 1));
		Play.Press ("slowing");
		Cross ("car_0");
		// Crossing the finish ends the slowing at once.
		Assert.Equal (1, Time.timeScale);
	}

	[Fact]
	public void the_bot_shifts_past_its_rpm_and_speed_thresholds ()
	{
		Play.Level ("track_1");
		VehicleControl bot = Car ("bot_0");
		// With Track 0, the bot's torque is 24.
		Assert.Equal (24, bot.torque);
		Speed ("bot_0", 5);
		// At 5 m/s, 4510 rpm shifts to gear 2 in one frame and adds 18 torque; at 10 m/s, 4400 rpm
		// keeps gear 2 for five frames and 4480 takes it to gear 3, adding 18 more.
		Rev ("bot_0", 4510);
		Engine.Frame ();
		Assert.Equal (2, bot.currentGear);
		Assert.Equal (24 + 18, bot.torque, 3);
		Rev ("bot_0", 4510);
		Engine.Frames (5);
		Speed ("bot_0", 10);
		Rev ("bot_0", 4400);
		Engine.Frames (5);
		Assert.Equal (2, bot.currentGear);
		Rev ("bot_0", 4480);
		Engine.Frame ();
		Assert.Equal (3, bot.currentGear);
		Assert.Equal (24 + 18 + 18, bot.torque, 3);
	}

	[Fact]
	public void the_automatic_gearbox_shifts_up_at_once_and_down_after_a_second ()
	{
		Play.Level ("track_1");
		VehicleControl car = Car ("car_0");
		car.automatic = true;
		// 3000 rpm shifts up on the next frame; at 1000 rpm gear 2 holds for 40 frames and has
		// dropped to gear 1 by 55, 0.8 to 1.1 s at 0.02 s a frame.
		Rev ("car_0", 3000);
		Engine.Frame ();
		Assert.Equal (2, car.currentGear);
		Rev ("car_0", 1000);
		Engine.Frames (40);
		Assert.Equal (2, car.currentGear);
		Engine.Frames (15);
		Assert.Equal (1, car.currentGear);
	}

	[Fact]
	public void each_car_keeps_its_lane_and_heading ()
	{
		Play.Level ("track_1");
		Transform car = Engine.Find ("car_0").transform, bot = Engine.Find ("bot_0").transform;
		// One frame puts each car back on its lane: x is kept, z becomes -38 for the player and
		// -30 for the bot, and the player's heading goes from 30 to 90.
		car.position = new Vector3 (10, 0.7f, -20);
		car.eulerAngles = new Vector3 (0, 30, 0);
		bot.position = new Vector3 (10, 0.7f, -50);
		Engine.Frame ();
		Assert.Equal (new[] { 10f, -38, 10, -30 }, new[] { car.position.x, car.position.z, bot.position.x, bot.position.z });
		Assert.Equal (90, car.eulerAngles.y, 3);
	}

	[Fact]
	public void the_race_time_runs_until_the_finish_and_shows_on_the_summary ()
	{
		Play.Level ("track_1");
		Engine.Frames (49);
		// The first frame and 49 more make 50, which is one second; crossing the finish stops the
		// clock, so it still reads 1 after Race and shows as 1 s.
		Assert.Equal (1, start.raceTime, 4);
		Race ("car_0", "bot_0", 1);
		Assert.Equal (1, start.raceTime, 4);
		Assert.True (Play.Shows ("1 s."));
	}

	[Fact]
	public void a_win_pays_the_prize_and_the_gap_the_first_time_and_less_after ()
	{
		Play.Level ("track_1", () => PlayerPrefs.SetInt ("Track", 5));
		Race ("car_0", "bot_0", 1.23f);
		// A win on Track 5 by 1.23 s pays 1000 plus 123 for the gap, 1123 in all, with experience
		// of 100 + 5 * 5 = 125.
		Assert.Equal (1000 + 123, PlayerPrefs.GetInt ("playerMoney"));
		Assert.Equal (100 + 5 * 5, PlayerPrefs.GetFloat ("playerExperience"));
		Assert.Equal (1, PlayerPrefs.GetInt ("trackComplited_5"));
		Assert.True (Play.Shows ("1.23 s.") && Play.Shows ("123 $") && Play.Shows ("And that : 1123 $") && Play.Shows ("Experience : 125"));

		Play.Press ("restart");
		Race ("car_0", "bot_0", 1.23f);
		// A second win on the completed track pays 500 plus the same 123, with experience of 50 +
		// 5 * 3.
		Assert.Equal (1123 + 500 + 123, PlayerPrefs.GetInt ("playerMoney"));
		Assert.Equal (125 + 50 + 5 * 3, PlayerPrefs.GetFloat ("playerExperience"));
		Play.Press ("garage");
		// restart and garage each request a level, in that order.
		Assert.Equal (new[] { "level track_1", "level garag" }, Engine.requests);
	}

	[Fact]
	public void a_loss_pays_less_and_never_completes_the_track ()
	{
		Play.Level ("track_1", () => PlayerPrefs.SetInt ("Track", 6));
		Race ("bot_0", "car_0", 1.23f);
		// A loss by 1.23 s on Track 6 pays 300, with 0 $ for the gap and experience of 10 + 6;
		// once the track is marked complete, a loss pays 250 and 5 + 6.
		Assert.Equal (300, PlayerPrefs.GetInt ("playerMoney"));
		Assert.Equal (10 + 6, PlayerPrefs.GetFloat ("playerExperience"));
		Assert.Equal (0, PlayerPrefs.GetInt ("trackComplited_6"));
		Assert.True (Play.Shows ("-1.23 s.") && Play.Shows ("0 $") && Play.Shows ("And that : 300 $"));

		PlayerPrefs.SetInt ("trackComplited_6", 1);
		Play.Press ("restart");
		Race ("bot_0", "car_0", 1.23f);
		Assert.Equal (300 + 250, PlayerPrefs.GetInt ("playerMoney"));
		Assert.Equal (16 + 5 + 6, PlayerPrefs.GetFloat ("playerExperience"));
	}

	[Fact]
	public void the_camera_follows_the_chosen_car_and_swings_after_3_s ()
	{
		Play.Level ("track_1", () => PlayerPrefs.SetInt ("indexCar", 2));
		Transform cam = Engine.Find ("Main Camera").transform;
		// With car_2 at (30, 0.7, -38), after 141 frames (under 3 s) the camera is 5 above and 10
		// behind it, pitched 19.65 degrees and facing straight ahead; 60 frames later it has swung
		// away from the car's x.
		Engine.Find ("car_2").transform.position = new Vector3 (30, 0.7f, -38);
		Engine.Frames (140);
		Assert.Equal (new[] { 30, 5.7f, -48 }, new[] { cam.position.x, cam.position.y, cam.position.z });
		Assert.Equal (19.65f, cam.eulerAngles.x, 3);
		Assert.Equal (0, cam.eulerAngles.y, 3);
		Engine.Frames (60);
		Assert.True (cam.position.x < 29.9f && cam.eulerAngles.y > 0.5f);
	}

	[Fact]
	public void C_cycles_the_cameras_with_one_enabled ()
	{
		Play.Level ("track_1");
		Camera main = Play.Get<Camera> ("Main Camera"), second = Play.Get<Camera> ("Camera 2");
		// Each C press moves to the other camera and leaves only that one enabled.
		Engine.Key (KeyCode.C);
		Assert.True (!main.enabled && second.enabled);
		Engine.Key (KeyCode.C);
		Assert.True (main.enabled && !second.enabled);
	}

	[Fact]
	public void the_finish_camera_takes_over_on_its_trigger ()
	{
		Play.Level ("track_1");
		// The trigger of camFin disables the main camera and enables the finish camera.
		Engine.Trigger (Engine.Find ("camFin"), Play.Get<Collider> ("car_0"));
		Assert.True (!Play.Get<Camera> ("Main Camera").enabled && Play.Get<Camera> ("finish camera").enabled);
	}

	[Fact]
	public void the_race_car_shows_its_colour ()
	{
		Play.Level ("track_1", () => PlayerPrefs.SetInt ("idColor_0", 5));
		// Colour 5 shows as red on car_0's body.
		Assert.Equal (Color.red, Child ("car_0", "body").GetComponent<Renderer> ().material.color);
	}
}
