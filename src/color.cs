/*
 * Each fixed step reads the saved colour id for idCar and tints this renderer's material; ids 0 to
 * 5 pick grey, black, blue, yellow, green or red, and any other id leaves it unchanged.
 */
using UnityEngine;

public class color : MonoBehaviour {
	public int idCar;
	private int idColor;
	
	void Start () {
	
	}
	
	void FixedUpdate () {
		idColor = PlayerPrefs.GetInt ("idColor_"+idCar);
		
		if(idColor == 0)
		{
			renderer.material.color = Color.grey;
		}
		
		if(idColor == 1)
		{
			renderer.material.color = Color.black;
		}
		
		if(idColor == 2)
		{
			renderer.material.color = Color.blue;
		}
		
		if(idColor == 3)
		{
			renderer.material.color = Color.yellow;
		}
		
		if(idColor == 4)
		{
			renderer.material.color = Color.green;
		}
		
		if(idColor == 5)
		{
			renderer.material.color = Color.red;
		}
	}
}
