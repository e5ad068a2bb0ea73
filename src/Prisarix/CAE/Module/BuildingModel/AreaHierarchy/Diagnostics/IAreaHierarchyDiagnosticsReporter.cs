/*
 * Receives lists of operation output entries to show, once after the hierarchy is built and once
 * when an operation completes, the latter with an optional forceShow flag that defaults to false.
 */
using Evos.Api.Model.Output;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Diagnostics;

public interface IAreaHierarchyDiagnosticsReporter
{
	void ShowHierarchyBuilt(IReadOnlyList<OperationOutputEntry> diagnostics);

	void ShowOperationCompleted(IReadOnlyList<OperationOutputEntry> diagnostics,
		bool forceShow = false);
}
