namespace Prisarix.ObjectLib.SCS.WorkPlaces
{
    /// <summary>
    /// Интерфейс конвертера <see cref="Prisarix.SCS.ScsWorkPlace" /> r3.5р to r4.0.
    /// </summary>
    public interface IScsWorkPlaceConverter
    {
        /// <summary>
        /// Конвертировать <see cref="Prisarix.SCS.ScsWorkPlace"/> из r3.5р до r4.0.
        /// </summary>
        void Convert();
    }
}
