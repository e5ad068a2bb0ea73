/*
 * Lists Ifc4 (value 0) and Ifc2X3 (value 1), with display labels supplied through EnumAttribute.
 */
using Prisarix.Reflection;

namespace Prisarix.CAE.Project.Ifc
{
	[EnumAttribute(
		 IfcSupportVersions.Ifc4, "Ifc 4",
		 IfcSupportVersions.Ifc2X3, "Ifc 2.3")]
	public enum IfcSupportVersions
	{
		Ifc4,
		Ifc2X3
	}
}
