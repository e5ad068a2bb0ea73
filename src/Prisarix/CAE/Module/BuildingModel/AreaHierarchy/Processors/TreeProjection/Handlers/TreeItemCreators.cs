/*
 * Wraps the injected list of tree item creators in a NodeHandlerRegistry, exposed as one
 * component.
 */
using System.Collections.Generic;
using Prisarix.Utils;
using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Handlers;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.TreeProjection.Handlers;

[Component]
internal sealed class TreeItemCreators(IReadOnlyList<ITreeItemCreator> creators) : NodeHandlerRegistry<ITreeItemCreator>(creators);
