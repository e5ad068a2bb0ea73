/*
 * Defines the context-menu command ROTATE_TO_RIGHT for RotateCadCommandBase: +90 degrees in
 * radians (≈ 1.5708) about the axis (0, 0, -1), the same axis as the left rotation with the
 * opposite sign.
 */
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Команда поворота объекта на 90 градусов вправо
	/// </summary>
	[CadCommand.CadCommand]
	public sealed class RotateToRightCadCommand : RotateCadCommandBase, IRotateToRightCadCommand
	{
		/// <summary>
		/// The open service is passed to the base unchanged, and this class keeps no state of its
		/// own.
		/// </summary>
		public RotateToRightCadCommand(ICadOpenService openService) : base(openService)
		{
		}

		/// <inheritdoc/>
		public override double Angle => 90d * System.Math.PI / 180;
		/// <inheritdoc/>
		public override Point3d RotAxe => new Point3d(0, 0, -1);
		/// <inheritdoc/>
		public override string Name => "ROTATE_TO_RIGHT";
	}
}
