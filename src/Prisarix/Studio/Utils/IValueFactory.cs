namespace Prisarix.Studio.Utils
{
    /// <summary>
    /// Creates the typed value for a name read from a "name=value/name=value" line
    /// (<see cref="ValueConverter.GetLineValues"/>).
    /// </summary>
    public interface IValueFactory
    {
        /// <summary>
        /// The value object for <paramref name="name"/>, or null when the name is not known.
        /// </summary>
        PrsValue CreateValue(string name);
    }
}
