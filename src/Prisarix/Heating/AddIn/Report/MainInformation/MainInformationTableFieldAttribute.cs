/*
 * Marker attribute that CreateSchema registers as the main-information field attribute.
 */
using Prisarix.Reflection;

namespace Prisarix.Heating.AddIn.Report.MainInformation;

public sealed class MainInformationTableFieldAttribute : ItemAttribute
{
	public MainInformationTableFieldAttribute()
	{
	}
}
