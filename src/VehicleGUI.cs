using UnityEngine;

/// <summary>
/// The player's race HUD, on the player car: the gear-up and nitro buttons that VehicleControl
/// reads through nitroB and gearstUP, the slowing button that slows time, the car's speed, RPM and
/// gear, the distances to the finish, and how well the last shift went. finish.cs disables it once
/// a car crosses, and time runs at normal speed again.
/// </summary>
public class VehicleGUI : MonoBehaviour
{
	public static bool nitroB;
	public static bool gearstUP;
	
	public GUIStyle button,
	textInfo,
	textSwitching;
	
	private VehicleControl car;
	private float nitroTime;
	private float slowingTime;
	private float switchingTime;
	
	void Start ()
	{
		button.fontSize = Screen.width / 30;
		textInfo.fontSize = Screen.width / 40;
		textSwitching.fontSize = Screen.width / 15;
		
		car = GetComponent<VehicleControl> ();
		
		// The garage sells nitro as "+2.5 sec" a level.
		nitroTime = 2.5f * PlayerPrefs.GetFloat ("nitro_" + PlayerPrefs.GetInt ("indexCar"));
		// and slowing as "+3 sec" a level.
		slowingTime = 3 * PlayerPrefs.GetFloat ("slowing_" + PlayerPrefs.GetInt ("indexCar"));
		switchingTime = 0;
		
		nitroB = false;
		gearstUP = false;
	}
	
	void Update ()
	{
		if (nitroB) {
			nitroTime -= Time.deltaTime;
			if (nitroTime <= 0) {
				nitroB = false;
			}
		}
		
		if (Time.timeScale < 1) {
			slowingTime -= Time.deltaTime;
			if (slowingTime <= 0) {
				Time.timeScale = 1;
			}
		}
		
		// "excellent" or "good" stays in the middle of the screen for about a second.
		if (VehicleControl.ExcellentSwitchingGUI == 1 || VehicleControl.GoodsSwitchingGUI == 1) {
			switchingTime += Time.deltaTime;
			if (switchingTime >= 1) {
				VehicleControl.ExcellentSwitchingGUI = 0;
				VehicleControl.GoodsSwitchingGUI = 0;
				switchingTime = 0;
			}
		}
	}
	
	void OnGUI ()
	{
		if (GUI.Button (new Rect (Screen.width / 1.3f, Screen.height / 1.45f, Screen.width / 5, Screen.height / 5), "gear up", button)) {
			gearstUP = true;
		}
		
		if (GUI.Button (new Rect (Screen.width / 40, Screen.height / 1.45f, Screen.width / 5, Screen.height / 5), "nitro", button) && nitroTime > 0) {
			nitroB = true;
		}
		
		if (GUI.Button (new Rect (Screen.width / 4, Screen.height / 1.45f, Screen.width / 5, Screen.height / 5), "slowing", button) && slowingTime > 0) {
			Time.timeScale = 0.5f;
		}
		
		GUI.Label (new Rect (Screen.width / 40, Screen.height / 20, 150, 50), Mathf.Round (car.speed) + " km/h", textInfo);
		GUI.Label (new Rect (Screen.width / 40, Screen.height / 10, 150, 50), Mathf.Round (car.motorRPM) + " rpm", textInfo);
		GUI.Label (new Rect (Screen.width / 40, Screen.height / 6.5f, 150, 50), "gear " + car.currentGear, textInfo);
		GUI.Label (new Rect (Screen.width / 1.3f, Screen.height / 20, 150, 50), "you : " + Mathf.Round (finish.distPlayers) + " m", textInfo);
		GUI.Label (new Rect (Screen.width / 1.3f, Screen.height / 10, 150, 50), "bot : " + Mathf.Round (finish.distBot) + " m", textInfo);
		
		if (VehicleControl.ExcellentSwitchingGUI == 1) {
			textSwitching.normal.textColor = Color.red;
			GUI.Label (new Rect (Screen.width / 2.8f, Screen.height / 3, Screen.width / 2, Screen.height / 4), "excellent", textSwitching);
		} else if (VehicleControl.GoodsSwitchingGUI == 1) {
			textSwitching.normal.textColor = Color.green;
			GUI.Label (new Rect (Screen.width / 2.8f, Screen.height / 3, Screen.width / 2, Screen.height / 4), "good", textSwitching);
		}
	}
	
	void OnDisable ()
	{
		Time.timeScale = 1;
	}
}
