using System;
using UnityEngine;


public class VehicleControl : MonoBehaviour {
	[HideInInspector]	
	public int currentGear = 1;   
    public float suspensionDistance = 0.2f; // Distance between the body and wheels
    public float springs = 1000; // Force of suspension springs
    public float dampers = 2; // How much to damp bounce
    public bool AutomaticWheelRadius = true; // Calculate wheel radius automatically from the mesh
    public float wheelRadius = 0.25f;
    public float torque = 100; // Engine torque
    public float brakeTorque = 2000; // How strong should brakes be
    public float wheelWeight = 3; // Mass of the wheel
    public Vector3 shiftCentre = new Vector3(0, -0.25f, 0); // Shifting vehicle's centre of mass
    public float maxSteerAngle = 30; // Steering angle at max speed
    public float shiftDownRPM = 1500; // At what RPM should engine shift a gear down		
    public float shiftUpRPM = 2500; // How high will engine RPM go before shifting a gear up
    public float idleRPM = 500; // Engine's idle RPM
	public float stiffness = 0.1f; // How stiff should tires be
    /// <summary>
    /// Indexed by currentGear, so index 0 is reverse and gears.Length - 1 is the top gear ShiftUp
    /// will reach. The ratio scales both the engine RPM read from the wheels and the torque sent
    /// back to them.
    /// </summary>
    public float[] gears = new float[] { -10, // Reverse
                                          9, // Neutral (should be first forward gear)
                                          6, // First
                                         4.5f,
                                           3, 
                                         2.5f // Top gear
                                                };
	
	public bool human = true; // Is this car human controlled (turn off for AI)
    public bool automatic = true; // Should the car automatically shift gears
    public int idCar;
    public bool showNormalGizmos = false;

    public GameObject checkForActive;

	
	// Sorry for using arrays here, but WheelData class should be declared before using it as a type for variable
	// And it's impossible to retrieve array from inspector
	public Transform[] wheelPart_1 = new Transform[4];
	public Transform[] wheelPart_2 = new Transform[4];
	public Transform[] wheelPart_3 = new Transform[4];
	public Transform[] wheelPart_4 = new Transform[4];
	public Transform[] wheelPart_5 = new Transform[4];
	public Transform[] wheelPart_6 = new Transform[4];

    public Transform[] BotWheel = new Transform[4];


    public AudioClip brakeSound;
	public GameObject brakeParticle; // Skidmark particles
	public AudioSource switchGear;
	private float steer;  
	private float accel; 
	private bool brake;
    public JWheelDrive wheelDrive;
	private float shiftDelay = 0;
	private AudioSource audioSource;

	// Wheel data. Not really necessary to keep it in a separate class, except to make code cleaner
	// And to avoid having too many arrays
	class WheelData {
		public Transform transform; // The wheel mesh
		public GameObject go; // Wheel collider
		public WheelCollider col; // Collider object
		public Vector3 startPos; // Starting local position
		public float rotation; // Accumulated mesh rotation
		public float maxSteer; // Maximal available steering
		public bool motor; // Is this wheel driven by engine?
        public float curY;
	}
	
	// Useful to expose to HUD
	[HideInInspector]	
	public float motorRPM;
	[HideInInspector]
	public float speed;
    /// <summary>
    /// Bot shift stage, not an index into gears. It starts at 0 and goes 0, 2, 3, 4, 5, so 1 is
    /// never used.
    /// </summary>
    private int currentGearBot; // current gear
	private float wantedRPM; // For acceleration without shifting gears
	private float curRotation; // For steering wheels without rotating the entire object

    GameObject[] Particle = new GameObject[4];
	
	/// <summary>
	/// Divides tyre stiffness in FixedUpdate, taken as at least 1, so a larger value gives looser
	/// tyres. Values above 3 also switch on smoke on the rear wheels.
	/// </summary>
	private float brackF; // For braking stuff
	WheelData[] wheels; // Array with wheels data
	
	float torqueSUM;

    // Engine efficiency by RPM, one entry per efficiencyTableStep
    private float[] efficiencyTable = new float[] { 0.6f, 0.65f, 0.7f, 0.75f, 0.8f, 0.85f, 0.9f, 1.0f, 1.0f, 0.95f, 0.8f, 0.7f, 0.6f, 0.5f, 0.45f, 0.4f, 0.36f, 0.33f, 0.3f, 0.2f, 0.1f, 0.05f };
    /// <summary>
    /// With 22 entries at 250 RPM each, the table covers 0 to 5499 RPM.
    /// </summary>
    private float efficiencyTableStep = 250.0f;

