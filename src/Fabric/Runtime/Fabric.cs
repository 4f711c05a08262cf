namespace Fabric.Runtime
{
    using System;
    using System.Reflection;
    using global::Fabric.Runtime.Internal;
    using UnityEngine;

    /// <summary>
    /// The Fabric class exposes the Unity SDK and brokers communication to the native SDKs.
    /// </summary>
    public class Fabric
    {
        private static readonly Impl impl = Impl.Make();

        /// <summary>
        /// This is the entry point for the Unity sdks. It invokes Fabric initialization for native kits.
        /// This method should be called once in the object where the Fabric initialization is desired.
        /// </summary>
        public static void Initialize()
        {
            var kitMethods = impl.Initialize();
            if (string.IsNullOrEmpty(kitMethods))
            {
                return;
            }

            // The native side returns comma-separated entries such as "A.B.Init"; each one names a
            // kit type and a static method.
            foreach (var kitMethod in kitMethods.Split(','))
            {
                Initialize(kitMethod);
            }
        }

        internal static void Initialize(string kitMethod)
        {
            // Splits at the last dot, so "A.B.Init" gives type "A.B" and method "Init".
            var index = kitMethod.LastIndexOf('.');
            var typeName = kitMethod.Substring(0, index);
            var methodName = kitMethod.Substring(index + 1);
            // Kits whose type or method can't be found are skipped, so the remaining kits still
            // start.
            var type = Type.GetType(typeName);
            if (type == null)
            {
                return;
            }

            var method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
            if (method == null)
            {
                return;
            }

            // ScriptableObject types must be created through CreateInstance rather than a plain
            // constructor.
            var obj =
                typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) :
                Activator.CreateInstance(type);
            if (obj == null)
            {
                return;
            }

            method.Invoke(obj, new object[0]);
        }
    }
}
