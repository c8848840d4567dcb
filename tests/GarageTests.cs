using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests
{
	static bool OnlyActive (int car)
	{
		return Enumerable.Range (0, 10).All (i => Engine.IsActive (Engine.Find ("car_" + i)) == (i == car));
	}

	[Fact]
	public void G1_arrows_wrap_save_the_car_and_show_its_figures ()
	{
		Play.Level ("garag");
		Play.Press ("", "selectCarL");
		Engine.Frame ();
		Assert.Equal (9, PlayerPrefs.GetInt ("indexCar"));
		Assert.True (OnlyActive (9));
		Assert.True (Play.Shows ("Power : 607") && Play.Shows ("Torque : 84") && Play.Shows ("Speed : 320"));
		Assert.Equal (256, Play.Drawn ("", "fonIndikator1").rect.width);

		Play.Press ("", "selectCarR");
		Engine.Frame ();
		Assert.Equal (0, PlayerPrefs.GetInt ("indexCar"));
		Assert.True (OnlyActive (0));
		Assert.True (Play.Shows ("Power : 420"));
		Assert.Equal (new[] { 256 * 420 / 607f, 256 * 20 / 84f, 256 * 240 / 320f }, Engine.drawn.Where (d => d.style == "fonIndikator1").Select (d => d.rect.width));
	}
}
