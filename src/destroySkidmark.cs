/*
 * Destroys its object once lifeTime seconds have passed since Start, checked on each physics step.
 */
using UnityEngine;

public class destroySkidmark : MonoBehaviour {
	
	private float startTime;
	public float lifeTime = 1f;
	
	void Start () {

        startTime = Time.time;
	}
	
	void FixedUpdate () 
	{

        if (Time.time > startTime + lifeTime)
        {
            Destroy(this.gameObject);
        }
	}
}
