using System;
using System.Collections.Immutable;
using Prisarix.ASU.Core.ProjectModel.Cables;
using Prisarix.CAE.Report.Specification.BuildingModel;

namespace Prisarix.ASU.AddIn.Reports.Specification;

/// <summary>
/// Оборудование проекта в модели спецификации Студии.
/// </summary>
public interface IProjectEquipment
{
    /// <summary>
    /// Группы спецификации, собранные из проекта.
    /// </summary>
    ImmutableArray<SpecificationGroup> Collect(Func<CableSpanKey, SpanLength?>? lengths);
}
