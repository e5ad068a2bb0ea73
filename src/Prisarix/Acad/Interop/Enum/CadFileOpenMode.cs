using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Enum
{
    /// <summary>
    /// Режим открытия существующего документа
    /// </summary>
    [NativeAPI]
    public enum CadFileOpenMode
    {
        /// <summary>
        /// Открывать в режиме чтения или записи
        /// </summary>
        FileRw,
        /// <summary>
        /// Режим открытия только на чтения
        /// </summary>
        FileR
    }
}
