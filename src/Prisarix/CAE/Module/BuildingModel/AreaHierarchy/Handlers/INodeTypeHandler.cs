/*
 * Lets a handler report, as NodeType, the Type of node it deals with.
 */
using System;

namespace Prisarix.CAE.Module.BuildingModel.AreaHierarchy.Handlers;

internal interface INodeTypeHandler
{
	Type NodeType { get; }
}
