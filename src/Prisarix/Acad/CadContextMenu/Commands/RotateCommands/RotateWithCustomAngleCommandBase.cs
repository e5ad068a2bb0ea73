using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.Common.Guard;

namespace Prisarix.Acad.CadContextMenu.Commands.RotateCommands
{
	/// <summary>
	/// Базовый класс для создания и использования команд поворота объекта на указанный пользователем угол
	/// </summary>
	public abstract class RotateWithCustomAngleCommandBase : RotateCadCommandBase, IRotateWithCustomAngleCommandBase
	{
		/// <summary>
		/// Конструктор <see cref="RotateWithCustomAngleCommandBase"/>
		/// </summary>
		/// <param name="openService">Сервис открытия платы в среде</param>
		/// <param name="acadHightManager">Менеджер общих команд</param>
		/// <exception cref="InvalidArgumentException"><paramref name="acadHightManager"/> равно <see langword="null"/></exception>
		protected RotateWithCustomAngleCommandBase(ICadOpenService openService, IAcadHightManager acadHightManager) : base(openService)
		{
			Guard.ThrowIf.Argument.IsNull(acadHightManager, nameof(acadHightManager));
			_acadHightManager = acadHightManager;
		}


		/// <inheritdoc/>
		public override double Angle
		{
			get
			{
				// The angle is requested on every get, so each read of Angle prompts the user
				// again. The base class reads it once per Invoke.
				_acadHightManager.GetRotationAngle(out var angle);
				return angle;
			}
		}

		private readonly IAcadHightManager _acadHightManager;
	}
}
