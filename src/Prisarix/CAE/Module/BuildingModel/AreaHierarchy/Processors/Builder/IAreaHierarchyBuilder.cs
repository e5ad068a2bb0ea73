/*
 * Builds an AreaHierarchyModel from a net and adds any problems to the caller's mutable
 * diagnostics list.
 */
using Evos.Api.Model.Output;
using Prisarix.Acad;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder;

public interface IAreaHierarchyBuilder
{
	AreaHierarchyModel Build(IAcadNet net, List<OperationOutputEntry> diagnostics);

}
