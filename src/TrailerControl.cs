/*
 * Runs a trailer's wheel physics on each physics step. Start sets the body's mass and centre of
 * mass and builds the two friction curves. FixedUpdate reads the throttle only while connected,
 * rebuilds the friction curves from the current speed, moves the support leg, and then sets brake
 * torque on every wheel. CalculateStiffness must run before the braking loop, because it refreshes
 * carSpeedKPH, which that loop reads. Once the trailer is disconnected, inputTorque keeps its last
 * value.
 */
using UnityEngine;

public class TrailerControl : MonoBehaviour {	
    public bool isActive = true;
    public float maxBrake = 5000;
    public float minBrake = 50;

    public bool isConnected = false;

    public GameObject support;
    public float supportUpY;
    public float supportLength;

    public WheelCollider[] wColAll;

    public float carSpeedKPH = 0f;
    public float inputTorque = 0f;

    public Transform COM;
    
    private float averageWheelRPM;

    // steering forces
    public float frictionForwardExtremumValue = 300f;
    public float frictionForwardMinValue = 100f;

    public float frictionSidewaysExtremumValue = 300f;
    public float frictionSidewaysMinValue = 100f;
	
	public float trailerMass = 8000f;
    
    private WheelFrictionCurve wfcF, wfcS;
	
	public float testSQRVel;

    private Vector3 supportStartPos;
    private bool isStartMission;
    private bool isEnterTruckCollider;

    public AudioClip connectSound;


    public GameObject destinationMarker;
    public Vector3 cargoDestinationPosition;

    public float cargoMass;
    public float cargoReward;
    public float cargoCost;
    public float cargoBreakable;
    public string cargoName;

    void Start()
    {        
        rigidbody.centerOfMass = COM.localPosition;
        // Cargo mass adds to the body mass, so loaded trailers are heavier.
        rigidbody.mass = trailerMass + cargoMass;
        
        Screen.sleepTimeout = 0;
        
        SetupWheelFrictionCurve();        

        // Working copy of the support's local position; setSupport shifts its y and writes it back
        // each step.
        supportStartPos = support.transform.localPosition;            

    }
    void OnGUI()
    {

    }
    void FixedUpdate()
    {
		
        if (isConnected)
        {            		
             // The Vertical axis gives values from -1 to 1; only its sign matters below.
             inputTorque = Input.GetAxis("Vertical"); 
        }

        CalculateStiffness();

        setSupport();

        foreach (WheelCollider wcol in wColAll)
        {
            // Input that opposes the current motion gets full brake. For example, input -1 at 20
            // km/h gives 5000, while input -1 at -5 km/h gives 50.
            if (inputTorque < 0)
            {
                if (carSpeedKPH > 0) wcol.brakeTorque = maxBrake;
                else wcol.brakeTorque = minBrake;
            }


            if (inputTorque > 0)
            {
                if (carSpeedKPH < 0) wcol.brakeTorque = maxBrake;
                else wcol.brakeTorque = minBrake;
            }


            // With neutral input, every wheel keeps only the light minBrake drag.
            if (inputTorque == 0)
            {
                wcol.brakeTorque = minBrake;
            }


        }
    }
    public void OnTriggerEnter(Collider other)
    {
        // The body is empty, so touching "head" currently changes nothing.
        if (other.name == "head")
        {           
        }        
    }
    public void OnTriggerExit(Collider other)
    {            
        
    }

    /// <summary>
    /// Each call moves the support 0.01 units. It can therefore stop up to 0.01 past the lower
    /// limit, supportUpY - supportLength, or past supportUpY.
    /// </summary>
    public void setSupport()
    {
        if (!isConnected)
        {
            //если опора выше нижнего положения - опускаем ее
            if (support.transform.localPosition.y > supportUpY - supportLength)
            {
                supportStartPos.y -= 0.01f;
             }         
        }
        else  //в ином случае поднимаем              
                if (support.transform.localPosition.y < supportUpY)
                {
                    supportStartPos.y += 0.01f;
                }            

        //задаем новые координаты опоры
        support.transform.localPosition = supportStartPos;
    }

