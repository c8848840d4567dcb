/// <summary>
/// Which wheels VehicleControl steers and drives: the front ones steer, the back ones drive, All
/// does both with all four.
/// </summary>
public enum JWheelDrive
{
	Front,
	Back,
	All
}
