using System.Linq;
using Prisarix.Acad;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Предоставляет методы для проверки поддержки команд поворота объекта
	/// </summary>
	public sealed class RotateCommandSupportChecker
	{
		/// <summary>
		/// Поддерживает ли команда поворота объекта выбор
		/// </summary>
		/// <param name="objects">Список выбранных объектов <see cref="IAcadNode"/></param>
		/// <param name="supportedTypes">Список поддерживаемых типов <see cref="WiseObjectType"/>></param>
		/// <exception cref="InvalidArgumentException"><paramref name="objects"/> равно <see langword="null"/>/></exception>
		/// <exception cref="InvalidArgumentException"><paramref name="supportedTypes"/> равно <see langword="null"/></exception>
		/// <returns>Если <see langword="true"/> - поддерживает выбор объектов; в противном случае - <see langword="false"/></returns>
		public bool Support(ReadOnlyCollection<IAcadObject> objects, IEnumerable<WiseObjectType> supportedTypes)
		{
			Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));
			Guard.ThrowIf.Argument.IsNull(supportedTypes, nameof(supportedTypes));

			// Objects that are not nodes are ignored. A mix of traces and components is still
			// supported if every node has an allowed type.
			var acadNodes = objects.OfType<IAcadNode>().ToList();
			// Any is required because All returns true on an empty list. A selection with no nodes
			// therefore hides the command.
			var isSupport = acadNodes.Any() && acadNodes.All(n => supportedTypes.Contains(n.WiseObjectType));
			return isSupport;
		}
	}
}
