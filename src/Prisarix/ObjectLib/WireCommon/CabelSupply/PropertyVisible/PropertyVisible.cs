/*
 * Visibility filters for properties of power and short-circuit calculation results. Each class
 * wraps one result object, rejects null at construction, and recomputes Visible from that object's
 * current state on every read, so a property shows or hides as the result changes.
 */
using Prisarix.Kit.Reflection;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.CabelSupply.PropertyVisible
{
	public class PropertyVisible
	{
		public PropertyVisible()
		{
		}

		public sealed class HasMaxLoadSection : IFilterPropertyProvider
		{
			private readonly IScsPwCalcResult _result;

			#region Создание

			public HasMaxLoadSection(IScsPwCalcResult result)
			{
				Guard.ThrowIf.Argument.IsNull(result, nameof(result));
				_result = result;
			}

			#endregion

			#region Реализация IFilterPropertyProvider

			/// <summary>
			/// Shown when a maximum load section exists; both null and empty hide it.
			/// </summary>
			public bool Visible => !string.IsNullOrEmpty(_result.MaxLoadSection);

			#endregion
		}

		public sealed class HasMinLoadSection : IFilterPropertyProvider
		{
			private readonly IScsPwCalcResult _result;

			#region Создание

			public HasMinLoadSection(IScsPwCalcResult result)
			{
				Guard.ThrowIf.Argument.IsNull(result, nameof(result));
				_result = result;
			}

			#endregion

			#region Реализация IFilterPropertyProvider

			/// <summary>
			/// Shown when a minimum load section exists; both null and empty hide it.
			/// </summary>
			public bool Visible => !string.IsNullOrEmpty(_result.MinLoadSection);

			#endregion
		}

		public sealed class KzCurrentIsZ : IFilterPropertyProvider
		{
			private readonly IScsElKzCurrent _current;

			#region Создание

			public KzCurrentIsZ(IScsElKzCurrent current)
			{
				Guard.ThrowIf.Argument.IsNull(current, nameof(current));

				_current = current;
			}

			#endregion

			#region Реализация IFilterPropertyProvider

			/// <summary>
			/// Opposite of KzCurrentIsZFalse, so properties bound to these two filters never show
			/// at the same time.
			/// </summary>
			public bool Visible => _current.IsZ;

			#endregion
		}

		public sealed class KzCurrentIsZFalse : IFilterPropertyProvider
		{
			private readonly IScsElKzCurrent _current;

			#region Создание

			public KzCurrentIsZFalse(IScsElKzCurrent current)
			{
				Guard.ThrowIf.Argument.IsNull(current, nameof(current));

				_current = current;
			}

			#endregion

			#region Реализация IFilterPropertyProvider

			/// <summary>
			/// Exact negation of KzCurrentIsZ for the same current.
			/// </summary>
			public bool Visible => !_current.IsZ;

			#endregion
		}

		public sealed class PhaseCountThree : IFilterPropertyProvider
		{
			private readonly IScsElKzResult _result;

			#region Создание

			public PhaseCountThree(IScsElKzResult result)
			{
				Guard.ThrowIf.Argument.IsNull(result, nameof(result));

				_result = result;
			}

			#endregion

			#region Реализация IFilterPropertyProvider

			/// <summary>
			/// Shown only for a phase count of exactly 3; any other count, such as 1, hides it.
			/// </summary>
			public bool Visible => _result.PhaseCount == 3;

			#endregion
		}
	}
}
