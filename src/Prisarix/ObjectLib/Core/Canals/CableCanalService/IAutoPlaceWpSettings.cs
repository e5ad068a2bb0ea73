namespace Prisarix.ObjectLib.Core.Canals.CableCanalService
{
    /// <summary>
    /// Настройки автораспределения ящиков.
    /// </summary>
    public interface IAutoPlaceWpSettings
    {
        /// <summary>
        /// Значение, показывающее, нужно ли размещать ящики
        /// <remarks>
        /// <para>
        /// Значение <see langword="true" />, если ящики нужно размещать в каждом фрагменте комнаты.
        /// </para>
        /// <para>
        /// Значение <see langword="false" />, если ящики нужно размещать в комнате.
        /// </para>
        /// </remarks>
        /// </summary>
        bool MultipleRoomsMode { get; set; }
    }
}
