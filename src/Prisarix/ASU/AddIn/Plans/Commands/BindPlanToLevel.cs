using System;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands
{
	/// <summary>
	/// Команда привязки подложки к уровню
	/// </summary>
	[CadCommand]
	public sealed class BindPlanToLevel : ICadCommand
	{
		/// <summary>
		/// Создаёт команду
		/// </summary>
		/// <param name="requests">Запросы</param>
		/// <param name="drawing">Рисунок</param>
		/// <param name="commands">Команды САПР</param>
		public BindPlanToLevel(IPlanRequests requests, IPlanDrawing drawing, IAcadCmdService commands)
		{
			// All three services are required.
			Guard.ThrowIf.Argument.IsNull(requests);
			Guard.ThrowIf.Argument.IsNull(drawing);
			Guard.ThrowIf.Argument.IsNull(commands);

			_requests = requests;
			_drawing = drawing;
			_commands = commands;
		}

		/// <summary>
		/// Наименование команды
		/// </summary>
		public const String CommandName = "ASU_BIND_PLAN_TO_LEVEL";

		/// <summary>
		/// Запросы
		/// </summary>
		private readonly IPlanRequests _requests;

		/// <summary>
		/// Рисунок
		/// </summary>
		private readonly IPlanDrawing _drawing;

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
		public CadCommandTypeEnum Type => CadCommandTypeEnum.Application;

		/// <summary>
		/// Действие команды
		/// </summary>
		public void Invoke()
		{
			// проверяем наличие запроса
			if (_requests.PendingBind is not { } request) return;

			// идентификатор подложки
			var paperId = request.PaperIds[0];

			// пытаемся активировать вкладку
			if (_drawing.ActivePaperId != paperId && !_drawing.ShowPaper(paperId))
			{
				// удаляем запрос привязки
				_requests.TakeBind();
			}
			else
			{
				// привязываем
				_commands.SendStringToExecute(BindPlanToLevelPoint.CommandName + '\n');
			}
		}
	}
}
