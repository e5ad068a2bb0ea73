using Prisarix.Acad;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using System.Collections.Immutable;

namespace Prisarix.ASU.AddIn.Cables;

/// <summary>
/// Результат подсчета кабелей: маршруты, объекты по листам и объекты путей спанов.
/// </summary>
public sealed record CountedCables(
    CableRoutes Routes,
    ConstantDictionary<int, ImmutableArray<GlobalId>> FaultObjects,
    ConstantDictionary<CableSpanKey, ImmutableArray<GlobalId>> PathObjects);
