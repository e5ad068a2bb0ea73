/*
 * Wraps a Revit SchedulableField and converts its parameter id to the project's RevitElementId
 * once, in the constructor, rather than on each read.
 */
using Prisarix.RBim.RPlatform.General;
using Prisarix.RPlatform.Realization;
using Prisarix.RPlatform.Realization.Extensions;

namespace Prisarix.RPlatform.Realization.General
{
	using Autodesk.Revit.DB;

	/// <summary>
	/// Уникальный параметр, который может быть запланирован в Revit.
	/// </summary>
	internal sealed class RevitSchedulableField : IRevitSchedulableField
	{
		#region Constructors

		public RevitSchedulableField(SchedulableField schedulableField)
		{
			Guard.ThrowIf.Argument.IsNull(schedulableField, nameof(schedulableField));

			SchedulableField = schedulableField;
			// The guard must come first: reading ParameterId on null would throw
			// NullReferenceException instead of the argument error.
			ParameterId = schedulableField.ParameterId.ToPrisarixId();
		}

		#endregion

		#region IRevitSchedulableField Members

		public SchedulableField SchedulableField { get; }

		public RevitElementId ParameterId { get; }

		#endregion
	}
}
