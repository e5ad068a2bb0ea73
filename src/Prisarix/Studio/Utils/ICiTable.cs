using System;
using System.Collections;

namespace Prisarix.Studio.Utils
{
    /// <summary>
    /// A table: a list of rows of one type, which grids show and table files store.
    /// </summary>
    public interface ICiTable
    {
        /// <summary>
        /// Строчки
        /// </summary>
        IList List { get; }

        /// <summary>
        /// Тип строчки
        /// </summary>
        Type ItemType { get; }
    }
}
