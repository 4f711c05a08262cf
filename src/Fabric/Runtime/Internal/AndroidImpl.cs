/*
 * On Android, asks the Java FabricInitializer for the kit methods to run, as one comma-separated
 * string.
 */
namespace Fabric.Runtime.Internal
{
    using UnityEngine;

    class AndroidImpl : Impl
    {
        private static readonly AndroidJavaClass FabricInitializer = new AndroidJavaClass("io.fabric.unity.android.FabricInitializer");

        public override string Initialize()
        {
            return FabricInitializer.CallStatic<string>("JNI_InitializeFabric");
        }
    }
}
