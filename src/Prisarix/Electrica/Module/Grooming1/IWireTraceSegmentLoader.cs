using System.Collections.Generic;
using Prisarix.SCS;

namespace Prisarix.Electrica.Module.Grooming1;

/// <summary>
/// Загрузчик участков пути для раскладки кабелей.
/// </summary>
public interface IWireTraceSegmentLoader
{
    /// <summary>
    /// Загружает и при необходимости считает распределение по системам прокладки для всех участков
    /// путей и заполняет объемы.
    /// </summary>
    List<IScsWireTraceSegment> GetTraceSegments();
}
