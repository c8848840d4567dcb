/*
 * Cycles through the camera objects when C is pressed, enabling only the newly selected camera and
 * disabling all the others.
 */
using UnityEngine;

public class cameraControl : MonoBehaviour {

	public int camNumber;
	public GameObject[] cameras;
	public string[] type;

    void Start () 
	{

	}
	
	void Update () 
	{
        if (Input.GetKeyDown(KeyCode.C)) ChangeCamera();
	}
	
	public void ChangeCamera()
	{
	    // Advances the index and wraps to 0 after the last camera.
	    if(camNumber < cameras.Length - 1)
		 {
		  camNumber++;
		 }else{
		  camNumber = 0;
		 }
	 
	  for(int i = 0; i < cameras.Length; i++)
	  {
	     if( i != camNumber)
	     {  
	      cameras[i].camera.enabled = false;
	     }
	  }
			  cameras[camNumber].camera.enabled = true;		
	}
	
	}
