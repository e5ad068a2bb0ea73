/*
 * Resolves an IfcProductDescription in two ways: a try-style lookup from a net and a model object
 * that reports success as a bool, or a direct lookup from a Type.
 */
using System;
using Prisarix.Acad;
using Prisarix.Acad.BuildingModel;

namespace Prisarix.CAE.Project.Ifc.Interfaces
{
	public interface IIfcProductDescriptionResolver
	{
		bool TryResolve(IAcadNet net, IBuildingModelObject modelObject, out IfcProductDescription productDescription);

		IfcProductDescription Resolve(Type cwType);
	}
}
