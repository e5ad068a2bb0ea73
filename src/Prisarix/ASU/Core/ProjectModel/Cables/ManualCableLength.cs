namespace Prisarix.ASU.Core.ProjectModel.Cables
{
    /// <summary>
    /// Длина участка линии связи, заданная вручную.
    /// </summary>
    /// <param name="Metres">Длина в метрах или ноль.</param>
    /// <param name="OnlyByHand">Длина задана вручную.</param>
    public readonly record struct ManualCableLength(double Metres, bool OnlyByHand)
    {
        /// <summary>
        /// <c>true</c> если длину задавали.
        /// </summary>
        public bool IsSet => Metres > 0;

        /// <summary>
        /// <c>true</c> если длину задали вручную, так что пересчёт её не меняет.
        /// </summary>
        public bool IsFixed => IsSet && OnlyByHand;
    }
}
