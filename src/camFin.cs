/*
 * Enables the finish camera and disables the car camera on any trigger entry.
 */
using UnityEngine;

public class camFin : MonoBehaviour {
	public Camera camCar;
	public Camera camFinish;
	void Start () {
	
	}
	

	void Update () {
	
	}
	
	void OnTriggerEnter()
	{
		camCar.enabled = false;
		camFinish.enabled = true;
	}
	
	
}
