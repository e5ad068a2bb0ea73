using Prisarix.Kit.Editors;

namespace Prisarix.SCS
{
	/// <summary>
	/// Реализация выбора трассы между выбранными УГО настройкой и трассой по умолчанию.
	/// </summary>
	public class VerticalTraceSelector : ISelectObjectEditorSelector
	{
		private readonly VerticalTraceOptions _verticalTrace;

		/// <summary>
		/// Инициализирует новый экземпляр <see cref="VerticalTraceSelector" />.
		/// </summary>
		/// <param name="verticalTrace">Вертикальная трасса.</param>
		public VerticalTraceSelector(VerticalTraceOptions verticalTrace)
		{
			_verticalTrace = verticalTrace;
		}
		#region Implementation of ISelectObjectEditorSelector

		/// <inheritdoc />
		public object Select()
		{
			// Called by the grid's select editor. A null result means the dialog was cancelled and
			// the symbol is unchanged.
			return _verticalTrace.SelectVerticalTraceUgoName();
		}

		#endregion
	}
}
