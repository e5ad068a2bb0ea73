using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Common.Guard;

namespace Prisarix.Acad.CadContextMenu.Commands.TraceCommands
{
	/// <summary>
	/// Предоставляет методы для проверки поддержки команды удаления вершины трассы
	/// </summary>
	public sealed class TraceVertexCommandsSupportChecker
	{
		/// <summary>
		/// Поддерживает ли команда выбор объектов
		/// </summary>
		/// <param name="objects">Список выбранных элементов <see cref="IAcadObject"/></param>
		/// <exception cref="InvalidArgumentException"><paramref name="objects"/> равно <see langword="null"/></exception>
		/// <returns>Если <see langword="true"/> - поддерживает выбор объектов; в противном случае - <see langword="false"/></returns>
		public bool Support(IReadOnlyList<IAcadObject> objects)
		{
			Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

			// Exactly one selected object is required, because vertex removal acts on the first
			// object alone. Two traces selected together hide the command.
			var isSupport = objects.Count == 1 && objects.First() is IAcadTrace;
			return isSupport;
		}
	}
}
