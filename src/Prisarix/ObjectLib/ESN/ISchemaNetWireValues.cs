/*
 * Read-only wire values for schema nets. Mark, section, label and thread mark are strings, while
 * WireLength alone is numeric.
 */
using Prisarix.CAE;

namespace Prisarix.ObjectLib.ESN
{
    public interface ISchemaNetWireValues
    {
        /// <summary>
        ///     Обозначение
        /// </summary>
        string Mark { get; }

        /// <summary>
        ///     Сечение жилы
        /// </summary>
        string ThreadSection { get; }

        string Label { get; }

        double WireLength { get; }

        string MarkThread { get; }
    }
}
