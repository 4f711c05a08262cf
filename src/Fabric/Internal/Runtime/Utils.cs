namespace Fabric.Internal.Runtime
{
    using UnityEngine;

    public static class Utils
    {
        public static void Log(string kit, string message)
        {
            #if UNITY_ANDROID
            using (var log = new AndroidJavaClass("android.util.Log"))
            {
                log.CallStatic<int>("d", kit, message);
            }
            #endif
        }
    }
}
