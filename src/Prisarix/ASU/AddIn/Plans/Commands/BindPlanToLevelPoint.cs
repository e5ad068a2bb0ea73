using System;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.Spatial.Cad.Commands;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands
{
	/// <summary>
	/// Команда привязки подложки к уровню в указанную точку
	/// </summary>
	[CadCommand]
	public sealed class BindPlanToLevelPoint : ICadCommand
	{
		/// <summary>
		/// Создаёт команду
		/// </summary>
		/// <param name="requests">Запросы</param>
		/// <param name="plans">Комманды над планом здания</param>
		/// <param name="commands">Команды САПР</param>
		public BindPlanToLevelPoint(IPlanRequests requests, IPlanCommands plans, IAcadCmdService commands)
		{
			// All three services are required.
			Guard.ThrowIf.Argument.IsNull(requests);
			Guard.ThrowIf.Argument.IsNull(plans);
			Guard.ThrowIf.Argument.IsNull(commands);

			_requests = requests;
			_plans = plans;
			_commands = commands;
		}
		/// <summary>
		/// Наименование команды
		/// </summary>
		public const String CommandName = "ASU_BIND_PLAN_TO_LEVEL_POINT";

		/// <summary>
		/// Запросы
		/// </summary>
		private readonly IPlanRequests _requests;

		/// <summary>
		/// Комманды над планом здания
		/// </summary>
		private readonly IPlanCommands _plans;

		/// <summary>
		/// Команды САПР
		/// </summary>
		private readonly IAcadCmdService _commands;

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
			// получаем запрос
			if (_requests.TakeBind() is not { } request) return;

			// привязываем
			if (!_plans.BindSheet(request.PaperIds[0], request.LevelId) || request.PaperIds.Length == 1) return;

			// перепосылаем запрос
			_requests.Bind(request.PaperIds.RemoveAt(0), request.LevelId);

			// привязываем
			_commands.SendStringToExecute(BindPlanToLevel.CommandName + '\n');
		}
	}
}
