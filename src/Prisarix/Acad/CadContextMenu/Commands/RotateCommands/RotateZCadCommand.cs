using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.Common.Guard;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Команда поворота объекта cad на угол, введенный в диалоговом окне 
	/// </summary>
	[CadCommand.CadCommand]
	public sealed class RotateZCadCommand : RotateWithCustomAngleCommandBase, IRotateZCadCommand
	{
		/// <summary>
		/// Конструктор <see cref="RotateZCadCommand"/>
		/// </summary>
		/// <param name="openService">Сервис открытия платы в среде</param>
		/// <param name="acadHightManager">Менеджер общих команд</param>
		public RotateZCadCommand(ICadOpenService openService, IAcadHightManager acadHightManager) : base(openService, acadHightManager)
		{
		}

		/// <inheritdoc/>
		public override Point3d RotAxe => new Point3d(0, 0, -1);
		/// <inheritdoc/>
		public override string Name => "ROTATE_Z";
	}
}
