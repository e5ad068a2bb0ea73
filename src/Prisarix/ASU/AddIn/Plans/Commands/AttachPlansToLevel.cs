using System;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands
{
	/// <summary>
	/// Команда привязки подложек к уровню
	/// </summary>
	[CadCommand]
	public sealed class AttachPlansToLevel : ICadCommand
	{
		/// <summary>
		/// Создаёт команду
		/// </summary>
		/// <param name="requests">Запросы</param>
		/// <param name="sheets">Коллекция подложек</param>
		/// <param name="commands">Команды САПР</param>
		public AttachPlansToLevel(IPlanRequests requests, IProjectSheetDialogs sheets, IAcadCmdService commands)
		{
			// All three services are required.
			Guard.ThrowIf.Argument.IsNull(requests);
			Guard.ThrowIf.Argument.IsNull(sheets);
			Guard.ThrowIf.Argument.IsNull(commands);

			_requests = requests;
			_sheets = sheets;
			_commands = commands;
		}

		/// <summary>
		/// Наименование команды
		/// </summary>
		public const String CommandName = "ASU_ATTACH_PLANS_TO_LEVEL";

		/// <summary>
		/// Запросы
		/// </summary>
		private readonly IPlanRequests _requests;

		/// <summary>
		/// Коллекция подложек
		/// </summary>
		private readonly IProjectSheetDialogs _sheets;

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
			if (_requests.TakeAttachPlans() is not { } levelId) return;

			// запрашиваем подложки
			if (_sheets.AttachSheets() is var ids and { IsEmpty: false })
			{
				// запоминаем запрос привязки
				_requests.Bind(ids, levelId);

				// привязываем
				_commands.SendStringToExecute(BindPlanToLevel.CommandName + '\n');
			}
		}
	}
}
