using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Enum
{
    /// <summary>
    /// Тип виджета
    /// </summary>
    [NativeAPI]
    public enum WidgetType 
    {
        /// <summary>
        /// лист D
        /// </summary>
        PageWidget = 2,
        /// <summary>
        /// точка D 
        /// </summary>
        PointWidget,
        /// <summary>
        /// текст D
        /// </summary>
        TextWidget,
        /// <summary>
        /// линия D
        /// </summary>
        LineWidget,
        /// <summary>
        /// блок D 
        /// </summary>
        BlockWidget,
        /// <summary>
        /// таблица D 
        /// </summary>
        TableWidget,

        // The same types under the names the report model uses.
        PAGE = PageWidget,
        POINT = PointWidget,
        TEXT = TextWidget,
        LINE = LineWidget,
        BLOCK = BlockWidget,
        TABLE = TableWidget,
    }
}