    /// <summary>
    /// These statics are shared by every car. Each instance's Start zeroes them, so a bot's Start
    /// also clears the player's counts.
    /// </summary>
    public static int GoodsSwitchingGUI; // for displaying in the middle of the screen how successful it was
    public static int ExcellentSwitchingGUI; // for displaying in the middle of the screen how successful it was
    public static int BatSwitchingGUI; // for displaying in the middle of the screen how successful it was
    public static int GoodsSwitching; // the count effectively gear changes
    public static int ExcellentSwitching; // the count effectively gear changes to the center of frame lines


    private int upgradesLVL;
    private int idWhell;

    // Automatically set up wheel data
    // params:
    //  - GameObject wheel: wheel to be set up
    // returns: filled WheelData structure
    WheelData SetWheelParams(Transform wheel, float maxSteer, bool motor, float curY) {
        if (!wheel) {
			throw new Exception ("wheel not connected to script!");
		}
		WheelData wd = new WheelData ();
		GameObject wheelCol = new GameObject ("WheelCollider");

		// The collider is a child of the car at the wheel's position and uses the car's rotation,
		// so startPos is local to the car.
		wheelCol.transform.parent = this.transform;
		wheelCol.transform.position = wheel.position;
		wheelCol.transform.eulerAngles = this.transform.eulerAngles;

        // The curY argument is replaced here by the mesh's own local height.
        curY = wheel.transform.localPosition.y;
		// A temporary collider goes on the mesh object only so its radius can be copied. Destroy
		// is deferred, and with AutomaticWheelRadius off, Start overwrites the radius anyway.
		wheel.transform.gameObject.AddComponent<WheelCollider> ();
        WheelCollider col = (WheelCollider)wheelCol.AddComponent(typeof(WheelCollider));
		col.transform.localScale = wheel.transform.localScale;
		col.radius = wheel.transform.GetComponent<WheelCollider> ().radius;
		UnityEngine.Object.Destroy (wheel.transform.GetComponent<WheelCollider> ());
		col.motorTorque = 0.0f;
		wd.transform = wheel;
        wd.curY = curY;
        wd.go = wheelCol;
		wd.col = col;
		wd.startPos = wheelCol.transform.localPosition;
		wd.maxSteer = maxSteer;
		wd.motor = motor;

		return wd;
	}
    
