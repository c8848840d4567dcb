using UnityEngine;

/// <summary>
/// Track selection, reached from the garage's race button. Choosing a track saves it as "Track"
/// and its band as "level", six tracks to a band as the bot's torque in VehicleControl steps,
/// then loads the race.
/// </summary>
public class selectMap : MonoBehaviour
{
	public AudioSource click;
	
	public GUIStyle button,
	topPanel;
	
	void Start ()
	{
		topPanel.fontSize = Screen.width / 30;
		button.fontSize = Screen.width / 50;
	}
	
	void OnGUI ()
	{
		GUI.Box (new Rect (0, 0, Screen.width, Screen.height / 14), "select track", topPanel);
		
		// Eight tracks a row, six rows: tracks 1 to 48, where VehicleControl's bands end.
		for (int i = 0; i < 48; i++) {
			if (GUI.Button (new Rect (Screen.width / 20 + (i % 8) * Screen.width / 8.5f, Screen.height / 6 + (i / 8) * Screen.height / 9, Screen.width / 10, Screen.height / 10), "" + (i + 1), button)) {
				click.Play ();
				
				PlayerPrefs.SetInt ("Track", i + 1);
				PlayerPrefs.SetInt ("level", i / 6 + 1);
				Application.LoadLevel ("track_1");
			}
		}
		
		if (GUI.Button (new Rect (Screen.width / 1.27f, Screen.height / 1.15f, Screen.width / 5, Screen.height / 14), "garage", button)) {
			click.Play ();
			
			Application.LoadLevel ("garag");
		}
	}
}
