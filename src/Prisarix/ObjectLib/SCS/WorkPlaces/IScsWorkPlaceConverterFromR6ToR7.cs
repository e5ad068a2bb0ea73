namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    /// <summary>
    /// Конвертер <see cref="Prisarix.SCS.ScsWorkPlace" /> R6 to R7.
    /// </summary>
    public interface IScsWorkPlaceConverterFromR6ToR7
    {
        /// <summary>
        /// Конвертация из <see cref="Prisarix.SCS.ScsWorkPlace"/> R6 to R7.
        /// </summary>
        void ConvertR6WpToR7();
    }
}
