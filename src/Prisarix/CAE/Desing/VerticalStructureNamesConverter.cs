/*
 * Supplies the vertical subsystem names listed by a non-exclusive value-list converter, read from
 * a cache the platform resolves once in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Module;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.CAE.Desing
{
    /// <summary>
    /// Класс-конструктор элемента <see cref="VerticalStructureNamesConverter"/>
    /// </summary>
    public sealed class VerticalStructureNamesConverter : ValueListConverterNonExclusive<object, string>
    {
        /// <summary>
        /// Кэш вертикальных подсистем
        /// </summary>
        private readonly IVerticalStructureNamesCache _verticalStructureNamesCache;

        public VerticalStructureNamesConverter()
        {
            // Resolved once, so every later GetValues call on this instance reads the same cache
            // object.
            _verticalStructureNamesCache = CwPlatform.ResolveNotNull<IVerticalStructureNamesCache>();
        }

        /// <inheritdoc />
        protected override List<string> GetValues(object objects)
        {
            return _verticalStructureNamesCache.Cache.ToList();
        }
    }
}
