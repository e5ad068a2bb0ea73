namespace Prisarix.Electrica
{
    /// <summary>
    /// Levels of a schema column whose member name is the level's name.
    /// </summary>
    public enum SchemaLineType
    {
        /// <summary>
        /// На шкаф.
        /// </summary>
        BoxLevel,

        /// <summary>
        /// На потребителя.
        /// </summary>
        ConsumerLevel
    }
}
