/*
 * Shared base for rotate commands: a subclass supplies Angle and RotAxe, and Invoke fetches the
 * current selection and passes it with those values to a new RotateCommandAction, which returns
 * early for angles near zero and rotates only IAcadNode objects.
 */
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Common.Guard;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Неявная команда поворота объекта
	/// </summary>
	public abstract class RotateCadCommandBase : IRotateCadCommandBase
	{
		protected RotateCadCommandBase(ICadOpenService openService)
		{
			Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
			_openService = openService;
		}

		/// <inheritdoc/>
		public abstract double Angle { get; }
		/// <inheritdoc/>
		public abstract Point3d RotAxe { get; }
		/// <inheritdoc/>
		public string Group => "CONTEXT_MENU_COMMANDS";
		/// <inheritdoc/>
		public abstract string Name { get; }
		/// <inheritdoc/>
		public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenu;


		/// <inheritdoc/>
		public void Invoke()
		{
			var objects = _openService.GetSelectedAcadObjects();
			Guard.ThrowIf.Variable.IsNull(objects, nameof(objects));

			var action = new RotateCommandAction();
			// Angle and RotAxe are read here at call time; Rotate180CadCommand, for instance,
			// yields 180·π/180 = π radians about (0, 0, -1).
			action.Invoke(objects, Angle, RotAxe);
		}

		private readonly ICadOpenService _openService;
	}
}
