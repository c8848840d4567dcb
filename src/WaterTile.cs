/*
 * Forwards each camera render of a water tile to a PlanarReflection and a WaterBase found on its
 * parent, or on itself when it has none; it also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class WaterTile : MonoBehaviour {
	public PlanarReflection reflection;
	public WaterBase waterBase;
	
	public void Start () { 
		AcquireComponents();
	}
	
	
	void AcquireComponents () {
		// Only empty fields are filled, so references set in the inspector are kept.
		if (!reflection) {
			if(transform.parent)
				reflection = transform.parent.GetComponent<PlanarReflection>(); 
			else
				reflection = transform.GetComponent<PlanarReflection>(); 
		}

		if (!waterBase) {
			if(transform.parent)
				waterBase = transform.parent.GetComponent<WaterBase>();
			else
				waterBase = transform.GetComponent<WaterBase>();
		}
	}

	public void OnWillRenderObject () {
		if (reflection) {
			reflection.WaterTileBeingRendered(transform, Camera.current);
		}

		if(waterBase)
		{
			waterBase.WaterTileBeingRendered(transform, Camera.current);
		}
	} 
}
