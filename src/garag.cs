/*
 * Runs a garage screen where the player browses cars, buys cars, buys and applies paint colors and
 * wheels, and buys six kinds of upgrades, with all progress kept in PlayerPrefs. Update reloads
 * the stored values every frame and fills in the stats and description texts for the current car
 * and upgrade kind. It also shows only the selected car model and eases this object's transform
 * toward one of four camera points chosen by the mode flags. OnGUI draws the panel for the active
 * mode, writes purchases and selections back to PlayerPrefs and flips the mode flags, and Update
 * picks those writes up on the next frame. The tab and close buttons set autoShow, color and
 * upgrades one at a time, and wheels only matters while color is on.
 */
using UnityEngine;

public class garag : MonoBehaviour 
{
	
	const string Address = "http://twitter.com/intent/tweet";
	const string textT = "";
	const string url = "";
	const string lang = "en";
	
	/// <summary>
	/// Four text lines for the upgrade panel, refilled by Update for whichever idUpgrades is
	/// selected.
	/// </summary>
	private string discription1 = string.Empty;
	private string discription2 = string.Empty;
	private string discription3 = string.Empty;
	private string discription4 = string.Empty;
	
	/// <summary>
	/// Query values appended to the first share button's address.
	/// </summary>
	private string ApplicationLink = string.Empty;
	private string Title = string.Empty;
	private string Description = string.Empty;
	
	/// <summary>
	/// Car models, one per index. Update hides all of them and shows car[indexCar], and the arrow
	/// buttons wrap indexCar over this length, so priceCar is indexed by the same value and needs
	/// at least as many entries.
	/// </summary>
	public 	GameObject[] car;
	public 	int[] priceCar;

	/// <summary>
	/// Camera targets: 0 for the plain garage, 1 for the car show and the color view, 2 for the
	/// wheel view, 3 for upgrades.
	/// </summary>
	public 	Transform[] moveCam;
	
	/// <summary>
	/// Read once in Start; Update spends it on level-ups and saves what is left.
	/// </summary>
	private float playerExperience;
	
	public 	AudioSource click;
	
	/// <summary>
	/// Per-car counters stored under nitro_&lt;car&gt; and slowing_&lt;car&gt;, raised by one for
	/// each upgrade of kind 4 or 5.
	/// </summary>
	private float nitro;
	private float slowing;
	
	/// <summary>
	/// Per-car total stored under torqueSUM_&lt;car&gt;; each upgrade of kinds 0 to 3 adds 0.2 to
	/// it.
	/// </summary>
	private float torqueSUM; 
	
	/// <summary>
	/// Width in pixels of the player level bar, recomputed every frame from the screen width.
	/// </summary>
	private float indikatorPlayerLVL;
	
	/// <summary>
	/// Width in pixels of the technical level bar, the same ratio as indikatorUp scaled to
	/// Screen.width/4.4.
	/// </summary>
	private float technicalLVL;
	
	/// <summary>
	/// Upgrade levels bought divided by 18 per owned car; buying a new car needs at least 0.6.
	/// </summary>
	private float indikatorUp;
	private float powerIndikator;
	private float torqueIndikator;
	private float speedIndikator;
	
	/// <summary>
	/// Stats of the shown car, taken from a fixed table in Update for indexes 0 to 9; any other
	/// index keeps the previous values.
	/// </summary>
	private float power;
	private float torque;
	private float speed;
	private float clutch;
	private float ppc;
	
	
	/// <summary>
	/// Stored player level; Update raises it by one each time experience passes the threshold.
	/// </summary>
	private int playerLVL;
	
	/// <summary>
	/// Price of the next level of the selected upgrade kind, derived from Up every frame.
	/// </summary>
	private int priceUp;
	/// <summary>
	/// Levels already bought of the selected kind on the current car, reloaded every frame; the buy
	/// button only appears below 3.
	/// </summary>
	private int Up;
	/// <summary>
	/// Number of owned cars. Update raises a stored 0 to 1 before any division, so the divisor
	/// 18*boughtCar is never zero.
	/// </summary>
	private int boughtCar;
	
	/// <summary>
	/// Total upgrade levels bought, stored under a single key shared by all cars.
	/// </summary>
	private int upgradesLVL;
	
	/// <summary>
	/// 1 if the selected color is owned on the current car, else 0; reloaded every frame for the
	/// current idColor and indexCar.
	/// </summary>
	private int BuyColors;
	
	/// <summary>
	/// Choices made by the panel buttons, each 0 to 5. They live only in this object, while applied
	/// colors and wheels go to PlayerPrefs.
	/// </summary>
	private int idUpgrades;
	private int idWhell;
	private int  idColor;
	
	/// <summary>
	/// Ownership flags for the selected wheel and the current car, reloaded from PlayerPrefs every
	/// frame.
	/// </summary>
	private int BuyWheel;
	private int  BuyCar;
	
	/// <summary>
	/// Current car index, reloaded every frame from PlayerPrefs, where the arrow buttons write it.
	/// </summary>
	private int indexCar;
	private int playerMoney;
	
	/// <summary>
	/// Set by a pick or buy button to keep the matching confirm dialog open across OnGUI calls,
	/// until a successful yes or a no clears it.
	/// </summary>
	private bool buyUpgrades;
	private bool buyWheel;
	private bool buyColor;
	private bool buyCar;
	
	/// <summary>
	/// Mode flags: car show, color (with wheels as its sub-view) and upgrades; all false is the
	/// plain garage view.
	/// </summary>
	private bool autoShow;
	private bool wheels;
	private bool color;
	private bool upgrades;

	/// <summary>
	/// Six swatch styles for colors and six for wheels, one per button in the color and wheel
	/// grids.
	/// </summary>
	public 	GUIStyle[] colorCarTexture;
	
	public 	GUIStyle[] wheelTexture;
	
	public 	GUIStyle rating;
	public 	GUIStyle vk;
	public 	GUIStyle twitter;
	public 	GUIStyle soundOn;
	public 	GUIStyle soundOff;
	public 	GUIStyle fonIndikator1;
	public 	GUIStyle indicatorPolosa;
	
	
	public 	GUIStyle BoxUpgradesPhon;
	public 	GUIStyle elementsUpgrades;
	
