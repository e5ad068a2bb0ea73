/*
 * Resets the orientation of selected nodes: Invoke takes the current selection from the open
 * service, keeps only AcadNode instances and sets each one's UGO rotation to Point3d.AxeX, with no
 * angle threshold like the other rotate commands use.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Common.Guard;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Команда сброса поворота объекта cad
	/// </summary>
	[CadCommand.CadCommand]
	public sealed class ResetRotationCadCommand : IResetRotationCadCommand
	{
		/// <summary>
		/// Конструктор <see cref="ResetRotationCadCommand"/>
		/// </summary>
		/// <param name="openService">Сервис открытия платы в среде</param>
		public ResetRotationCadCommand(ICadOpenService openService)
		{
			// The service is checked once here so Invoke can use it without a null test.
			Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
			_openService = openService;
		}


		/// <inheritdoc/>
		public string Group => "CONTEXT_MENU_COMMANDS";
		/// <inheritdoc/>
		public string Name => "RESET_ROTATION";
		/// <inheritdoc/>
		public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenu;


		/// <inheritdoc/>
		public void Invoke()
		{
			var objects = _openService.GetSelectedAcadObjects();
			// Filtering by the concrete AcadNode class skips every selected object that is not
			// one, so a mixed selection changes only its nodes.
			var nodes = objects.OfType<AcadNode>();
			foreach (var node in nodes)
			{
				node.SetUgoRotation(Point3d.AxeX);
			}
		}

		private readonly ICadOpenService _openService;
	}
}
