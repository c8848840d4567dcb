using UnityEngine;

/// <summary>
/// Race clock: counts from the start of the level until the first car crosses the finish.
/// finish.cs shows it on the summary.
/// </summary>
public class start : MonoBehaviour
{
	public static float raceTime;
	
	void Start ()
	{
		raceTime = 0;
	}
	
	void Update ()
	{
		if (!finish.finishB) {
			raceTime += Time.deltaTime;
		}
	}
}