	public 	GUIStyle blockPrice;
	
	public 	GUIStyle textDescription;
	public 	GUIStyle buyBox;
	
	public 	GUIStyle button;
	public 	GUIStyle boxAutoShow;
	
	public 	GUIStyle lockCar;
	
	public 	GUIStyle selectCarR;
	public 	GUIStyle selectCarL;
	
	public 	GUIStyle textDesc;
	public 	GUIStyle indikator;
	public 	GUIStyle fonIndikator;
	public 	GUIStyle clearButton;
	public 	GUIStyle textMoney;
	public 	GUIStyle topPanel;
	public 	GUIStyle downPanel;

	/// <summary>
	/// Scales the font sizes of the shared styles to the screen width, loads experience and level,
	/// and starts in the plain garage view.
	/// </summary>
	void Start() 
	{
		topPanel.fontSize = Screen.width / 30;
		textMoney.fontSize = Screen.width / 35;
		
		textDesc.fontSize = Screen.width / 60;
		
		boxAutoShow.fontSize = Screen.width / 50;
		
		button.fontSize = Screen.width / 50;
		
		buyBox.fontSize = Screen.width / 50;
		
		textDescription.fontSize = Screen.width / 50;
		
		indikator.fontSize = Screen.width / 50;
		indicatorPolosa.fontSize = Screen.width / 60;
		
		playerExperience = PlayerPrefs.GetFloat("playerExperience");
		
		playerLVL = PlayerPrefs.GetInt("playerLVL");
		
		
		// indexCar has not been read from PlayerPrefs yet, so it still holds its default 0 and
		// this marks car 0 as owned on every start.
		if(indexCar == 0)
		{
			BuyCar = 1;
			PlayerPrefs.SetInt("BuyCar_" + indexCar.ToString(), BuyCar);
		}
		
		autoShow = false;
		color = false;
		upgrades = false;
		wheels = false;

	}
	
	
	
