namespace Prisarix
{
    /// <summary>
    /// Операционная система, в которой работает приложение.
    /// </summary>
    public enum OsType
    {
        /// <summary>
        /// Windows.
        /// </summary>
        Windows,

        /// <summary>
        /// Linux.
        /// </summary>
        Linux,

        /// <summary>
        /// macOS.
        /// </summary>
        Mac,

        /// <summary>
        /// Unix-подобная система; то же, что <see cref="Linux"/>.
        /// </summary>
        Unix = Linux,

        /// <summary>
        /// То же, что <see cref="Windows"/>.
        /// </summary>
        WINDOWS = Windows
    }
}
