/*
 * Plays a random clip from sounds at the object's position on any trigger entry, and draws name as
 * an on-screen label.
 */
using UnityEngine;

public class crashSounds : MonoBehaviour {

	public AudioClip[] sounds;

    public Collider collider;

    public Collision coll;
	public string name;
	void Start () 
	{	
        
	}
	
	
	void Update () 
	{

	}
	
	void OnTriggerEnter()
	{
          AudioSource.PlayClipAtPoint(sounds[Random.Range(0, sounds.Length)], transform.position);
	}
    void OnGUI()
    {
        GUI.Label(new Rect(235, 155, 200, 200), name);
    }
}
