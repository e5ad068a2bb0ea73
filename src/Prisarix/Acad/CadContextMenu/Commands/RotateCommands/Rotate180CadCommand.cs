using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.ObjectService;
using Prisarix.Common.Guard;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Команда поворота объекта cad на 180 градусов
	/// </summary>
	[CadCommand.CadCommand]
	public sealed class Rotate180CadCommand : RotateCadCommandBase, IRotate180CadCommand
	{
		/// <summary>
		/// Конструктор <see cref="Rotate180CadCommand"/>
		/// </summary>
		/// <param name="openService">Сервис открытия платы в среде</param>
		public Rotate180CadCommand(ICadOpenService openService) : base(openService)
		{
		}

		/// <inheritdoc/>
		public override double Angle => 180d * System.Math.PI / 180;
		/// <inheritdoc/>
		public override Point3d RotAxe => new Point3d(0, 0, -1);
		/// <inheritdoc/>
		public override string Name => "ROTATE_180";
	}
}
