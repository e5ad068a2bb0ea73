namespace Prisarix.Utils
{
    /// <summary>
    /// How long a component resolved from the container lives.
    /// </summary>
    public enum LifeTime
    {
        /// <summary> One instance for every resolve. </summary>
        Singleton,

        /// <summary> A new instance for each resolve. </summary>
        PerCall,
    }
}