	void Update()
	{
		
		// This read uses the index held from the previous frame, because indexCar is reloaded on
		// the next line.
		BuyCar =   PlayerPrefs.GetInt("BuyCar_" + indexCar.ToString() );
		
		playerMoney = PlayerPrefs.GetInt("playerMoney");
		
		indexCar = PlayerPrefs.GetInt("indexCar");
		
		// Ownership keys take the form BuyColors_<color>_<car> and BuyWheel_<wheel>_<car>, so each
		// car owns its colors and wheels separately.
		BuyColors = PlayerPrefs.GetInt("BuyColors_" + idColor.ToString() + "_" + indexCar.ToString() );
		
		BuyWheel = PlayerPrefs.GetInt("BuyWheel_" + idWhell.ToString() + "_" + indexCar.ToString() );
		
		upgradesLVL = PlayerPrefs.GetInt("upgradesLVL");
		boughtCar = PlayerPrefs.GetInt("boughtCar");
	
		Up = PlayerPrefs.GetInt("Up_" + indexCar.ToString() + "_" + idUpgrades.ToString() );
		
		torqueSUM = PlayerPrefs.GetFloat("torqueSUM_" + indexCar.ToString() );
		
		nitro = PlayerPrefs.GetFloat("nitro_" + indexCar.ToString() );
		
		slowing = PlayerPrefs.GetFloat("slowing_" + indexCar.ToString() );
		
		// The sound button's choice reaches every sound of every level: 0 plays, 1 mutes.
		AudioListener.volume = 1 - PlayerPrefs.GetInt("sound");
		
		
		// Escape quits the application.
		if(Input.GetKey(KeyCode.Escape))
		{
			Application.Quit();
		}
		
		if(boughtCar == 0)
		{
			boughtCar = 1;
			PlayerPrefs.SetInt("boughtCar", boughtCar );
		}
		
		// Color 0 and wheel 0 are free: while they are selected and not yet owned on this car,
		// they are marked owned, which also keeps the price tag off their swatches.
		if(idColor == 0 && BuyColors == 0)
		{
			BuyColors = 1;
			PlayerPrefs.SetInt("BuyColors_" + idColor.ToString() + "_" + indexCar.ToString(), BuyColors );
		}
		
		if(idWhell == 0 && BuyWheel ==0)
		{
			BuyWheel = 1;
			PlayerPrefs.SetInt("BuyWheel_" + idWhell.ToString() + "_" + indexCar.ToString(), BuyWheel );
		}
		
		
		
		// 18 is six upgrade kinds times three levels, a full set for one car. For example, 11
		// levels with one car give 11/18 ≈ 0.61, which passes the 0.6 needed to buy a car, while
		// 10 give 0.56 and do not.
		technicalLVL = (Screen.width/4.4f*upgradesLVL)/(18*boughtCar);
		indikatorUp = (float)upgradesLVL/(18*boughtCar);
		
		
		// Each bar is scaled to the top of the stat table (607, 84, 320 for car 9), so car 9 fills
		// Screen.width/5. Car 0's power of 420 fills about 69% of it.
		powerIndikator = Screen.width/5*(power/607);
		torqueIndikator = Screen.width/5*(torque/84);
		speedIndikator = Screen.width/5*(speed/320);
		
		// The threshold is 500 at level 0, 750 at level 1 and 1000 at level 2. Only one level is
		// gained per frame, and the excess carries over.
		if(playerExperience > (playerLVL*(0.5f)+1)*500 )
		{
			playerExperience -= (playerLVL*(0.5f)+1)*500; 
			PlayerPrefs.SetFloat("playerExperience", playerExperience);
			
			playerLVL++;
			PlayerPrefs.SetInt("playerLVL", playerLVL);
		}
		
		// At level 1 with 300 experience the bar is 300/750, which is 40% of Screen.width/4.4.
		indikatorPlayerLVL = Screen.width/4.4f*(playerExperience/((playerLVL*(0.5f)+1)*500));
		
		// The next level costs 500 at Up 0, 1250 at Up 1 and 2000 at Up 2.
		priceUp = 500 + Up*750;
		
		// Labels for the six upgrade kinds selected in the upgrades grid; kinds 4 and 5 are the
		// nitro and slowing counters.
		if(idUpgrades == 0)
		{
			discription1 = "engine    ";
			discription2 = "increases the speed and acceleration";
			discription3 = "power: +5";
			discription4 = "Acceleration: +6%";
		}
		
		if(idUpgrades == 1)
		{
			discription1 = "pistons  ";
			discription2 = "increases the efficiency of the engine";
			discription3 = "power: +4";
			discription4 = "Acceleration: +8%";
		}
		
		if(idUpgrades == 2)
		{
			discription1 = "oil      ";
			discription2 = "high quality oil";
			discription3 = "power: +2";
			discription4 = "Acceleration: +2%";
		}
		
		
		if(idUpgrades == 3)
		{
			discription1 = "ppc     ";
			discription2 = "reduces a power loss";
			discription3 = "power: +6";
			discription4 = "Acceleration: +1%";
		}
		
		if(idUpgrades == 4)
		{
			discription1 = "nitro   ";
			discription2 = "temporarily increases the power";
			discription3 = "nitro: +2.5 sec";
			discription4 = "Acceleration: +50%";
		}
		
		if(idUpgrades == 5)
		{
			discription1 = "slowing  ";
			discription2 = "slow down time to switch the speed";
			discription3 = "slowing: +3 sec";
			discription4 = "Acceleration: +0%";
		}
		
		
		// Stat table for cars 0 to 9: each car has more power, torque and clutch and a lower ppc
		// than the one before, and speed never drops.
		if(indexCar == 0)
		{
			power = 420;
			torque = 20;
			speed = 240;
			clutch = 0.6f;
			ppc = 0.3f;
			
			
		}
		
		if(indexCar == 1)
		{
			power = 440;
			torque = 27;
			speed = 240;
			clutch = 0.65f;
			ppc = 0.29f;
			
			
		}
		
		if(indexCar == 2)
		{
			power = 460;
			torque = 34;
			speed = 248;
			clutch = 0.7f;
			ppc = 0.27f;
			
			
		}
		
		if(indexCar == 3)
		{
			power = 475;
			torque = 41;
			speed = 255;
			clutch = 0.72f;
			ppc = 0.25f;
			
			
		}
		
		if(indexCar == 4)
		{
			power = 501;
			torque = 48;
			speed = 260;
			clutch = 0.75f;
			ppc = 0.23f;
			
			
		}
		
		if(indexCar == 5)
		{
			power = 530;
			torque = 55;
			speed = 270;
			clutch = 0.77f;
			ppc = 0.21f;
			
			
		}
		
		if(indexCar == 6)
		{
			power = 550;
			torque = 63;
			speed = 277;
			clutch = 0.78f;
			ppc = 0.20f;
			
			
		}
		
		if(indexCar == 7)
		{
			power = 562;
			torque = 70;
			speed = 285;
			clutch = 0.8f;
			ppc = 0.18f;
			
			
		}
		
		if(indexCar == 8)
		{
			power = 584;
			torque = 77;
			speed = 299;
			clutch = 0.81f;
			ppc = 0.16f;
			
			
		}
		
		if(indexCar == 9)
		{
			power = 607;
			torque = 84;
			speed = 320;
			clutch = 0.84f;
			ppc = 0.14f;
			
			
		}
		
		
		// Hiding every model first means switching cars leaves only the new one visible.
		for(int i = 0; i < car.Length; i++)
		{
			car[i].SetActive(false);
		}
		
		
		car[indexCar].SetActive(true);
		
		

		
		// Each frame moves a fraction 2*deltaTime of the remaining distance, so the camera eases
		// in and slows as it nears the target. Wheels is ignored here because it only matters with
		// color on.
		if( autoShow  == false && color == false && upgrades == false)
		{
			transform.position = Vector3.Lerp( transform.position , moveCam[0].position , Time.deltaTime * 2);
			transform.localEulerAngles = Vector3.Lerp( transform.localEulerAngles , moveCam[0].localEulerAngles , Time.deltaTime * 2);
		}
		
		// && binds tighter than ||, so each line of this condition is one whole mode: car show, or
		// color without wheels.
		if( autoShow  == true && color == false && upgrades == false && wheels == false ||
		    autoShow  == false && color == true && upgrades == false && wheels == false)
		{
			transform.position = Vector3.Lerp( transform.position , moveCam[1].position , Time.deltaTime * 2);
			transform.localEulerAngles = Vector3.Lerp( transform.localEulerAngles , moveCam[1].localEulerAngles , Time.deltaTime * 2);
			
		}
		
		if( wheels == true && autoShow  == false && color == true && upgrades == false)
		{
			transform.position = Vector3.Lerp( transform.position , moveCam[2].position , Time.deltaTime * 2);
			transform.localEulerAngles = Vector3.Lerp( transform.localEulerAngles , moveCam[2].localEulerAngles , Time.deltaTime * 2);
			
		}
		
		if( autoShow  == false && color == false && upgrades == true && wheels == false)
		{
			transform.position = Vector3.Lerp( transform.position , moveCam[3].position , Time.deltaTime * 2);
			transform.localEulerAngles = Vector3.Lerp( transform.localEulerAngles , moveCam[3].localEulerAngles , Time.deltaTime * 2);
			
		}


	}
	
	
	
	
	
