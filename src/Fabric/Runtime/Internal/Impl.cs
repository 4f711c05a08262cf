namespace Fabric.Runtime.Internal
{
    /// <summary>
    /// The platform side of Fabric; Make gives the project's one implementation.
    /// </summary>
    abstract class Impl
    {
        public static Impl Make()
        {
            return new AndroidImpl();
        }

        public abstract string Initialize();
    }
}
