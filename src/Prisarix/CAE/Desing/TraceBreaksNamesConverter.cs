/*
 * Supplies the trace break names listed by a non-exclusive value-list converter, read from a cache
 * that the platform resolves in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.Module;
using Prisarix.Studio;
using Prisarix.Utils;

namespace Prisarix.CAE.Desing;

/// <summary>
/// Класс-конструктор элемента <see cref="TraceBreaksNamesConverter"/>
/// </summary>
public sealed class TraceBreaksNamesConverter : ValueListConverterNonExclusive<object, string>
{
    /// <summary>
    /// Кэш разрезов для трассы
    /// </summary>
    private readonly ITraceBreaksNamesCache _traceBreaksNamesCache;

    public TraceBreaksNamesConverter()
    {
        _traceBreaksNamesCache = CwPlatform.ResolveNotNull<ITraceBreaksNamesCache>();
    }

    /// <inheritdoc />
    protected override List<string> GetValues(object objects)
    {
        // Builds a new list from the cache contents at each call.
        return _traceBreaksNamesCache.Cache.ToList();
    }
}
