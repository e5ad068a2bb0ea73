/*
 * Fitting model with no behaviour of its own; everything comes from ElementModelBase.
 */
using Prisarix.Acad.BuildingModel;

namespace Prisarix.Acad.BuildingModel.ModelObjects
{
	public sealed class FittingModel : ElementModelBase
	{
		public FittingModel(IAcadObject owner, IBuildingModelObjectViewCreator viewCreator) : base(owner, viewCreator)
		{
		}
	}
}
