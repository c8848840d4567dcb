// Stand-ins for the water package's renderers (PlanarReflection, WaterBase): they render nothing
// and only note each tile and camera they were asked to render for.
using System.Collections.Generic;
using UnityEngine;

public class PlanarReflection : MonoBehaviour
{
	public readonly List<(Transform tile, Camera camera)> rendered = new List<(Transform, Camera)> ();

	public void WaterTileBeingRendered (Transform tr, Camera currentCam) { rendered.Add ((tr, currentCam)); }
}

public class WaterBase : MonoBehaviour
{
	public readonly List<(Transform tile, Camera camera)> rendered = new List<(Transform, Camera)> ();

	public void WaterTileBeingRendered (Transform tr, Camera currentCam) { rendered.Add ((tr, currentCam)); }
}
