using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.ObjectLib.WireCommon.PathEstimation;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.Guard;

namespace Prisarix.ASU.AddIn.Cables;

/// <summary>
/// Пути пролётов на графе.
/// </summary>
/// <param name="Routes">Маршруты.</param>
/// <param name="Lengths">Длина пролётов.</param>
/// <param name="Paths">Пути.</param>
public sealed record CablePaths(
    ConstantDictionary<CableSpanKey, SpanRoute> Routes,
    ConstantDictionary<CableSpanKey, SpanLength> Lengths,
    ConstantDictionary<CableSpanKey, BusSegmentItem> Paths);
