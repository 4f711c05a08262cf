/*
 * Declares an empty MonoBehaviour with no fields or methods of its own.
 */
namespace Fabric.Internal
{
    using UnityEngine;

    public class FabricInit : MonoBehaviour
    {
    }
}
