using Prisarix.Kit.Reflection;
using Prisarix.Piping.Common.Base;
using Prisarix.Piping.Common.Pipes;

namespace Prisarix.Piping.Common.Base.PropertyVisible;

/// <summary>
/// Nested providers that lock property-grid fields: ReadOnly true makes the field uneditable.
/// </summary>
public class PropertyReadOnly
{
	/// <summary>
	///     Делает недоступным противоположную фиксацию диаметра у стояков если установлена одна из
	/// </summary>
	public sealed class TraceFixationDisabledTbTrace : IReadOnlyPropertyProvider
	{
		private readonly TbTrace _tbTrace;

		public TraceFixationDisabledTbTrace(TbTrace tbTrace)
		{
			Guard.ThrowIf.Argument.IsNull(tbTrace);
			_tbTrace = tbTrace;
		}

		/// <summary>
		/// While diameter fixation for branches is on, the opposite fixation field is locked, so
		/// both cannot be set at once.
		/// </summary>
		public bool ReadOnly => _tbTrace.IsTraceFixateDiameterForBranches;
	}

	/// <summary>
	///     Делает недоступным противоположную фиксацию диаметра у стояков если установлена одна из
	/// </summary>
	public sealed class TraceFixationDisabledTbVerticalTracePart : IReadOnlyPropertyProvider
	{
		private readonly TbVerticalPipePart _tbVerticalPipePart;

		public TraceFixationDisabledTbVerticalTracePart(TbVerticalPipePart tbVerticalPipePart)
		{
			Guard.ThrowIf.Argument.IsNull(tbVerticalPipePart);
			_tbVerticalPipePart = tbVerticalPipePart;
		}

		/// <summary>
		/// Same rule as for TbTrace, applied to a vertical pipe part.
		/// </summary>
		public bool ReadOnly => _tbVerticalPipePart.IsTraceFixateDiameterForBranches;
	}
}
