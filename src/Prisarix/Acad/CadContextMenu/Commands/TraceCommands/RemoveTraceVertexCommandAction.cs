using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Common.Guard;

namespace Prisarix.Acad.CadContextMenu.Commands.TraceCommands
{
	/// <summary>
	/// Выполняет действия команды удаления вершины трассы
	/// </summary>
	public sealed class RemoveTraceVertexCommandAction
	{
		/// <summary>
		/// Конструктор <see cref="RemoveTraceVertexCommandAction"/>
		/// </summary>
		/// <param name="woConnectorSplitter">Интерфейс инкапсулирует ф-ии работы с коннекторами</param>
		public RemoveTraceVertexCommandAction(IWoConnectorSplitter woConnectorSplitter)
		{
			Guard.ThrowIf.Argument.IsNull(woConnectorSplitter, nameof(woConnectorSplitter));
			_woConnectorSplitter = woConnectorSplitter;
		}


		/// <summary>
		/// Выполняет команды удаления вершины трассы
		/// </summary>
		/// <param name="objects">Список выбранных элементов <see cref="IAcadObject"/></param>
		/// <exception cref="InvalidArgumentException"><paramref name="objects"/> равно <see langword="null"/></exception>
		public void Invoke(IReadOnlyList<IAcadObject> objects)
		{
			// The guard rejects only null; an empty list still throws at the index below.
			Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

			// Only the first selected object is used. This relies on the support checker allowing
			// exactly one trace, so callers must check Support before Invoke.
			var acId = objects[0].AcId;
			_woConnectorSplitter.RemoveVertex(acId);
		}

		private readonly IWoConnectorSplitter _woConnectorSplitter;
	}
}
