using Prisarix.Acad.SlopeTraceKit;

namespace Prisarix.CAE.Module.ChangeSlopeOfTraces;

/// <summary>
/// Информация о трассе при обходе.
/// </summary>
/// <param name="Trace">Трасса.</param>
/// <param name="CpInd">Индекс текущей ХТ трассы при обходе.</param>
public sealed record TraceInfo(ISlopeTrace Trace, int CpInd);