    // use this for initialization
    void Start() {
 
        // Keys are per car. A missing key reads as 0, which selects wheelPart_1 and adds no
        // torque.
        idWhell = PlayerPrefs.GetInt("idWhell_" + idCar);
        torqueSUM = PlayerPrefs.GetFloat("torqueSUM_" + idCar);
        upgradesLVL = PlayerPrefs.GetInt("upgradesLVL");


		wheels = new WheelData[4];
		
        // Reset factors switching
        GoodsSwitching = 0;
        ExcellentSwitching = 0;
        GoodsSwitchingGUI = 0;
        ExcellentSwitchingGUI = 0;
        BatSwitchingGUI = 0;

        bool steering = (wheelDrive == JWheelDrive.Front || wheelDrive == JWheelDrive.All);
		bool driving = (wheelDrive == JWheelDrive.Back || wheelDrive == JWheelDrive.All);

        if (human == true)
        {
            // An idWhell outside 0 to 5 leaves wheels null, and the setup loop below then throws.
            if (idWhell == 0)
            {
                wheels[0] = SetWheelParams(wheelPart_1[0], maxSteerAngle, steering, wheelPart_1[0].localPosition.y);
                wheels[1] = SetWheelParams(wheelPart_1[1], maxSteerAngle, steering, wheelPart_1[1].localPosition.y);
                // Parts 3 and 2 are swapped into slots 2 and 3. Slots 2 and 3 are the ones the
                // handbrake and rear smoke test for, and the Particle slots follow this order.
                wheels[2] = SetWheelParams(wheelPart_1[3], 0, driving, wheelPart_1[3].localPosition.y);
                wheels[3] = SetWheelParams(wheelPart_1[2], 0, driving, wheelPart_1[2].localPosition.y);
            }

            if (idWhell == 1)
            {
                wheels[0] = SetWheelParams(wheelPart_2[0], maxSteerAngle, steering, wheelPart_2[0].localPosition.y);
                wheels[1] = SetWheelParams(wheelPart_2[1], maxSteerAngle, steering, wheelPart_2[1].localPosition.y);
                wheels[2] = SetWheelParams(wheelPart_2[3], 0, driving, wheelPart_2[3].localPosition.y);
                wheels[3] = SetWheelParams(wheelPart_2[2], 0, driving, wheelPart_2[2].localPosition.y);
            }

            if (idWhell == 2)
            {
                wheels[0] = SetWheelParams(wheelPart_3[0], maxSteerAngle, steering, wheelPart_3[0].localPosition.y);
                wheels[1] = SetWheelParams(wheelPart_3[1], maxSteerAngle, steering, wheelPart_3[1].localPosition.y);
                wheels[2] = SetWheelParams(wheelPart_3[3], 0, driving, wheelPart_3[3].localPosition.y);
                wheels[3] = SetWheelParams(wheelPart_3[2], 0, driving, wheelPart_3[2].localPosition.y);
            }

            if (idWhell == 3)
            {
                wheels[0] = SetWheelParams(wheelPart_4[0], maxSteerAngle, steering, wheelPart_4[0].localPosition.y);
                wheels[1] = SetWheelParams(wheelPart_4[1], maxSteerAngle, steering, wheelPart_4[1].localPosition.y);
                wheels[2] = SetWheelParams(wheelPart_4[3], 0, driving, wheelPart_4[3].localPosition.y);
                wheels[3] = SetWheelParams(wheelPart_4[2], 0, driving, wheelPart_4[2].localPosition.y);
            }

            if (idWhell == 4)
            {
                wheels[0] = SetWheelParams(wheelPart_5[0], maxSteerAngle, steering, wheelPart_5[0].localPosition.y);
                wheels[1] = SetWheelParams(wheelPart_5[1], maxSteerAngle, steering, wheelPart_5[1].localPosition.y);
                wheels[2] = SetWheelParams(wheelPart_5[3], 0, driving, wheelPart_5[3].localPosition.y);
                wheels[3] = SetWheelParams(wheelPart_5[2], 0, driving, wheelPart_5[2].localPosition.y);
            }

            if (idWhell == 5)
            {
                wheels[0] = SetWheelParams(wheelPart_6[0], maxSteerAngle, steering, wheelPart_6[0].localPosition.y);
                wheels[1] = SetWheelParams(wheelPart_6[1], maxSteerAngle, steering, wheelPart_6[1].localPosition.y);
                wheels[2] = SetWheelParams(wheelPart_6[3], 0, driving, wheelPart_6[3].localPosition.y);
                wheels[3] = SetWheelParams(wheelPart_6[2], 0, driving, wheelPart_6[2].localPosition.y);
            }

            // For example, idCar 2 with torqueSUM 5 gives 20 + 5 + 5 = 30.
            torque = 20 + (idCar * 2.5f) + torqueSUM;
        }
        else
        {
            wheels[0] = SetWheelParams(BotWheel[0], maxSteerAngle, steering, BotWheel[0].localPosition.y);
            wheels[1] = SetWheelParams(BotWheel[1], maxSteerAngle, steering, BotWheel[1].localPosition.y);
            wheels[2] = SetWheelParams(BotWheel[3], 0, driving, BotWheel[3].localPosition.y);
            wheels[3] = SetWheelParams(BotWheel[2], 0, driving, BotWheel[2].localPosition.y);

            // params of speed up the bot
            if (PlayerPrefs.GetInt("Track") < 7)
            {
                // This is integer division, so track 5 gives 24 + 2 = 26. In the other bands,
                // track 10 gives 24 + 10 / 1.9 ≈ 29.26. Tracks of 49 or more keep the inspector
                // torque.
                torque = 24 + (PlayerPrefs.GetInt("Track") / 2);
            }
            if (PlayerPrefs.GetInt("Track") > 6 && PlayerPrefs.GetInt("Track") < 13)
            {
                torque = 24 + (PlayerPrefs.GetInt("Track") / 1.9f);
            }
            if (PlayerPrefs.GetInt("Track") > 12 && PlayerPrefs.GetInt("Track") < 19)
            {
                torque = 24 + (PlayerPrefs.GetInt("Track") / 1.75f);
            }
            if (PlayerPrefs.GetInt("Track") > 18 && PlayerPrefs.GetInt("Track") < 25)
            {
                torque = 24 + (PlayerPrefs.GetInt("Track") / 1.6f);
            }
            if (PlayerPrefs.GetInt("Track") > 24 && PlayerPrefs.GetInt("Track") < 31)
            {
                torque = 24 + (PlayerPrefs.GetInt("Track") / 1.45f);
            }
            if (PlayerPrefs.GetInt("Track") > 30 && PlayerPrefs.GetInt("Track") < 37)
            {
                torque = 24 + (PlayerPrefs.GetInt("Track") / 1.3f);
            }
            if (PlayerPrefs.GetInt("Track") > 36 && PlayerPrefs.GetInt("Track") < 43)
            {
                torque = 24 + (PlayerPrefs.GetInt("Track") / 1.15f);
            }
            if (PlayerPrefs.GetInt("Track") > 42 && PlayerPrefs.GetInt("Track") < 49)
            {
                torque = 24 + (PlayerPrefs.GetInt("Track") / 1.1f);
            }
        }

        foreach (WheelData wd in wheels) {
            WheelCollider col = wd.col;
            col.suspensionDistance = suspensionDistance; // distance (choose a value gerater then the wheel size)

            JointSpring js = col.suspensionSpring;
            js.spring = springs; // force how hard the suspension pulls the wheel down, default 35000
            js.damper = dampers; // force how fast the suspension retracts the wheel, default 4500
            col.suspensionSpring = js;

            // With the automatic option on, the radius copied from the mesh in SetWheelParams
            // stays.
            if (!AutomaticWheelRadius) {
                col.radius = wheelRadius;
            }
            col.mass = wheelWeight;

            WheelFrictionCurve wfc = col.forwardFriction;
            wfc.asymptoteValue = 5000.0f;
            wfc.extremumSlip = 2.0f;
            wfc.asymptoteSlip = 20.0f;
            wfc.stiffness = stiffness;
            col.forwardFriction = wfc;

            wfc = col.sidewaysFriction;
            wfc.asymptoteValue = 7500.0f;
            wfc.asymptoteSlip = 2.0f;
            wfc.stiffness = stiffness; // decrease this value to smooth sliding (0.9f)
            col.sidewaysFriction = wfc;
        }
        // Find attached audio source (engine noise)
        audioSource = (AudioSource)GetComponent(typeof(AudioSource));
        if (audioSource == null)
        {
            Debug.Log("No audio source, add one to the car with looping engine noise (but can be turned off");
        }
    }

    
    // Update is called once per frame
    void Update() {        
        speed = rigidbody.velocity.magnitude * 3.6f; // Speed in km/h from m/s

		// Disable all rotations except one around Y axis
		transform.rotation = Quaternion.Euler(transform.rotation.eulerAngles.x, 90, transform.rotation.eulerAngles.z);

        // control for only in the Z
        if(human == true)
        {
            // Fixes each car to its own lane depth every frame, overriding whatever physics did to
            // z.
            transform.position = new Vector3(transform.position.x, transform.position.y, -38);
        }
        else
            transform.position = new Vector3(transform.position.x, transform.position.y, -30);


        // bot AI
        if (human == false)
        {
            accel = 1f;

            // Each upshift permanently raises torque by speed / (new gear - 1). Leaving gear 2 at
            // 30 km/h, for example, adds 30 / 2 = 15.
            if (motorRPM > 4500 && currentGearBot == 0 && speed > 15f)
            {
                ShiftUp();
                torque = torque + (speed / (currentGear - 1));
                currentGearBot = 2;
            }
            if (motorRPM > 4470 && currentGearBot == 2 && speed > 25f)
            {
                ShiftUp();
                torque = torque + (speed / (currentGear - 1));
                currentGearBot = 3;
            }
            if (motorRPM > 4300 && currentGearBot == 3 && speed > 50f)
            {
                ShiftUp();
                torque = torque + (speed / (currentGear - 1));
                currentGearBot = 4;
            }
            if (motorRPM > 3800 && currentGearBot == 4 && speed > 95f)
            {
                ShiftUp();
                torque = torque + (speed / (currentGear - 1));
                currentGearBot = 5;
            }
        }

        // player
        if (human == true)
        {
            // Nitro
            if (VehicleGUI.nitroB == true)
            {
                // Nitro raises accel to 5, which lifts the wantedRPM target and pushes the centre
                // of mass further back.
                accel = 5f;
            }
            else
            {
                accel = 1f;
            }

            // Press-Switching
            if (VehicleGUI.gearstUP == true)
            {

                // center frame for one gear (red colored)
                if (motorRPM > 4500 && motorRPM < 4575 && currentGear == 1)
                {
                    ExcellentSwitching++;
                    ExcellentSwitchingGUI = 1;
                }

                if (motorRPM > 4500 && motorRPM < 4575 && currentGear == 2)
                {
                    ExcellentSwitching++;
                    ExcellentSwitchingGUI = 1;
                }

                if (motorRPM > 4400 && motorRPM < 4475 && currentGear == 3)
                {
                    ExcellentSwitching++;
                    ExcellentSwitchingGUI = 1;
                }

                if (motorRPM > 3800 && motorRPM < 3875 && currentGear == 4)
                {
                    ExcellentSwitching++;
                    ExcellentSwitchingGUI = 1;
                }


                // center frame for one gear (green colored)
                if (motorRPM > 4575 && motorRPM < 4650 && currentGear == 1)
                {
                    GoodsSwitching++;
                    GoodsSwitchingGUI = 1;
                }

                if (motorRPM > 4575 && motorRPM < 4650 && currentGear == 2)
                {
                    GoodsSwitching++;
                    GoodsSwitchingGUI = 1;
                }

                if (motorRPM > 4475 && motorRPM < 4550 && currentGear == 3)
                {
                    GoodsSwitching++;
                    GoodsSwitchingGUI = 1;
                }

                if (motorRPM > 3875 && motorRPM < 3950 && currentGear == 4)
                {
                    GoodsSwitching++;
                    GoodsSwitchingGUI = 1;
                }

                // Scoring reads currentGear before ShiftUp increments it, so this order must stay.
                // Clearing the flag makes one press give one shift.
                VehicleGUI.gearstUP = false;
                // In top gear ShiftUp refuses and returns false, so no torque is added.
                if (ShiftUp())
                    torque = torque + (speed / (currentGear - 1));
            }
    
        }
	}
	
