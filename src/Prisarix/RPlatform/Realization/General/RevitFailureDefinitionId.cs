/*
 * Holds a Revit FailureDefinitionId behind the IFailureDefinitionId interface. The constructor
 * rejects null, and the stored id is never replaced.
 */
using Autodesk.Revit.DB;
using Prisarix.Common.Guard;
using Prisarix.RBim.RPlatform.General;

namespace Prisarix.RPlatform.Realization.General
{
	public sealed class RevitFailureDefinitionId : IFailureDefinitionId
	{
		public FailureDefinitionId DefinitionId { get; }

		public RevitFailureDefinitionId(FailureDefinitionId definitionId)
		{
			Guard.ThrowIf.Argument.IsNull(definitionId, "definitionId");
			DefinitionId = definitionId;
		}
	}
}
