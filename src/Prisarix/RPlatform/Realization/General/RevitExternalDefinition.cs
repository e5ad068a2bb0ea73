/*
 * Holds a Revit ExternalDefinition behind the IRevitExternalDefinition interface and exposes it
 * unchanged to realization code.
 */
using Autodesk.Revit.DB;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
	public sealed class RevitExternalDefinition : IRevitExternalDefinition
	{
		public ExternalDefinition ExternalDefinition { get; }

		public RevitExternalDefinition(ExternalDefinition externalDefinition)
		{
			ExternalDefinition = externalDefinition;
		}
	}
}
