namespace Prisarix.Reflection
{
    /// <summary>
    /// An object that can stop being alive while a property grid still shows it (a record removed
    /// from its table, a deleted drawing object). The grid leaves objects that are no longer alive
    /// out; objects that do not implement it are always alive.
    /// </summary>
    public interface BrineRiaAliveObject
    {
        /// <summary>
        /// Whether the object still exists.
        /// </summary>
        bool IsAlive { get; }
    }
}
