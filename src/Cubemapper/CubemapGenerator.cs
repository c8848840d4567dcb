/*
 * Component whose game object destroys itself as soon as it starts.
 */
using UnityEngine;

namespace Cubemapper
{
    public class CubemapGenerator : MonoBehaviour {

        private void Start () {
            Destroy(this.gameObject);
    	}
    
    }
}
