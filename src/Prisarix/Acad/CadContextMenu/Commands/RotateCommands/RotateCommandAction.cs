using System.Linq;
using Prisarix;
using System.Collections.Generic;
using Prisarix.Acad;
using Prisarix.Acad.ObjectService;
using Prisarix.Common.Guard;
using Prisarix.Extensions;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Выполняет действия команды поворота
	/// </summary>
	public sealed class RotateCommandAction
	{
		/// <summary>
		/// Повернуть объекты
		/// </summary>
		/// <param name="objects">Список <see cref="IAcadObject"/> для поворота</param>
		/// <param name="angle">Угол</param>
		/// <param name="rotAxe">Ось</param>
		/// <exception cref="InvalidArgumentException"><paramref name="objects"/> равно <see langword="null"/></exception>
		public void Invoke(IReadOnlyList<IAcadObject> objects, double angle, Point3d rotAxe)
		{
			Guard.ThrowIf.Argument.IsNull(objects, nameof(objects));

			// Angles within 1e-05 radians of zero are a no-op, so a zero or cancelled custom angle
			// rotates nothing.
			if (angle.IsZero(1e-05))
			{
				return;
			}

			// Objects that are not nodes are skipped without any error.
			objects.OfType<IAcadNode>().ForEach(n => n.Rotate(angle, rotAxe));
		}
	}
}