    public void CalculateStiffness()
    {

        // Velocity in the trailer's own space: x is sideways and z is forward.
        Vector3 relativeVelocity = transform.InverseTransformDirection(rigidbody.velocity);


        // Speed comes from the first wheel: rpm times circumference gives metres per minute, and
        // *60/1000 converts that to km/h. For example, 100 rpm with radius 0.5 gives about 18.84
        // km/h. The value is negative when that wheel rolls backwards.
        carSpeedKPH = wColAll[0].rpm * wColAll[0].radius * 2 * 3.14f * 60 / 1000;


        // This is the sideways speed squared. It is never negative, so the Abs below leaves it
        // unchanged.
        float relativeVelocitySQR = relativeVelocity.x * relativeVelocity.x;

        float relativeVelocityZSQR = relativeVelocity.z * relativeVelocity.z;

        

        // Below 15 km/h with little sideways slip, grip is made inversely proportional to speed.
        // For example, 5 km/h gives 500 and 250. At exactly 0 the fixed 2500 and 1250 avoid
        // dividing by zero.
        if (Mathf.Abs(carSpeedKPH) < 15 && Mathf.Abs(relativeVelocitySQR) < 2)
        {
            if (carSpeedKPH != 0)
            {
                wfcS.extremumValue = 2500 / Mathf.Abs(carSpeedKPH);
                wfcS.asymptoteValue = 1250 / Mathf.Abs(carSpeedKPH);
            }
            else if (carSpeedKPH == 0)
            {
                wfcS.extremumValue = 2500;
                wfcS.asymptoteValue = 1250; 
            }
        }
        else
        {
            // Otherwise grip drops by the squared sideways speed. For example, 10 m/s gives
            // 300-100=200 and 150-50=100, clamped at zero.
            wfcS.extremumValue = Mathf.Clamp(frictionSidewaysExtremumValue - relativeVelocitySQR, 0, frictionSidewaysExtremumValue);
            wfcS.asymptoteValue = Mathf.Clamp(frictionSidewaysExtremumValue / 2 - relativeVelocitySQR / 2, 0, frictionSidewaysExtremumValue / 2);
        }

        // A nearly still trailer with no input holds firm against forward rolling.
        if (Mathf.Abs(relativeVelocityZSQR) < 1 && inputTorque == 0)
        {
            
            wfcF.extremumValue = 2500;
            wfcF.asymptoteValue = 1250;
        }
        else
        {
            // The forward curve is also reduced by the sideways speed squared, not by the forward
            // one.
            wfcF.extremumValue = Mathf.Clamp(frictionForwardExtremumValue - relativeVelocitySQR, 0, frictionForwardExtremumValue);
            wfcF.asymptoteValue = Mathf.Clamp(frictionForwardExtremumValue / 2 - relativeVelocitySQR / 2, 0, frictionForwardExtremumValue / 2);
        }


        // Floors on the curves. For example, 20 m/s sideways gives 300-400, clamped to 0, then
        // raised to 100, with an asymptote of 50.
        if (wfcF.extremumValue < frictionForwardMinValue) wfcF.extremumValue = frictionForwardMinValue;
        if (wfcF.asymptoteValue < frictionForwardMinValue / 2) wfcF.asymptoteValue = frictionForwardMinValue / 2;

        if (wfcS.extremumValue < frictionSidewaysMinValue) wfcS.extremumValue = frictionSidewaysMinValue;
        if (wfcS.asymptoteValue < frictionSidewaysMinValue / 2) wfcS.asymptoteValue = frictionSidewaysMinValue / 2;
        

        // WheelFrictionCurve is a struct, so the curves take effect only when assigned back to
        // each wheel.
        foreach (WheelCollider wcol in wColAll)
        {
            wcol.forwardFriction = wfcF;
            wcol.sidewaysFriction = wfcS;
        }
    }

    /// <summary>
    /// Initial curves peak at slip 1 with force 300 and settle at slip 2 with force 150. Later code
    /// changes only the two force values.
    /// </summary>
    public void SetupWheelFrictionCurve()
    {
        //forward friction curve
        wfcF = new WheelFrictionCurve();

        //the extremum point on the slip/force graph of the friction curve
        wfcF.extremumSlip = 1;
        wfcF.extremumValue = 300;
        wfcF.asymptoteSlip = 2;
        wfcF.asymptoteValue = 150;
        wfcF.stiffness = 1;

        //sideways friction curve
        wfcS = new WheelFrictionCurve();

        wfcS.extremumSlip = 1;
        wfcS.extremumValue = 300;
        wfcS.asymptoteSlip = 2;
        wfcS.asymptoteValue = 150;
        wfcS.stiffness = 1;
    }
}
