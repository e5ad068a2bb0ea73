using Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Models;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder.Handlers.ExplicitParents;

/// <summary>
/// Представляет собой связь между дочерним и родительским узлами иерархии.
/// </summary>
internal readonly record struct ParentLink(
    AreaHierarchyNode Child,
    AreaHierarchyNode Parent);
