/*
 * Supplies the heating-system input and output names listed by a non-exclusive value-list
 * converter, taken from the matching cache that the platform resolves once per converter instance.
 */
using Prisarix.CAE.Module;
using Prisarix.Studio;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Utils;

namespace Prisarix.CAE.Desing
{
    /// <summary>
    /// Класс-конструктор элемента <see cref="HeatingInputOutputNamesConverter"/>
    /// </summary>
    public class HeatingInputOutputNamesConverter : ValueListConverterNonExclusive<object, string>
    {
        /// <summary>
        /// Кэш входов и выходов системы отопления
        /// </summary>
        private readonly IHeatingInputOutputNamesCache _heatingInputOutputNamesCache;

        public HeatingInputOutputNamesConverter()
        {
            _heatingInputOutputNamesCache = CwPlatform.ResolveNotNull<IHeatingInputOutputNamesCache>();
        }

        /// <inheritdoc/>
        protected override List<string> GetValues(object objects)
        {
            // Each call enumerates the cache afresh into a new list, so callers can add to or
            // remove from the returned list without changing the cache's contents.
            return _heatingInputOutputNamesCache.Cache.ToList();
        }
    }
}
