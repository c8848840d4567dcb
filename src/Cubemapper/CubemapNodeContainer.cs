/*
 * Empty component with no fields or behaviour; attached objects gain only its type.
 */
using UnityEngine;

namespace Cubemapper
{
    public class CubemapNodeContainer : MonoBehaviour
    {
        
    }

}
