namespace Prisarix.Reflection
{
    /// <summary>
    /// Текст для отображения в гриде
    /// </summary>
    public interface ITextPropertyBuilder
    {
        /// <summary>
        /// Text shown for the object in the grid.
        /// </summary>
        string Text { get; }
    }
}
