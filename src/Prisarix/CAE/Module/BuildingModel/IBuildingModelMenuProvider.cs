/*
 * Supplies context menu commands as read-only lists, one for floors and one for buildings.
 */
using Prisarix.Studio.Tree;
using System.Collections.Generic;

namespace Prisarix.CAE.Module.BuildingModel;

public interface IBuildingModelMenuProvider
{
	IReadOnlyList<ContextMenuCommandItem> GetFloorCommands();

	IReadOnlyList<ContextMenuCommandItem> GetBuildingCommands();
}
