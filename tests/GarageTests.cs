/*
 * Drives the garage level by clicking where it drew, then checks the saved preferences, the drawn
 * GUI and the scene. Each test starts from Play.Level, which resets the engine and runs one frame,
 * so each press acts on the widgets of the last frame, and Play.Press runs one more frame of its
 * own. Purchases are tried first with too little money, or for cars too low a technical level,
 * where nothing changes, and then with enough, where the price is taken once and the item is
 * marked bought. Buttons are found by their style and their order, with Bar for the bottom bar.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests
{
	/// <summary>
	/// True only when, of car_0 to car_9, the given one is active and every other one is not.
	/// </summary>
	static bool OnlyActive (int car)
	{
		return Enumerable.Range (0, 10).All (i => Engine.IsActive (Engine.Find ("car_" + i)) == (i == car));
	}

	// The bottom bar: car show, colour, upgrades, race (after the six upgrade kinds while those show).
	static void Bar (int button)
	{
		// The bar's four buttons are the last four clearButton widgets drawn, so the index counts
		// back from the total: with only the bar shown there are 4 and Bar (2) presses index 2,
		// while with the six upgrade kinds shown there are 10 and Bar (1) presses index 7.
		Play.Press ("", "clearButton", Engine.drawn.Count (d => d.style == "clearButton") - 4 + button);
	}

	[Fact]
	public void arrows_wrap_save_the_car_and_show_its_figures ()
	{
		Play.Level ("garag");
		// Left from car 0 wraps round to car 9, the last of the ten.
		Play.Press ("", "selectCarL");
		Engine.Frame ();
		Assert.Equal (9, PlayerPrefs.GetInt ("indexCar"));
		Assert.True (OnlyActive (9));
		Assert.True (Play.Shows ("Power : 607") && Play.Shows ("Torque : 84") && Play.Shows ("Speed : 320"));
		// Car 9's figures fill the bar at its full 256 pixels.
		Assert.Equal (256, Play.Drawn ("", "fonIndikator1").rect.width);

		Play.Press ("", "selectCarR");
		Engine.Frame ();
		Assert.Equal (0, PlayerPrefs.GetInt ("indexCar"));
		Assert.True (OnlyActive (0));
		Assert.True (Play.Shows ("Power : 420"));
		// Each bar is 256 pixels scaled by the figure over car 9's: power 256 * 420 / 607 is about
		// 177.1, torque 256 * 20 / 84 about 60.95, speed 256 * 240 / 320 = 192.
		Assert.Equal (new[] { 256 * 420 / 607f, 256 * 20 / 84f, 256 * 240 / 320f }, Engine.drawn.Where (d => d.style == "fonIndikator1").Select (d => d.rect.width));
	}

	[Fact]
	public void a_car_is_bought_only_with_the_money_and_the_technical_level ()
	{
		Play.Level ("garag");
		// Car 0 counts as owned before anything is bought.
		Assert.Equal (1, PlayerPrefs.GetInt ("BuyCar_0"));
		Bar (0);
		Play.Press ("", "selectCarR");
		Assert.True (Play.Shows ("price\t\t5000 $") && Play.Shows ("440"));
		Play.Press ("buy");
		// Two tries fail: 4999 is one short of the 5000 price, then the money is enough but a
		// technical level of 10 is too low, while the next try shows that 11 is enough.
		PlayerPrefs.SetInt ("playerMoney", 4999);
		PlayerPrefs.SetInt ("upgradesLVL", 11);
		Play.Press ("yes");
		PlayerPrefs.SetInt ("playerMoney", 6000);
		PlayerPrefs.SetInt ("upgradesLVL", 10);
		Play.Press ("yes");
		Assert.Equal (0, PlayerPrefs.GetInt ("BuyCar_1"));
		Assert.True (Play.Shows ("Buy car for 5000 $ ?"));

		PlayerPrefs.SetInt ("upgradesLVL", 11);
		Play.Press ("yes");
		Assert.Equal (1, PlayerPrefs.GetInt ("BuyCar_1"));
		// 6000 less the 5000 price leaves 1000, and boughtCar now counts car 0 and car 1.
		Assert.Equal (1000, PlayerPrefs.GetInt ("playerMoney"));
		Assert.Equal (2, PlayerPrefs.GetInt ("boughtCar"));
		Assert.False (Play.Shows ("Buy car for 5000 $ ?") || Play.Shows ("buy"));

		Play.Press ("", "selectCarR");
		Play.Press ("buy");
		Play.Press ("no");
		// no closes the dialog without buying car 2.
		Assert.False (Play.Shows ("Buy car for 10000 $ ?"));

		// The arrows still turn while the dialog is open; "yes" on an owned car charges nothing.
		Play.Press ("buy");
		Play.Press ("", "selectCarL");
		PlayerPrefs.SetInt ("playerMoney", 6000);
		PlayerPrefs.SetInt ("upgradesLVL", 22);
		Play.Press ("yes");
		Assert.Equal (new[] { 6000, 2 }, new[] { PlayerPrefs.GetInt ("playerMoney"), PlayerPrefs.GetInt ("boughtCar") });
	}

	[Fact]
	public void colours_cost_1000_once_and_show_on_the_car ()
	{
		Play.Level ("garag");
		Bar (1);
		// Five colours show a price at first, and buying one leaves four.
		Assert.Equal (5, Engine.drawn.Count (d => d.style == "blockPrice"));
		Play.Press ("", "colorCarTexture1");
		// 999 is one short of the 1000 price, so yes changes nothing.
		PlayerPrefs.SetInt ("playerMoney", 999);
		Play.Press ("yes");
		Assert.Equal (0, PlayerPrefs.GetInt ("BuyColors_1_0"));
		PlayerPrefs.SetInt ("playerMoney", 1500);
		Play.Press ("yes");
		Assert.Equal (500, PlayerPrefs.GetInt ("playerMoney"));
		Assert.Equal (1, PlayerPrefs.GetInt ("idColor_0"));
		Assert.Equal (4, Engine.drawn.Count (d => d.style == "blockPrice"));
		// Colour 1 paints the body black, and colour 0 paints it grey.
		Assert.Equal (Color.black, Play.Get<Renderer> ("body").material.color);

		// Colour 0 only asks to be set, not bought, and yes leaves the money at 500.
		Play.Press ("", "colorCarTexture0");
		Assert.True (Play.Shows ("set this color?"));
		Play.Press ("yes");
		Assert.Equal (0, PlayerPrefs.GetInt ("idColor_0"));
		Assert.Equal (500, PlayerPrefs.GetInt ("playerMoney"));
		Assert.Equal (Color.grey, Play.Get<Renderer> ("body").material.color);
	}

	[Fact]
	public void wheels_cost_1000_once_and_are_set_for_free_after ()
	{
		Play.Level ("garag");
		Bar (1);
		// wheels switches the colour panel to the wheel choices.
		Play.Press ("wheels");
		Play.Press ("", "wheelTexture2");
		Assert.True (Play.Shows ("Buy wheel for 1000 $ ?"));
		PlayerPrefs.SetInt ("playerMoney", 999);
		Play.Press ("yes");
		Assert.Equal (0, PlayerPrefs.GetInt ("BuyWheel_2_0"));
		PlayerPrefs.SetInt ("playerMoney", 1000);
		Play.Press ("yes");
		Assert.Equal (new[] { 0, 2, 1 }, new[] { PlayerPrefs.GetInt ("playerMoney"), PlayerPrefs.GetInt ("idWhell_0"), PlayerPrefs.GetInt ("BuyWheel_2_0") });
		Assert.Equal (4, Engine.drawn.Count (d => d.style == "blockPrice"));

		Play.Press ("", "wheelTexture0");
		// With the money now at 0, wheel 0 is still set, so it costs nothing.
		Play.Press ("yes");
		Assert.Equal (0, PlayerPrefs.GetInt ("idWhell_0"));
	}

	[Fact]
	public void upgrades_rise_in_price_stop_at_level_3_and_add_to_the_car ()
	{
		Play.Level ("garag");
		Bar (2);
		PlayerPrefs.SetInt ("playerMoney", 499);
		// With 499 the buy press opens no dialog for the 500 price.
		Play.Press ("buy");
		Assert.False (Play.Shows ("Buy upgrades for 500 $ ?"));
		PlayerPrefs.SetInt ("playerMoney", 10000);
		// Each level bought raises the price by 750, giving 500, 1250 and then 2000, 3750 in all;
		// after the third level no buy button shows.
		for (int level = 0; level < 3; level++) {
			Assert.True (Play.Shows ("price: " + (500 + 750 * level) + " $"));
			Play.Press ("buy");
			Play.Press ("yes");
		}
		Assert.False (Play.Shows ("buy"));
		Assert.Equal (3, PlayerPrefs.GetInt ("Up_0_0"));
		// Three levels of kind 0 add 0.6 to torqueSUM_0.
		Assert.Equal (0.6f, PlayerPrefs.GetFloat ("torqueSUM_0"), 5);
		Assert.Equal (10000 - 3750, PlayerPrefs.GetInt ("playerMoney"));

		// With the upgrade panel open, clearButton indices 4 and 5 are the fifth and sixth kinds,
		// and one level of each puts nitro_0 and slowing_0 at 1.
		Play.Press ("", "clearButton", 4);
		Play.Press ("buy");
		Play.Press ("yes");
		Play.Press ("", "clearButton", 5);
		Play.Press ("buy");
		Play.Press ("yes");
		Assert.Equal (new[] { 1f, 1f, 0.6f }, new[] { PlayerPrefs.GetFloat ("nitro_0"), PlayerPrefs.GetFloat ("slowing_0"), PlayerPrefs.GetFloat ("torqueSUM_0") });
		// upgradesLVL is the sum of the levels bought: 3 + 1 + 1.
		Assert.Equal (5, PlayerPrefs.GetInt ("upgradesLVL"));

		// "yes" pays the price of the kind shown then, and only with the money for it.
		PlayerPrefs.SetInt ("playerMoney", 600);
		Play.Press ("", "clearButton", 2);
		Play.Press ("buy");
		Play.Press ("", "clearButton", 4);
		Play.Press ("yes");
		// Kind 2 was shown at buy and kind 4 at yes, and neither the money nor nitro_0 moves.
		Assert.Equal (new[] { 600f, 1f }, new[] { PlayerPrefs.GetInt ("playerMoney"), PlayerPrefs.GetFloat ("nitro_0") });
	}

	[Fact]
	public void experience_raises_the_player_level_and_the_bars_show_both_levels ()
	{
		Play.Level ("garag", () => {
			PlayerPrefs.SetFloat ("playerExperience", 1300);
			PlayerPrefs.SetInt ("upgradesLVL", 9);
		});
		Engine.Frames (2);
		// 1300 experience leaves playerLVL at 2 with 50 left over.
		Assert.Equal (2, PlayerPrefs.GetInt ("playerLVL"));
		Assert.Equal (50, PlayerPrefs.GetFloat ("playerExperience"));
		Assert.True (Play.Shows ("- 0.5 -") && Play.Shows ("- 2 -"));
		// At the stub's screen width of 1280, the full bar is 1280 / 4.4, about 290.9 pixels: the
		// technical bar fills 9 of 18 (about 145.5) and the experience bar 50 of 1000 (about
		// 14.5).
		Assert.Equal (1280 / 4.4f * 9 / 18, Play.Drawn ("", "fonIndikator").rect.width, 3);
		Assert.Equal (1280 / 4.4f * 50 / 1000, Play.Drawn ("", "fonIndikator", 1).rect.width, 3);
	}

	[Fact]
	public void the_sound_button_mutes_and_unmutes_the_listener ()
	{
		Play.Level ("garag");
		// Pressing soundOn saves 1 and mutes the listener, and soundOff saves 0 and sets the
		// volume back to 1.
		Play.Press ("", "soundOn");
		Assert.Equal (1, PlayerPrefs.GetInt ("sound"));
		Assert.Equal (0, AudioListener.volume);
		Play.Press ("", "soundOff");
		Assert.Equal (0, PlayerPrefs.GetInt ("sound"));
		Assert.Equal (1, AudioListener.volume);
	}

	[Fact]
	public void share_and_more_games_open_their_urls ()
	{
		Play.Level ("garag");
		Play.Press ("", "vk");
		Play.Press ("", "twitter");
		Play.Press ("More Games");
		// The stub records each opened address as a request, in the order of the presses.
		Assert.Equal (new[] { "url http://vk.com/share.php?url=&title=&description=", "url http://twitter.com/intent/tweet?text=&url=&lang=en",
			"url https://play.google.com/store/apps/developer?id=NorriNix+Games" }, Engine.requests);
	}

	[Fact]
	public void only_an_owned_car_goes_racing ()
	{
		Play.Level ("garag");
		Play.Press ("", "selectCarR");
		// lockCar marks car 1 as not owned, and the race button then asks for no level.
		Assert.True (Play.Shows ("", "lockCar"));
		Bar (3);
		Assert.Empty (Engine.requests);

		Play.Press ("", "selectCarL");
		Assert.False (Play.Shows ("", "lockCar"));
		Bar (3);
		// For the owned car 0, the race button loads the selectMap level, and its script is found
		// on the camera.
		Assert.Equal ("level selectMap", Engine.requests.Single ());
		Assert.NotNull (Play.Get<selectMap> ("Main Camera"));
	}

	[Fact]
	public void escape_quits ()
	{
		Play.Level ("garag");
		Engine.Key (KeyCode.Escape);
		Assert.Equal ("quit", Engine.requests.Single ());
	}

	[Fact]
	public void the_camera_eases_to_the_point_of_each_panel ()
	{
		Play.Level ("garag");
		Transform cam = Engine.Find ("Main Camera").transform;
		// Each check needs the camera more than 0.5 from the target at first, so two points in a
		// row must differ; after 300 frames it must be within 0.01 and turned to point * 30
		// degrees of yaw.
		void Eases (int point)
		{
			Transform target = Engine.Find ("moveCam_" + point).transform;
			float before = Vector3.Distance (cam.position, target.position);
			Engine.Frames (300);
			Assert.True (before > 0.5f && Vector3.Distance (cam.position, target.position) < 0.01f);
			Assert.Equal (point * 30, cam.localEulerAngles.y, 1);
		}
		Eases (0);
		// The car show leads to point 1, upgrades to 3, colours to 1 and the wheel choices to 2;
		// the Bar (1) below counts past the six upgrade kinds still drawn.
		Bar (0);
		Eases (1);
		Bar (2);
		Eases (3);
		Bar (1);
		Eases (1);
		Play.Press ("wheels");
		Eases (2);
	}
}
