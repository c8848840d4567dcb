/*
 * Settles a one-on-one race between the player's car and a randomly picked bot. The finish trigger
 * records which car arrived first and times the gap until the other one arrives. Once both are in,
 * Update pays out money and experience into PlayerPrefs a single time, scaled by a level ratio.
 * OnGUI then shows a win or lose banner for two seconds, followed by a results panel with garage
 * and restart buttons. The race state lives in static fields, which Start resets.
 */
using UnityEngine;

public class finish : MonoBehaviour
{
	public GameObject[] carPlayer,
	carBot;
	
	/// <summary>
	/// True while the gap timer runs, from the first car's arrival until the other car's.
	/// </summary>
	public static bool timerSlowB;
	
	public GUIStyle button,
	boxFinish,
	textFinish, 
	textInfo;
	
	/// <summary>
	/// Set as soon as anything enters the trigger; it switches Update from measuring distances to
	/// settling the race.
	/// </summary>
	public static bool finishB;
	/// <summary>
	/// Keeps the payout from being applied more than once per race.
	/// </summary>
	public static bool calculation;
	public static float timerSlow;
	public static float distBot;
	public static float distPlayers;
	
	private float PrizeRace;
	private float moneyLevel;
	private float playerExperienceRez;
	private float playerExperience;
	private float amountMoney;
	private int idBot;
	private int playerMoney;
	private int racePassed;
	/// <summary>
	/// Stays 0 until a car arrives, then becomes 1 if the player was first or 2 if the bot was.
	/// </summary>
	private int finishCar;
	private int idCar;
	
	/// <summary>
	/// Seconds the win or lose banner stays up before the results panel appears.
	/// </summary>
	public static float timerFinish = 2;
	
	void Start ()
	{	
		textFinish.fontSize = Screen.width / 15;
		button.fontSize = Screen.width /40;
		textInfo.fontSize = Screen.width / 40;
		
		idCar = PlayerPrefs.GetInt ("indexCar");
		playerMoney = PlayerPrefs.GetInt ("playerMoney");
		playerExperience = PlayerPrefs.GetFloat ("playerExperience");
		carPlayer [idCar].SetActive (true);
		// Random.Range with ints excludes the upper bound, so any bot index from 0 to Length-1 can
		// be chosen.
		idBot = Random.Range (0, carBot.Length);
		carBot [idBot].SetActive (true);
		
		// A player level of 0 falls back to 1, which avoids dividing by zero. For example, level 3
		// and player level 2 give 3 / 1.7 ≈ 1.76.
		if (PlayerPrefs.GetInt ("playerLVL") > 0) {
			moneyLevel = 1 * PlayerPrefs.GetInt ("level") / (0.85f * PlayerPrefs.GetInt ("playerLVL"));
		} else {
		    moneyLevel = 1;
		}
		
		// Static fields keep their values across scene loads such as a restart, so each race
		// resets them here.
		playerExperienceRez = 0;
		amountMoney = 0;
		finishCar = 0;
		timerSlow = 0;
		timerFinish = 2;
		
		finishB = false;
		timerSlowB = false;
		calculation = false;
	}
	
