using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Enum
{
    /// <summary>
    /// Привязка
    /// </summary>
    [NativeAPI]
    public enum OsnapPointType
    {
        /// <summary>
        /// ООП связи соединяем с ООП линии F
        /// </summary>
        ConnNodePointMode,
        /// <summary>
        /// ООП связи соединяем с ООП сегмента F
        /// </summary>
        ConnSegPointMode,
        /// <summary>
        /// ООП связи соединяем с ООП вершины объёмного сегмента F
        /// </summary>
        ConnVertexPointMode,
    }
}
