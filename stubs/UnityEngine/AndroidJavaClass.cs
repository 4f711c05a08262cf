// Stand-in for the game engine's bridge to Java: there is no Java runtime here, so a call goes to
// the public static method of that name on a loaded .NET class whose full name is the Java class's.
using System;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaClass
    {
        readonly string className;
        public AndroidJavaClass(string className) { this.className = className; }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).FirstOrDefault(t => t != null);
            MethodInfo method = type?.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
            return method == null ? default(T) : (T)method.Invoke(null, args);
        }
    }
}
