using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Common.Guard;

namespace Prisarix.Acad.CadContextMenu.Commands.TraceCommands
{
	/// <summary>
	/// Предоставляет методы для проверки поддержки команды изменения ориентации трассы
	/// </summary>
	public sealed class ChangeTraceOrientationCommandSupportChecker
	{
		/// <summary>
		/// Поддерживает ли команда изменения ориентации трассы выбор объектов
		/// </summary>
		/// <param name="objects">Список выбранных элементов <see cref="IAcadObject"/></param>
		/// <exception cref="InvalidArgumentException"><paramref name="objects"/> равно <see langword="null"/></exception>
		/// <returns>Если <see langword="true"/> - поддерживает выбор объектов; в противном случае - <see langword="false"/></returns>
		public bool Support(IReadOnlyList<IAcadObject> objects)
		{
			Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

			// An empty selection is rejected explicitly, since All returns true on an empty list.
			// Any object that is not a trace, even one among many traces, hides the command.
			var isSupport = objects.Count != 0 && objects.All(o => o is IAcadTrace);
			return isSupport;
		}
	}
}