	void Update ()
	{
		// timerSlow measures the gap between the two cars' arrivals.
		if (timerSlowB) {
			timerSlow += Time.deltaTime;
		}		
		
		if (!finishB) {
			distPlayers = Vector3.Distance (carPlayer [idCar].transform.position, transform.position);
			distBot = Vector3.Distance (transform.position, carBot [idBot].transform.position);
		} else {
			
			if (timerFinish > 0) {
				timerFinish -= Time.deltaTime;
			}
			
			// Turns off the player car's VehicleGUI on every frame after the finish.
			carPlayer [idCar].GetComponent<VehicleGUI> ().enabled = false;
			
			// Waits until the second car is in, so the gap is final before the payout.
			if (!calculation && !timerSlowB) {

				if (finishCar == 1) {

					// A track not yet completed pays 1000 instead of 500, times moneyLevel.
					// Experience is 100 + 5 per track number the first time and 50 + 3 per track
					// number after that, so track 2 gives 110 or 56.
					if (PlayerPrefs.GetInt ("trackComplited_" + PlayerPrefs.GetInt ("Track")) == 0) {
						PrizeRace = 1000 * moneyLevel;
						playerExperienceRez = 100 + PlayerPrefs.GetInt ("Track") * 5;
						playerExperience += 100 + PlayerPrefs.GetInt ("Track") * 5;
						PlayerPrefs.SetFloat ("playerExperience", playerExperience);
					} else {
						PrizeRace = 500 * moneyLevel;
						playerExperienceRez = 50 + PlayerPrefs.GetInt ("Track") * 3;
						playerExperience += 50 + PlayerPrefs.GetInt ("Track") * 3;
						PlayerPrefs.SetFloat ("playerExperience", playerExperience);
					}
	
					// The gap pays what the summary shows for it, 100 $ a second times moneyLevel,
					// rounded to whole dollars. For a first win with 3 good and 1 excellent shifts,
					// a 1.23 s gap and moneyLevel 1: 150 + 100 + 123 + 1000 = 1373.
					amountMoney = VehicleControl.GoodsSwitching * 50 + VehicleControl.ExcellentSwitching * 100 + Mathf.Round (timerSlow * 10.0f / 10.0f * 100 * moneyLevel) + PrizeRace;

					playerMoney += Mathf.RoundToInt (amountMoney);
					PlayerPrefs.SetInt ("playerMoney", playerMoney);
					// Only a win marks the track as completed, so later wins there pay the lower
					// rate.
					PlayerPrefs.SetInt ("trackComplited_" + PlayerPrefs.GetInt ("Track"), 1);
				}

				// A loss pays a smaller prize, half the shift bonus and nothing for the gap;
				// experience is 10 + track number the first time and 5 + track number after that.
				if (finishCar == 2) {
					if (PlayerPrefs.GetInt ("trackComplited_" + PlayerPrefs.GetInt ("Track")) == 0) {
						PrizeRace = 300 * moneyLevel;
						playerExperienceRez = 10 + PlayerPrefs.GetInt ("Track");
						playerExperience += 10 + PlayerPrefs.GetInt ("Track");
						PlayerPrefs.SetFloat ("playerExperience", playerExperience);
					} else {
						PrizeRace = 250 * moneyLevel;
						playerExperienceRez = 5 + PlayerPrefs.GetInt ("Track");
						playerExperience += 5 + PlayerPrefs.GetInt ("Track");
						PlayerPrefs.SetFloat ("playerExperience", playerExperience);
					}
					
					amountMoney = VehicleControl.GoodsSwitching * 25 + VehicleControl.ExcellentSwitching * 50 + PrizeRace;

					playerMoney += Mathf.RoundToInt (amountMoney);
					PlayerPrefs.SetInt ("playerMoney", playerMoney);
				}

				calculation = true;
			}
		}
	}

	/// <summary>
	/// The first of the two tags to arrive sets finishCar and starts the gap timer, and the other
	/// tag's arrival stops it. A second entry by the first car leaves the timer running. Any
	/// collider, tagged or not, sets finishB.
	/// </summary>
	void OnTriggerEnter (Collider col)
	{
		finishB = true;
				
		if (col.tag == "Player" && finishCar == 0) {
			finishCar = 1;
			timerSlowB = true;
		}
		if (col.tag == "bot" && finishCar == 0) {
			finishCar = 2;
			timerSlowB = true;
		}
		if (col.tag == "Player" && finishCar == 2) {
			timerSlowB = false;
		}
		if (col.tag == "bot" && finishCar == 1) {
			timerSlowB = false;
		}
	}
	
