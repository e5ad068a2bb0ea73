using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Enum
{
    /// <summary>
    /// Формат документа
    /// </summary>
    [NativeAPI]
    public enum CadFileType
    {
        /// <summary>
        /// Dxf
        /// </summary>
        Dxf,
        /// <summary>
        /// Dwg
        /// </summary>
        Dwg
    }
}
