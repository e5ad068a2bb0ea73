/*
 * Creates hierarchy nodes into the AreaHierarchyBuildContext it is given and returns nothing.
 */
namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Processors.Builder.Handlers.Creation;

internal interface INodeCreator
{
	void CreateNodes(AreaHierarchyBuildContext context);
}
