/*
 * Holds the camera at a fixed offset above and behind the car picked by the saved index, and after
 * a 3-second hold drifts it sideways and turns it.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {
	public Transform[] target;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float moveX = 2.0f;
	public float rotationDamping = 3.0f;
	
	private int indexCar;
	private float timer = 3f;
	
	private float factorDis;
	private float factorRot;
	
	void Start()
	{
		indexCar = PlayerPrefs.GetInt("indexCar");
		timer = 3f;
		factorRot = 0;
		factorDis = 0;
	}
	
	void Update(){
		
		timer -= Time.deltaTime;
		
		if (timer <= 0) 
		{
			timer = 0;
		}
			
		// The sideways offset drops by 0.2 a second and reaches -2 after about 10 s, while
		// factorRot climbs by 1 a second up to 15.
		if (timer <= 0 && factorRot < 15)
		{
			factorRot += Time.deltaTime;
		}
		if(timer <= 0 && factorDis > -2)
		{
			factorDis -= Time.deltaTime / 5;
		}
		
		transform.rotation = Quaternion.Euler (19.65f,transform.rotation.y + factorRot,transform.rotation.z);
		Vector3 pos = new Vector3(factorDis,height,-distance);
		
		transform.position = pos + target[indexCar].position;
	}
}
