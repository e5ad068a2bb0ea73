using System.Collections.Generic;

using Prisarix.CAE.Model.BoM;

namespace Prisarix.CAE.Report.Specification.BuildingModel
{
	/// <summary>
	/// Обертка над помещением, при создании спецификации
	/// </summary>
	public interface ISpecificationRoom
	{
		/// <summary>
		/// Room data passed to specification building: objects, name, description and id.
		/// </summary>
		IReadOnlyList<IDbSpecificationObject> SpecObjects { get; }

		string Name { get; }

		string Description { get; }

		string Id { get; }
	}
}
