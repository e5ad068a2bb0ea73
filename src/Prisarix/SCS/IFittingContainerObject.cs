using Prisarix.Acad;

namespace Prisarix.SCS
{
	/// <summary>
	/// A drawing object that holds canal fittings (IFittingDataObject) as its children, such as a
	/// canal end cap or a vertical trace. The specification collectors walk these containers and
	/// list the fittings found directly under them.
	/// </summary>
	public interface IFittingContainerObject : IAcadObject
	{
	}
}