	void OnGUI ()
	{
		if (finishB) {
			// The banner shows only while timerFinish is still counting down from two seconds.
			if (finishCar == 1 && timerFinish > 0) {
				textFinish.normal.textColor = Color.green;
				GUI.Label (new Rect (Screen.width / 3.5f, Screen.height / 3, Screen.width, Screen.height), "you win", textFinish);
			}
			
			if (finishCar == 2 && timerFinish > 0) {
				textFinish.normal.textColor = Color.red;
				GUI.Label (new Rect (Screen.width / 3.5f, Screen.height / 3, Screen.width, Screen.height), "you lose", textFinish);
			}
		}

		// The results panel waits both for the banner to end and for the second car to arrive.
		if (timerFinish <= 0 && !timerSlowB) {

			GUI.Box (new Rect (Screen.width * 0.1f, Screen.height * 0.1f, Screen.width / 1.25f, Screen.height / 1.3f), string.Empty, boxFinish);
				
			
			if (GUI.Button (new Rect (Screen.width / 1.8f, Screen.height / 1.13f, Screen.width / 6, Screen.height / 11), "garage", button)) {
				Application.LoadLevel ("garag");
			}	
			
			if (GUI.Button (new Rect (Screen.width / 3.5f, Screen.height / 1.13f, Screen.width / 6, Screen.height / 11), "restart", button)) {
				Application.LoadLevel ("track_1");
			}

			if (finishCar == 1) {
				// textInfo is one shared style, so its size, colour and weight are set again
				// before each group of labels, which would otherwise inherit the last values used.
				textInfo.normal.textColor = new Color (0.7f, 0.7f, 0.7f);
				textInfo.fontSize = Screen.width / 30;
				textInfo.fontStyle = FontStyle.Bold;
				GUI.Label (new Rect (Screen.width / 6, Screen.height / 8, 150, 50), "You win...", textInfo);
				
				textInfo.normal.textColor = new Color (0.9f, 0.9f, 0.9f);
				textInfo.fontSize = Screen.width / 35;
				textInfo.fontStyle = FontStyle.Normal;
				// Rounds the gap to milliseconds, so 1.23456 s shows as 1.235 s.
				GUI.Label (new Rect (Screen.width / 2, Screen.height / 2.88f, 150, 50), "" + Mathf.Round (timerSlow * 1000) / 1000 + " s.", textInfo);
				GUI.Label (new Rect (Screen.width / 1.45f, Screen.height / 2.88f, 150, 50), "" + Mathf.Round (timerSlow * 10.0f / 10.0f * 100 * moneyLevel) + " $", textInfo);
			}

			if (finishCar == 2) {
				textInfo.normal.textColor = new Color (0.7f, 0.7f, 0.7f);
				textInfo.fontSize = Screen.width / 30;
				textInfo.fontStyle = FontStyle.Bold;
				GUI.Label (new Rect (Screen.width / 6, Screen.height / 8, 150, 50), "You lose...", textInfo);

				textInfo.normal.textColor = new Color (0.9f, 0.9f, 0.9f);
				textInfo.fontSize = Screen.width / 35;
				textInfo.fontStyle = FontStyle.Normal;
				// The loser's gap is shown as negative and earns nothing.
				GUI.Label (new Rect (Screen.width / 2, Screen.height / 2.88f, 150, 50), "-" + Mathf.Round (timerSlow * 1000) / 1000 + " s.", textInfo);
				GUI.Label (new Rect (Screen.width / 1.45f, Screen.height / 2.88f, 150, 50), "0 $", textInfo);
			}
		
			textInfo.normal.textColor = new Color (0.9f, 0.9f, 0.9f);
			textInfo.fontSize = Screen.width / 35;
			textInfo.fontStyle = FontStyle.Normal;
			GUI.Label (new Rect (Screen.width / 6, Screen.height / 4.5f, 150, 50), "Length of stay :", textInfo);
			GUI.Label (new Rect (Screen.width / 6, Screen.height / 3.5f, 150, 50), "Prize for the race :", textInfo);
			GUI.Label (new Rect (Screen.width / 6, Screen.height / 2.88f, 150, 50), "The gap at the finish :", textInfo);
			GUI.Label (new Rect (Screen.width / 6, Screen.height / 2.45f, 150, 50), "Good switching :", textInfo);
			GUI.Label (new Rect (Screen.width / 6, Screen.height / 2.143f, 150, 50), "Excellent switching :", textInfo);
			textInfo.fontSize = Screen.width / 30;
			// amountMoney stays 0 until the payout in Update sets it.
			GUI.Label (new Rect (Screen.width / 6, Screen.height / 1.8f, 150, 50), "And that : " + Mathf.Round (amountMoney) + " $", textInfo);
			GUI.Label (new Rect (Screen.width / 6, Screen.height / 1.6f, 150, 50), "Experience : " + playerExperienceRez, textInfo);

			// Race time comes from start.raceTime, rounded to hundredths.
			GUI.Label (new Rect (Screen.width / 2, Screen.height / 4.5f, 150, 50), Mathf.Round (start.raceTime * 100) / 100 + " s.", textInfo);
			GUI.Label (new Rect (Screen.width / 2, Screen.height / 3.5f, 150, 50), Mathf.Round (PrizeRace) + " $", textInfo);
			GUI.Label (new Rect (Screen.width / 2, Screen.height / 2.45f, 150, 50), "" + VehicleControl.GoodsSwitching, textInfo);
			GUI.Label (new Rect (Screen.width / 2, Screen.height / 2.143f, 150, 50), "" + VehicleControl.ExcellentSwitching, textInfo);
			
			// These shift bonus rates match the payout: 50 and 100 a shift for a win, 25 and 50
			// for a loss.
			if (finishCar == 1) {
				GUI.Label (new Rect (Screen.width / 1.45f, Screen.height / 2.45f, 150, 50), VehicleControl.GoodsSwitching * 50 + " $", textInfo);
				GUI.Label (new Rect (Screen.width / 1.45f, Screen.height / 2.143f, 150, 50), VehicleControl.ExcellentSwitching * 100 + " $", textInfo);
			} else {
				GUI.Label (new Rect (Screen.width / 1.45f, Screen.height / 2.45f, 150, 50), VehicleControl.GoodsSwitching * 25 + " $", textInfo);
				GUI.Label (new Rect (Screen.width / 1.45f, Screen.height / 2.143f, 150, 50), VehicleControl.ExcellentSwitching * 50 + " $", textInfo);
			}
		}
	}
}
