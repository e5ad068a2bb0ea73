using System;
using Prisarix.Acad.CadCommand;
using Prisarix.ObjectLib.Spatial.Cad.Commands;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands
{
	/// <summary>
	/// Команда добавления помещений
	/// </summary>
	[CadCommand]
	public sealed class AddRoom : ICadCommand
	{
		/// <summary>
		/// Создаёт команду
		/// </summary>
		/// <param name="plans">Комманды над планом здания</param>
		public AddRoom(IPlanCommands plans)
		{
			// AddRooms is the only call this command makes.
			Guard.ThrowIf.Argument.IsNull(plans);

			_plans = plans;
		}

		/// <summary>
		/// Наименование команды
		/// </summary>
		public const string CommandName = "ASU_ADD_ROOM";

		/// <summary>
		/// Комманды над планом здания
		/// </summary>
		private readonly IPlanCommands _plans;

		/// <summary>
		/// Наименование группы
		/// </summary>
		public String Group => "CWP_ASU_TOOLBAR_CMDS";
		
		/// <summary>
		/// Наименование команды
		/// </summary>
		public String Name => CommandName;

		/// <summary>
		/// Тип команды
		/// </summary>
		public CadCommandTypeEnum Type => CadCommandTypeEnum.Document;

		/// <summary>
		/// Действие команды
		/// </summary>
		public void Invoke()
		{
			// создаём помещения
			_plans.AddRooms();
		}
	}
}