	/// <summary>
	/// Draws the active panel first, then the bottom bar, the sound and share buttons, the level
	/// and stat bars, the tabs, the car arrows and the money label. Several GUIStyles are shared
	/// and get their font size or text color changed partway through, so each draw uses whatever
	/// was set last.
	/// </summary>
	void OnGUI()
	{

		if(autoShow )
		{
			//Garage, autoShow, color, upgrades,  wheels; 
			
			GUI.Box(new Rect(0, 0, Screen.width,Screen.height/14 ), "autoShow", topPanel);
			
			
			GUI.Box(new Rect(Screen.width/1.3f,Screen.height/14.5f, Screen.width/4.2f,Screen.height/1.2f ),"parameters", boxAutoShow);
			
			// Labels are drawn in white and values in gray, then the price in red at a larger
			// size.
			textDescription.normal.textColor = Color.white;
			textDescription.fontSize = Screen.width/50 ;
			
			GUI.Label(new Rect(Screen.width/1.27f, Screen.height/6, 200, 30), "power", textDescription);
			
			GUI.Label(new Rect(Screen.width/1.27f, Screen.height/4.5f, 200, 30), "torque", textDescription);
			
			GUI.Label(new Rect(Screen.width/1.27f, Screen.height/3.6f, 200, 30), "speed", textDescription);
			
			GUI.Label(new Rect(Screen.width/1.27f, Screen.height/3, 200, 30), "clutch", textDescription);
			
			GUI.Label(new Rect(Screen.width/1.27f, Screen.height/2.55f, 200, 30), "ppc", textDescription);
			
			
			
			
			textDescription.normal.textColor = Color.gray;
			
			GUI.Label(new Rect(Screen.width/1.1f, Screen.height/6, 200, 30), ""+power, textDescription);
			
			GUI.Label(new Rect(Screen.width/1.1f, Screen.height/4.5f, 200, 30), ""+torque, textDescription);
			
			GUI.Label(new Rect(Screen.width/1.1f, Screen.height/3.6f, 200, 30), ""+speed, textDescription);
			
			GUI.Label(new Rect(Screen.width/1.1f, Screen.height/3, 200, 30), ""+clutch, textDescription);
			
			GUI.Label(new Rect(Screen.width/1.1f, Screen.height/2.55f, 200, 30), ""+ppc, textDescription);
			
			
			
			textDescription.normal.textColor = Color.red;
			
			textDescription.fontSize = Screen.width/45 ;
			
			GUI.Label(new Rect(Screen.width/1.27f, Screen.height/2.2f, 200, 30), "price"+"\t\t"+priceCar[indexCar]+" $", textDescription);
			
			textDescription.normal.textColor = Color.white;
			textDescription.fontSize = Screen.width/70 ;
			GUI.Label(new Rect(Screen.width/1.27f, Screen.height/1.95f, 200, 30), "Technical level > 0.6", textDescription);
			
			
			// The buy button only appears for a car not yet owned.
			if(BuyCar == 0)
			{
				if(GUI.Button( new Rect(Screen.width/1.27f,Screen.height/1.6f, Screen.width/5, Screen.height/14 ),"buy", button))
				{
					click.Play();
					
					buyCar = true;
				}	
			}
			if(buyCar)
			{
				
				GUI.Box(new Rect( Screen.width/7,Screen.height/4, Screen.width/2, Screen.height/2.5f ),"Buy car for "+priceCar[indexCar]+" $ ?", buyBox);
				
				if(GUI.Button(new Rect(Screen.width/5,Screen.height/1.8f, Screen.width/6, Screen.height/16 ),"yes", button))
				{
					// If money or technical level is short, nothing happens and the dialog stays
					// open until no is pressed.
					if(BuyCar == 0 && playerMoney >= priceCar[indexCar] && indikatorUp  >= 0.6f )
					{
						
						click.Play();
						
						BuyCar = 1;
						PlayerPrefs.SetInt("BuyCar_" + indexCar.ToString(), BuyCar );
						
						playerMoney -=priceCar[indexCar];
						PlayerPrefs.SetInt("playerMoney", playerMoney);
						
						// Owning one more car raises the divisor of the technical level. For
						// example, 18 levels with one car give 1.0, but after a second car is
						// bought the same 18 give 0.5.
						boughtCar++;
						PlayerPrefs.SetInt("boughtCar", boughtCar ); //кол-во машин в гараже
						
						buyCar = false;

					}
					
				}	
				
				if(GUI.Button(new Rect(Screen.width/2.36f,Screen.height/1.8f, Screen.width/6, Screen.height/16 ),"no", button))
				{
					click.Play();
					
					buyCar = false;

				}
					
			}
			
			
			// Each close button clears all four flags, which sends the camera back to point 0.
			if(GUI.Button( new Rect(Screen.width/1.27f,Screen.height/1.4f, Screen.width/5, Screen.height/14 ),"close", button))
			{
				click.Play();
				
					autoShow = false;
					color = false;
					upgrades = false;
					wheels = false;
			}
			
			
		}
		
		
		if(color)
		{
			GUI.Box(new Rect(0, 0, Screen.width,Screen.height/14 ), "color", topPanel);
			
			GUI.Box(new Rect(Screen.width/1.3f,Screen.height/14.5f, Screen.width/4.2f,Screen.height/1.2f ),"color / wheels", boxAutoShow);
			
			// Color grid; it is hidden while the wheel sub-view is on.
			if(color && !wheels)
			{
				
				// A swatch only records idColor and opens the dialog. Update reloads BuyColors for
				// that swatch on the next frame, and that value decides whether the dialog offers
				// to buy or to apply.
				if(GUI.Button( new Rect(Screen.width/1.28f,Screen.height/6, Screen.width/14, Screen.height/9 ), "", colorCarTexture[0]))
				{
					
					click.Play();
					
					idColor = 0;
					buyColor = true;	

				}
				
				if(GUI.Button( new Rect(Screen.width/1.18f,Screen.height/4, Screen.width/14, Screen.height/9 ), "", colorCarTexture[1]))
				{
					
					click.Play();
					
					idColor = 1;
					buyColor = true;	

				}
				
				if(GUI.Button( new Rect(Screen.width/1.09f,Screen.height/6, Screen.width/14, Screen.height/9 ), "", colorCarTexture[2]))
				{
					
					click.Play();
					
					idColor = 2;
					buyColor = true;	

				}
				
				
				if(GUI.Button( new Rect(Screen.width/1.28f,Screen.height/3, Screen.width/14, Screen.height/9 ), "", colorCarTexture[3]))
				{
					
					click.Play();
					
					idColor = 3;
					buyColor = true;	

				}
				
				if(GUI.Button( new Rect(Screen.width/1.18f,Screen.height/2.4f, Screen.width/14, Screen.height/9 ), "", colorCarTexture[4]))
				{
					
					click.Play();
					
					idColor = 4;
					buyColor = true;	

				}
				
				if(GUI.Button( new Rect(Screen.width/1.09f,Screen.height/3, Screen.width/14, Screen.height/9 ), "", colorCarTexture[5]))
				{
					
					click.Play();
					
					idColor = 5;
					buyColor = true;	

				}
				
				
				if(buyColor)
				{
					
					// Unowned colors cost a flat 1000. Buying one also applies it by storing
					// idColor_<car>.
					if(BuyColors == 0)
					{
						GUI.Box(new Rect( Screen.width/7,Screen.height/4, Screen.width/2, Screen.height/2.5f ),"Buy color for "+  1000 +" $ ?", buyBox);
						
						if(GUI.Button(new Rect(Screen.width/5,Screen.height/1.8f, Screen.width/6, Screen.height/16 ),"yes", button))
						{
							// With less than 1000 the dialog stays open.
							if(playerMoney >= 1000)
							{
								click.Play();
								
								playerMoney -=1000;
								PlayerPrefs.SetInt("playerMoney", playerMoney);
								
								PlayerPrefs.SetInt("idColor_" + indexCar.ToString(), idColor );
								
								BuyColors = 1;
								PlayerPrefs.SetInt("BuyColors_" + idColor.ToString() + "_" + indexCar.ToString(), BuyColors );
								
								buyColor = false;
								
							}

						}	
		
					}
					else
					{
						
						// Owned colors are applied without charge by writing the choice to
						// idColor_<car>.
						GUI.Box(new Rect( Screen.width/7,Screen.height/4, Screen.width/2, Screen.height/2.5f ),"set this color?", buyBox);
						
						if(GUI.Button(new Rect(Screen.width/5,Screen.height/1.8f, Screen.width/6, Screen.height/16 ),"yes", button))
						{
							
								click.Play();
								
								PlayerPrefs.SetInt("idColor_" + indexCar.ToString(), idColor );

								buyColor = false;
								
						}				
					}
					
					
					
					if(GUI.Button(new Rect(Screen.width/2.36f,Screen.height/1.8f, Screen.width/6, Screen.height/16 ),"no", button))
					{
						click.Play();
						
						buyColor = false;

					}
				}
				
				
				// Price tags cover swatches 1 to 5 on this car while they are unowned; swatch 0
				// gets none because it is free.
				if(PlayerPrefs.GetInt("BuyColors_" + 1.ToString() + "_" + indexCar.ToString() ) == 0) 
				{
					GUI.Box(new Rect(Screen.width/1.175f,Screen.height/3.82f, Screen.width/16,Screen.height/13), "", blockPrice);
				}
				
				
				if(PlayerPrefs.GetInt("BuyColors_" + 2.ToString() + "_" + indexCar.ToString() ) == 0) 
				{
					
					GUI.Box(new Rect(Screen.width/1.085f,Screen.height/5.6f, Screen.width/16,Screen.height/13), "", blockPrice);
				}
				
				if(PlayerPrefs.GetInt("BuyColors_" + 3.ToString() + "_" + indexCar.ToString() ) == 0) 
				{
					
					GUI.Box(new Rect(Screen.width/1.273f,Screen.height/2.9f, Screen.width/16,Screen.height/13), "", blockPrice);
				}
				
				if(PlayerPrefs.GetInt("BuyColors_" + 4.ToString() + "_" + indexCar.ToString() ) == 0) 
				{
					
					GUI.Box(new Rect(Screen.width/1.175f,Screen.height/2.33f, Screen.width/16,Screen.height/13), "", blockPrice);
				}
				
				if(PlayerPrefs.GetInt("BuyColors_" + 5.ToString() + "_" + indexCar.ToString() ) == 0) 
				{
					
					GUI.Box(new Rect(Screen.width/1.085f,Screen.height/2.9f, Screen.width/16,Screen.height/13), "", blockPrice);
				}

			}
			// The wheel grid uses the same layout and flow as the colors, with keys
			// BuyWheel_<wheel>_<car> and idWhell_<car>.
			if(wheels)
			{
				
				
				if(GUI.Button( new Rect(Screen.width/1.28f,Screen.height/6, Screen.width/14, Screen.height/9 ), "", wheelTexture[0]))
				{
					
					click.Play();
					
					buyWheel = true;	
					
					idWhell = 0;

					
				}
				
				if(GUI.Button( new Rect(Screen.width/1.18f,Screen.height/4, Screen.width/14, Screen.height/9 ), "", wheelTexture[1]))
				{
					
					click.Play();
					
					buyWheel = true;
					
					idWhell = 1;

					
				}
				
				if(GUI.Button( new Rect(Screen.width/1.09f,Screen.height/6, Screen.width/14, Screen.height/9 ), "", wheelTexture[2]))
				{
					
					click.Play();
					
					buyWheel = true;
					
					idWhell = 2;

					
				}
				
				
				if(GUI.Button( new Rect(Screen.width/1.28f,Screen.height/3, Screen.width/14, Screen.height/9 ), "", wheelTexture[3]))
				{
					
					click.Play();
					
					buyWheel = true;
					
					idWhell = 3;

					
				}
				
				if(GUI.Button( new Rect(Screen.width/1.18f,Screen.height/2.4f, Screen.width/14, Screen.height/9 ), "", wheelTexture[4]))
				{
					
					click.Play();
					
					buyWheel = true;
					idWhell = 4;

					
				}
				
				if(GUI.Button( new Rect(Screen.width/1.09f,Screen.height/3, Screen.width/14, Screen.height/9 ), "", wheelTexture[5]))
				{
					
					click.Play();
					
					buyWheel = true;
					
					idWhell = 5;

					
				}
				
				
				
				if(buyWheel)
				{
					
					// BuyWheel comes from Update for the wheel picked on an earlier frame, as with
					// colors.
					if(BuyWheel == 0)
					{	
						
						GUI.Box(new Rect( Screen.width/7,Screen.height/4, Screen.width/2, Screen.height/2.5f ),"Buy wheel for "+  1000  +" $ ?", buyBox);
							
						if(GUI.Button(new Rect(Screen.width/5,Screen.height/1.8f, Screen.width/6, Screen.height/16 ),"yes", button))
						{
							if (playerMoney >= 1000)
							{
							
								click.Play();
								
								playerMoney -= 1000;
								PlayerPrefs.SetInt("playerMoney", playerMoney);
								
							
								PlayerPrefs.SetInt("idWhell_" + indexCar.ToString(), idWhell ); 
								
							
								BuyWheel = 1;
								PlayerPrefs.SetInt("BuyWheel_" + idWhell.ToString()+ "_" + indexCar.ToString() , BuyWheel );
			
							
								
								buyWheel = false;
								
							}	

						}
						
					}
					
					else
						
					{
						
						GUI.Box(new Rect( Screen.width/7,Screen.height/4, Screen.width/2, Screen.height/2.5f ),"set this wheel?", buyBox);
						
						if(GUI.Button(new Rect(Screen.width/5,Screen.height/1.8f, Screen.width/6, Screen.height/16 ),"yes", button))
						{
							click.Play();
								
							
							PlayerPrefs.SetInt("idWhell_" + indexCar.ToString(), idWhell ); 
							
							buyWheel = false;

					
							
						}	
					}

					if(GUI.Button(new Rect(Screen.width/2.36f,Screen.height/1.8f, Screen.width/6, Screen.height/16 ),"no", button))
					{
						click.Play();
						
						buyWheel = false;

					}
				}
				
				// Price tags for the unowned wheels 1 to 5 on this car.
				if(PlayerPrefs.GetInt("BuyWheel_" + 1.ToString()+ "_" + indexCar.ToString()) == 0 ) 
				{
					
					GUI.Box(new Rect(Screen.width/1.175f,Screen.height/3.82f, Screen.width/16,Screen.height/13), "", blockPrice);
				}
				
				
				if(PlayerPrefs.GetInt("BuyWheel_" + 2.ToString()+ "_" + indexCar.ToString()) == 0 ) 
				{
					
					GUI.Box(new Rect(Screen.width/1.085f,Screen.height/5.6f, Screen.width/16,Screen.height/13), "", blockPrice);
				}
				
				if(PlayerPrefs.GetInt("BuyWheel_" + 3.ToString()+ "_" + indexCar.ToString()) == 0 ) 
				{
					
					GUI.Box(new Rect(Screen.width/1.273f,Screen.height/2.9f, Screen.width/16,Screen.height/13), "", blockPrice);
				}
				
				if(PlayerPrefs.GetInt("BuyWheel_" + 4.ToString()+ "_" + indexCar.ToString()) == 0 ) 
				{
					
					GUI.Box(new Rect(Screen.width/1.175f,Screen.height/2.33f, Screen.width/16,Screen.height/13), "", blockPrice);
				}
				
				if(PlayerPrefs.GetInt("BuyWheel_" + 5.ToString()+ "_" + indexCar.ToString()) == 0 ) 
				{
					
					GUI.Box(new Rect(Screen.width/1.085f,Screen.height/2.9f, Screen.width/16,Screen.height/13), "", blockPrice);
				}

			}
			
			// One button toggles between the wheel and color sub-views, and its label names the
			// view it switches to.
			if(wheels == false)
			{
				if(GUI.Button(new Rect(Screen.width/1.27f,Screen.height/1.6f, Screen.width/5, Screen.height/14 ),"wheels", button))
				{
					click.Play();
					
					wheels = true;
				}
			}
			
			if(wheels)
			{
				if(GUI.Button(new Rect(Screen.width/1.27f,Screen.height/1.6f, Screen.width/5, Screen.height/14 ),"color", button))
				{
					click.Play();
					
					wheels = false;

				}
			
			}
			
			if(GUI.Button( new Rect(Screen.width/1.27f,Screen.height/1.4f, Screen.width/5, Screen.height/14 ),"close", button))
			{
				click.Play();
				
					autoShow = false;
					color = false;
					upgrades = false;
					wheels = false;
			}
			
		}
		
		
		// Upgrade panel: six invisible buttons over the element artwork select a kind, and the
		// labels show its level, price and effects.
		if(upgrades)
		{

		
			GUI.Box(new Rect(Screen.width/1.6f,Screen.height/30, Screen.width/2.4f,Screen.height/1.3f ),"", BoxUpgradesPhon);
			
			GUI.Box(new Rect(Screen.width/1.57f,Screen.height/14f, Screen.width/2.8f,Screen.height/2.5f ),"", elementsUpgrades);
			   
			GUI.Box(new Rect(0, 0, Screen.width,Screen.height/14 ), "upgrades", topPanel);
			

			
			// Top row selects kinds 0 to 2, bottom row kinds 3 to 5.
			if(GUI.Button( new Rect(Screen.width/1.57f,Screen.height/13f, Screen.width/9, Screen.height/5.5f ), "", clearButton))
			{
				
				click.Play();
				
				idUpgrades = 0;
				
			}
		
			
			if(GUI.Button( new Rect(Screen.width/1.32f,Screen.height/13f, Screen.width/9, Screen.height/5.5f ), "", clearButton))
			{
				
				click.Play();
				
				idUpgrades = 1;
				
			}
			
			if(GUI.Button( new Rect(Screen.width/1.14f,Screen.height/13f, Screen.width/9, Screen.height/5.5f ), "", clearButton))
			{
				
				click.Play();
				
				idUpgrades = 2;
				
			}
			

			if(GUI.Button( new Rect(Screen.width/1.57f,Screen.height/3.5f, Screen.width/9, Screen.height/5.5f ), "", clearButton))
			{
				
				click.Play();
				
				idUpgrades = 3;

				
			}
			
			
			if(GUI.Button( new Rect(Screen.width/1.32f,Screen.height/3.5f, Screen.width/9, Screen.height/5.5f ), "", clearButton))
			{
				
				click.Play();
				
				idUpgrades = 4;

				
			}

			if(GUI.Button( new Rect(Screen.width/1.14f,Screen.height/3.5f, Screen.width/9, Screen.height/5.5f ), "", clearButton))
			{
				
				click.Play();
				
				idUpgrades = 5;

				
			}

			Color descr = new Color(0.2f, 0.3f, 0.35f);
			
			textDescription.normal.textColor = descr;
			
			textDescription.fontSize = Screen.width/45;
			GUI.Label(new Rect(Screen.width/1.3f, Screen.height/1.99f, 100, 30), "" + discription1 + Up + " lvl", textDescription);
			
				textDescription.normal.textColor = descr;
			
			textDescription.fontSize = Screen.width/60;
			GUI.Label(new Rect(Screen.width/1.55f, Screen.height/1.5f, 100, 30), "price: " + priceUp + " $", textDescription);
			
			Color des = new Color(0.2f, 0.3f, 0.4f);
			textDescription.normal.textColor = des;
			
			textDescription.fontSize = Screen.width/70;
			GUI.Label(new Rect(Screen.width/1.55f, Screen.height/1.84f, 100, 30), "" + discription2, textDescription);
			
			textDescription.normal.textColor = descr;
			
			textDescription.fontSize = Screen.width/60;
			GUI.Label(new Rect(Screen.width/1.312f, Screen.height/1.75f, 100, 30), "Indicators", textDescription);
			
			textDescription.normal.textColor = des;
			
			textDescription.fontSize = Screen.width/70;
			GUI.Label(new Rect(Screen.width/1.5f, Screen.height/1.66f, 100, 30), "" + discription3, textDescription);
			GUI.Label(new Rect(Screen.width/1.5f, Screen.height/1.59f, 100, 30), "" + discription4, textDescription);
			
			Color green = new Color(0.1f, 0.6f, 0.1f);
			
			// The button style is tinted green for the buy, yes and no buttons and set back to
			// white after them, so the close button and the tabs draw white.
			button.normal.textColor = green;

			// Three levels per kind per car; at Up 3 the buy controls are not drawn.
			if(Up < 3)
			{
				if(GUI.Button(new Rect(Screen.width/1.55f,Screen.height/1.39f, Screen.width/5, Screen.height/14 ),"buy", button))
				{
					// Money is checked before the confirm dialog opens, and again at "yes" below,
					// since another kind with a higher price may be selected in between.
					if(playerMoney >= priceUp)
					{
						click.Play();
						
						buyUpgrades = true;
					}
				}	
				if(buyUpgrades)
				{
					GUI.Box(new Rect( Screen.width/10,Screen.height/4, Screen.width/2, Screen.height/2.5f ),"Buy upgrades for "+  priceUp  +" $ ?", buyBox);
					
					// The money check comes after GUI.Button, so the yes button is still drawn
					// when funds are short, and pressing it then does nothing.
					if(GUI.Button(new Rect(Screen.width/7,Screen.height/1.8f, Screen.width/6, Screen.height/16 ),"yes", button) && playerMoney >= priceUp)
					{
						click.Play();
						
						playerMoney -=priceUp;
						PlayerPrefs.SetInt("playerMoney", playerMoney);
						
						// Up is saved under Up_<car>_<kind>, the key Update reads, so the label
						// and price change on the next frame.
						Up++;
						
						PlayerPrefs.SetInt("Up_" + indexCar.ToString() + "_"+idUpgrades.ToString(), Up );
						
						upgradesLVL++;
						PlayerPrefs.SetInt("upgradesLVL", upgradesLVL );
						

					
						 // Kinds 0 to 3 feed the shared torque total.
						 if(idUpgrades <4)
						 {
							torqueSUM += 0.2f;
							PlayerPrefs.SetFloat("torqueSUM_" + indexCar.ToString(), torqueSUM );
							 
						 }
						

						
						if( idUpgrades == 4)
						{
							nitro ++; //4 аплгрейд = нитро
							
							PlayerPrefs.SetFloat("nitro_" + indexCar.ToString(), nitro );
						}
						
						if( idUpgrades == 5)
						{
							slowing ++;
							
							PlayerPrefs.SetFloat("slowing_" + indexCar.ToString(), slowing );
						}
						
						
						buyUpgrades = false;
						
						
						
					}
					
					if(GUI.Button(new Rect(Screen.width/2.6f,Screen.height/1.8f, Screen.width/6, Screen.height/16 ),"no", button))
					{
						click.Play();
						
						buyUpgrades = false;

					}
				}
			}
			
			button.normal.textColor = Color.white;
			
			if(GUI.Button( new Rect(Screen.width/1.16f,Screen.height/1.39f, Screen.width/ 8, Screen.height/14 ),"close", button))
			{
				click.Play();
				
					autoShow = false;
					color = false;
					upgrades = false;
					wheels = false;
			}
					
			
			
		}
		else
		{
			GUI.Box(new Rect(0, 0, Screen.width,Screen.height/14 ), "Garage", topPanel);

		}

		
		GUI.Box(new Rect(0, Screen.height/1.25f, Screen.width,Screen.height/5 ), "", downPanel);

		
		// A sound value of 0 shows the "on" button, and tapping it stores 1. A value of 1 shows
		// the "off" button, and tapping it stores 0. Update hands the stored value on to the
		// listener's volume.
		if(PlayerPrefs.GetInt("sound") == 0)
		{
			if(GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.005f, Screen.width/22, Screen.height/17 ), "", soundOn))
			{
					PlayerPrefs.SetInt("sound", 1);
			}
		}
		else
		{
			if(GUI.Button(new Rect(Screen.width*0.01f,Screen.height*0.005f, Screen.width/22, Screen.height/17 ), "", soundOff))
			{
				click.Play();
				
				PlayerPrefs.SetInt("sound", 0);
			}

		}
		
		// Opens a share page; the query is built from the three strings without further encoding.
		if(GUI.Button(new Rect(Screen.width/10, Screen.height*0.005f, Screen.width/26 , Screen.height/17 ), "", vk))
		{
			click.Play();
			Application.OpenURL("http://vk.com/share.php?url="+ApplicationLink+"&title="+Title+"&description="+Description);
		}
		
		if(GUI.Button(new Rect(Screen.width/6.5f, Screen.height*0.005f, Screen.width/26 , Screen.height/17 ), "", twitter))
		{
			click.Play();
			Application.OpenURL(Address +
			                    "?text=" + WWW.EscapeURL(textT)+
			                    "&url=" + WWW.EscapeURL(url)+
			                    "&lang=" + WWW.EscapeURL(lang));
		}
		
		
		
		
		// Bar widths come from Update; the boxes drawn after them carry the numeric labels.
		GUI.Box(new Rect(Screen.width/1.76f, Screen.height/1.19f, technicalLVL, Screen.height/18 ), "", fonIndikator);
		GUI.Box(new Rect(Screen.width/1.76f, Screen.height/1.065f, indikatorPlayerLVL, Screen.height/18 ), "", fonIndikator);
		
		// Shown to one decimal: 0.611 becomes 6.11, rounds to 6 and is shown as 0.6.
		GUI.Box(new Rect(Screen.width/1.795f, Screen.height/1.195f, Screen.width/4.0f, Screen.height/16 ), "- "+ Mathf.Round(indikatorUp*10)/10.0f+" -" , indikator );
		GUI.Box(new Rect(Screen.width/1.795f, Screen.height/1.07f, Screen.width/4.0f, Screen.height/16 ), "- "+ Mathf.Round(playerLVL)+" -" , indikator );
		
		GUI.Label(new Rect(Screen.width/1.67f, Screen.height/1.23f, 100, 30), "technical level", textDesc);
		GUI.Label(new Rect(Screen.width/1.63f, Screen.height/1.098f, 100, 30), "player level", textDesc);
		
		
		
		GUI.Box(new Rect(Screen.width*0.01f, Screen.height/1.515f, powerIndikator, Screen.height/27 ), "", fonIndikator1);
		GUI.Box(new Rect(Screen.width*0.01f, Screen.height/1.41f, torqueIndikator, Screen.height/27 ), "", fonIndikator1);
		GUI.Box(new Rect(Screen.width*0.01f, Screen.height/1.32f, speedIndikator, Screen.height/27 ), "", fonIndikator1);
		
		GUI.Box(new Rect(Screen.width*0.01f, Screen.height/1.515f, Screen.width/5, Screen.height/25), "Power : "+power, indicatorPolosa );
		GUI.Box(new Rect(Screen.width*0.01f, Screen.height/1.41f, Screen.width/5, Screen.height/25), "Torque : "+torque, indicatorPolosa );
		GUI.Box(new Rect(Screen.width*0.01f, Screen.height/1.32f, Screen.width/5, Screen.height/25), "Speed : "+speed, indicatorPolosa );
		

		
		// Lock image over an unowned car, except in the car show where the buy button is.
		if(BuyCar == 0 && autoShow == false)
		{
			GUI.Box(new Rect(Screen.width/2.6f ,Screen.height/3.5f, Screen.width/5, Screen.height/2.6f ),"", lockCar);
		}

		// The first tab always opens the car show. The other three need an owned car; GUI.Button
		// is evaluated before the ownership check, so those buttons are still drawn and take
		// clicks but do nothing.
		if(GUI.Button( new Rect(0,Screen.height/1.25f, Screen.width/(5.5f),Screen.height/(5.2f) ), "", clearButton))
		{
			click.Play();
			
			autoShow = true;
			color = false;
			upgrades = false;
			wheels = false;
		}
		
		if(GUI.Button( new Rect(Screen.width/(5.5f),Screen.height/1.25f, Screen.width/(5.5f),Screen.height/(5.2f) ), "", clearButton) && BuyCar == 1)
		{
			click.Play();
			
			color = true;
			autoShow = false;
			upgrades = false;
			wheels = false;
		}
		
		if(GUI.Button( new Rect(Screen.width/2.8f,Screen.height/1.25f, Screen.width/(5.5f),Screen.height/(5.2f) ), "", clearButton) && BuyCar == 1)
		{
			click.Play();
			
			upgrades = true;
			autoShow = false;
			color = false;
			wheels = false;
		}
		
		if(GUI.Button( new Rect(Screen.width/(1.21f),Screen.height/1.25f, Screen.width/(5.5f),Screen.height/(5.2f) ), "", clearButton)  && BuyCar == 1)
		{
			click.Play();
			
			// Leaves the garage for the map selection scene, only with an owned car.
			Application.LoadLevel("selectMap");
		}
			
			
			
			
		
		// In the car show the right arrow sits left of the parameters box. Both arrows wrap: with
		// 10 cars, right from 9 gives 0 and left from 0 gives 9.
		if(autoShow)
		{
			if(GUI.Button( new Rect(Screen.width/1.385f,Screen.height/3, Screen.width/24, Screen.height/4 ), "", selectCarR))
			{
				click.Play();
				
				if (indexCar < car.Length-1)
				{
					indexCar++;
				}
				else
				{
					indexCar = 0;
				}
				
				PlayerPrefs.SetInt("indexCar", indexCar);
				
				
			}
			
			if(GUI.Button( new Rect(10,Screen.height/3, Screen.width/24, Screen.height/4 ), "", selectCarL))
			{
				click.Play();
				
				if (indexCar > 0)
				{
					indexCar--;
				}
				else
				{
					indexCar = car.Length-1;
				}
				
				PlayerPrefs.SetInt("indexCar", indexCar);
				
				
			}
			
			
			
		}
		
		// The same arrows in the plain garage view, with the right one at the screen edge.
		if(autoShow == false && color == false && upgrades == false )
		{
			
			if(GUI.Button( new Rect(Screen.width/1.053f,Screen.height/3, Screen.width/24, Screen.height/4 ), "", selectCarR))
			{
				click.Play();
				
				if (indexCar < car.Length-1)
				{
					indexCar++;
				}
				else
				{
					indexCar = 0;
				}
				
				PlayerPrefs.SetInt("indexCar", indexCar);
				
				
			}
			
			if(GUI.Button( new Rect(10,Screen.height/3, Screen.width/24, Screen.height/4 ), "", selectCarL))
			{
				click.Play();
				
				if (indexCar > 0)
				{
					indexCar--;
				}
				else
				{
					indexCar = car.Length-1;
				}
				
				PlayerPrefs.SetInt("indexCar", indexCar);
				
				
			}
		}
		
		
		
		
		// textMoney is used at two sizes: the larger one for the money amount, the smaller one for
		// the button below it.
		textMoney.fontSize = Screen.width/35;
		
		GUI.Label(new Rect(Screen.width/1.15f, Screen.height*0.05f , 10, 10), playerMoney+ " $", textMoney);
		
			
		textMoney.fontSize = Screen.width/50;
		
		// Opens a store page in the browser.
		if(GUI.Button( new Rect(Screen.width/1.25f,Screen.height*0.03f, Screen.width/10, Screen.height/10 ), "More Games", textMoney))
		{
			
			Application.OpenURL("https://play.google.com/store/apps/developer?id=NorriNix+Games");
		}
	}
	
	
}