	// Adjust transmission gear and engine sound pitch, etc
	public bool ShiftUp() {
        float _time = Time.timeSinceLevelLoad;

        if (currentGear < gears.Length - 1) 
		{
			if(!switchGear.isPlaying)
				switchGear.audio.Play();

			currentGear++;
            // An upshift blocks ShiftDown for 1 s, while a downshift blocks it for only 0.1 s.
            // ShiftUp itself never checks the delay.
            shiftDelay = _time + 1;
            return true;
		}
		return false;
	}
    public void ShiftDown()
    {
        float _time = Time.timeSinceLevelLoad;

        if (_time < shiftDelay)
            return;

        if (currentGear > 0)
        {
            if (!switchGear.isPlaying)
                switchGear.audio.Play();

            currentGear--;
            shiftDelay = _time + 0.1f;
        }
    }
	
	// Physics update happens here
	void FixedUpdate () {
		float delta = Time.fixedDeltaTime;

        rigidbody.centerOfMass = shiftCentre;

        if(human == true)
        {
            // Automatic shifting applies only to the player. Bots shift through their own RPM and
            // speed thresholds in Update.
            if (automatic && currentGear == 1 && accel < 0)
            {
                if (speed < 5)
                    ShiftDown();
            }
            else
                if (automatic && currentGear == 0 && accel > 0)
                {
                    if (speed < 5)
                        ShiftUp();
                }
                else
                    if (automatic && motorRPM > shiftUpRPM && accel > 0 && !brake)
                        ShiftUp();
                    else
                        if (automatic && motorRPM < shiftDownRPM && currentGear > 1)
                            ShiftDown();

            if (currentGear == 0)
            {
                shiftCentre.z = -accel / 3;

                // With gears[0] = -10 the threshold is 100 km/h, so below that speed accel is
                // negated while in reverse.
                if (speed < gears[0] * -10)
                    accel = -accel;
            }
            else
            {
                shiftCentre.z = -(accel / currentGear) / 2;
            }
        }

        shiftCentre.x = -Mathf.Clamp(steer * (speed / 100), -0.1f, 0.1f);



        // Smooth torque
        wantedRPM = 5500 * accel * 0.1f + wantedRPM * 0.9f;
		
		float rpm = 0;
		int motorizedWheels = 0;
		bool floored = false;

        int a = 0; // Instantiate Particle

        foreach (WheelData wd in wheels) {
			WheelCollider col = wd.col;

			if (wd.motor) {
				// This wheel is attached to engine, so register it for torque distribution
				if (brake && currentGear < 2) {
					// While braking in gear 0 or 1, each driven wheel reports accel × idleRPM.
					// That averages to 500 RPM, which drives motorRPM toward 500 × 9 = 4500 in
					// gear 1.
					rpm += accel * idleRPM; // this car is braking!

                    // Makes the centre of mass swing between -0.5 and 0.5, faster as accel rises.
                    if (rpm > 1)
                        shiftCentre.z = Mathf.PingPong(Time.time * (accel * 10), 1) - 0.5f; // Tire smoke
                    else
                        shiftCentre.z = 0;
				} else {
					rpm += col.rpm;
				}
				
				++motorizedWheels;
			}
			
			if (brake || accel < 0) {
				// Negative accel brakes every wheel, but the handbrake only brakes slots 2 and 3.
				if (accel < 0 || (brake && (wd == wheels [2] || wd == wheels [3]))) {
                        if (brake && accel > 0)
                            brackF = Mathf.Lerp(brackF, 10, accel * Time.deltaTime);
                        else
                            brackF = Mathf.Lerp(brackF, 5, 0.2f * Time.deltaTime);
					wantedRPM = 0;	
					col.brakeTorque = brakeTorque;
					wd.rotation = curRotation;			// Locking the current wheel angle
				}
			} else {
                    if (accel == 0)
                        col.brakeTorque = 200; // Engine drag
                    else
                        col.brakeTorque = 1.0f;

                if (speed > 1)
                {
                        if (speed > 20)
                            brackF = Mathf.Lerp(brackF, 1, 0.01f); // Closer to the track
                        else
                            brackF = Mathf.Lerp(brackF, 3, 0.01f);
                }
                else
                {
                        brackF = Mathf.Lerp(brackF, 0, 0.01f);
                }

				curRotation = wd.rotation;			// Using it to update wheel angles when player is braking
			}
		
			// Controlling wheel slip through wheel collider properties. Could be done better, I guess.
			WheelFrictionCurve wfr = col.forwardFriction;
			wfr.asymptoteValue = 5000.0f;
			wfr.extremumSlip = 2.0f;
			wfr.asymptoteSlip = 20.0f;
            // Rewritten every step, replacing the values set in Start. For example, 0.1 / 3 ≈
            // 0.033 and 0.1 / 1 = 0.1.
            wfr.stiffness = (stiffness / Mathf.Max(brackF, 1)); // Smooth out the ride on slopes
			col.forwardFriction = wfr;
			
			wfr = col.sidewaysFriction;
            wfr.stiffness = (stiffness / Mathf.Max(brackF, 1)); // Smooth out the ride on slopes
			col.sidewaysFriction = wfr;

            // Keeping track of it's rotation
            wd.rotation = Mathf.Repeat(wd.rotation + delta * col.rpm * 360.0f / 60.0f, 360.0f);
            wd.transform.localRotation = Quaternion.Euler(wd.rotation, col.steerAngle, 0);

			// Position
			Vector3 pos = wd.transform.localPosition;
			
			WheelHit hit;			
			if (col.GetGroundHit(out hit)) 
			{
                if (brakeParticle)
                {
                    // Add skidmark particles to the car
                    if (Particle[a] == null)
                    {
                        // instantiate
                        Particle[a] = Instantiate(brakeParticle, wd.transform.position, Quaternion.identity) as GameObject;
                        Particle[a].name = "WheelParticle"; 
                        Particle[a].transform.parent = this.transform;
                        // The later audio calls rely on this AudioSource.
                        Particle[a].AddComponent<AudioSource>().clip = brakeSound;
                    }

                    // Emit
                    ParticleEmitter emitter = Particle[a].GetComponent<ParticleEmitter>();

                    if ((brake || brackF > 3 || accel < 0) && speed > 10)
                    {
                            if (accel < 0 || ((brake || brackF > 3) && (wd == wheels[2] || wd == wheels[3])))
                            {
                                if (!Particle[a].audio.isPlaying)
                                    Particle[a].audio.Play();

                                emitter.emit = true;
                                // Reaches full volume at 25 km/h.
                                Particle[a].audio.volume = Mathf.Clamp(speed / 25, 0, 1);
                            }
                    }
                    else
                    {
                        emitter.emit = false;
                        Particle[a].audio.volume = Mathf.Lerp(Particle[a].audio.volume, 0, 0.1f);
                    }
                }
				// Places the mesh one radius above the contact point. The clamp keeps it between
				// -10 and its modelled rest height curY.
				pos.y -= Vector3.Dot(wd.transform.position - hit.point, Vector3.up / transform.lossyScale.x) - col.radius;
				pos.y = Mathf.Clamp(pos.y, -10, wd.curY);
				// If at least one wheel is grounded, the vehicle is grounded
				floored = floored || wd.motor;
			}
			else
			{
                if (Particle[a] != null)
                {
                    ParticleEmitter emitter = Particle[a].GetComponent<ParticleEmitter>();
                    emitter.emit = false;
                }

                // In the air
                pos.y = wd.startPos.y - suspensionDistance;
			}

            // Particle counter
            a = a + 1;

			wd.transform.localPosition = pos;
		}
		
		// Average rpm
		if (motorizedWheels > 1)
			rpm = rpm / motorizedWheels;


        // Each step moves motorRPM 5% toward |average wheel rpm × ratio|. For example, 500 rpm in
        // gear 2 (ratio 6) gives a target of 3000.
        motorRPM = 0.95f * motorRPM + 0.05f * Mathf.Abs(rpm * gears[currentGear]);
		
		// Anything above 5500 drops to 5200, which indexes entry 20 (0.1).
		if (motorRPM > 5500)
			motorRPM = 5200;

		// For example, 1800 / 250 = 7, which gives efficiency 1.0.
		int index = (int)(motorRPM / efficiencyTableStep);
		if(index >= efficiencyTable.Length) {
			index = efficiencyTable.Length - 1;
		}
		if(index < 0) {
			index = 0;
		}

		// The reverse ratio is negative, so the torque is negative in gear 0.
		float newTorque = torque * gears [currentGear] * efficiencyTable [index];
		
		foreach (WheelData wd in wheels) {
			WheelCollider col = wd.col;
			
			if (wd.motor) {
				// This wheel is driven.
				if (Mathf.Abs (col.rpm) > Mathf.Abs (wantedRPM)) {
					col.motorTorque = 0;
				} else {
					float curTorque = col.motorTorque;
					
					if (!brake) {	// No engine torque while braking
						// Eases 10% per step toward newTorque. While braking the previous torque
						// is kept unchanged.
						col.motorTorque = curTorque * 0.9f + newTorque * 0.1f;
					}
				}
			}
		
			if (brake) 
			{
				// While braking, steering eases only 2% per step toward the target angle.
				col.steerAngle = Mathf.Lerp (col.steerAngle, steer * wd.maxSteer, 0.02f);
			} 
			else 
			{
				// Steer less at higher speeds
				float steerClamped = Mathf.Clamp(speed / transform.lossyScale.x / maxSteerAngle, 1.0f, maxSteerAngle); 
				// Control solution of steering from the hight speed
				col.steerAngle = steer * (wd.maxSteer / steerClamped);
			}
		}

        // Engine noise
        if (audioSource != null)
        {
            // At 4500 RPM with the defaults, this gives 1 + (4000 / 2000) × 0.5 = 2.0. shiftUpRPM
            // must differ from idleRPM.
            float pitch = Mathf.Clamp(1f + (((motorRPM - idleRPM) / (shiftUpRPM - idleRPM)) * 0.5f), 1.0f, 10.0f);
            audioSource.pitch = pitch;
            // Fades the engine in by 0.02 per physics step.
            audioSource.volume = Mathf.MoveTowards(audioSource.volume, 1, 0.02f);
        }
	}
	

	

	void OnGUI() {

        

	}

    void OnDrawGizmos() {
        // Draws only in the editor while not playing.
        if (!showNormalGizmos || Application.isPlaying)
            return;
		// Drawing gizmos to show center of mass, etc
		Matrix4x4 mat = Matrix4x4.TRS(transform.position, transform.rotation, transform.lossyScale);
		Gizmos.matrix = mat;
		Gizmos.color = new Color(1, 0, 0, 0.5f);
		Gizmos.DrawCube(new Vector3(0, 0, 0), new Vector3(2, 1.5f, 5));
        // This is divided by lossyScale.x because the gizmo matrix already applies the car's
        // scale.
        Gizmos.DrawSphere(shiftCentre / transform.lossyScale.x, 0.2f);
	}
}
