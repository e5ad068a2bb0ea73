/*
 * Sets the fitting type on the given fitting data automatically.
 */
namespace Prisarix.SCS
{
	public interface IFittingTypeQualifier
	{
		void AutoSetFittingType(FittingData data);
	}
}
