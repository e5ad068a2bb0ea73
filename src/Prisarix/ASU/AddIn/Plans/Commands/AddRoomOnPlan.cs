using System;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands
{
	/// <summary>
	/// Команда добавления помещения в плане
	/// </summary>
	[CadCommand]
	public sealed class AddRoomOnPlan : ICadCommand
	{
		/// <summary>
		/// Создаёт команду
		/// </summary>
		/// <param name="requests">Запросы</param>
		/// <param name="drawing">Рисунок</param>
		/// <param name="commands">Команды САПР</param>
		public AddRoomOnPlan(IPlanRequests requests, IPlanDrawing drawing, IAcadCmdService commands)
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
		public const String CommandName = "ASU_ADD_ROOM_ON_PLAN";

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
			// получаем запрос
			if (_requests.TakeRooms() is { } request &&

				// пытаемся активировать вкладку
				(_drawing.ActivePaperId == request.PaperId || _drawing.ShowPaper(request.PaperId)))
			{
				// добавляем помещения
				_commands.SendStringToExecute(request.Command + '\n');
			}
		}
	}
}
