using System;
using Prisarix.Acad.CadCommand;
using Prisarix.ObjectLib.Spatial.Cad.Commands;
using Prisarix.ObjectLib.Spatial.Cad.Drawing;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands
{
	/// <summary>
	/// Команда создания подложки к уровню
	/// </summary>
	[CadCommand]
	public sealed class CreatePlanOnLevel : ICadCommand
	{
		/// <summary>
		/// Создаёт команду
		/// </summary>
		/// <param name="requests">Запросы</param>
		/// <param name="sheets">Коллекция подложек</param>
		/// <param name="plans">Комманды над планом здания</param>
		public CreatePlanOnLevel(IPlanRequests requests, IProjectSheetDialogs sheets, IPlanCommands plans)
		{
			// All three services are required.
			Guard.ThrowIf.Argument.IsNull(requests);
			Guard.ThrowIf.Argument.IsNull(sheets);
			Guard.ThrowIf.Argument.IsNull(plans);

			_requests = requests;
			_sheets = sheets;
			_plans = plans;
		}

		/// <summary>
		/// Наименование команды
		/// </summary>
		public const String CommandName = "ASU_CREATE_PLAN_ON_LEVEL";

		/// <summary>
		/// Запросы
		/// </summary>
		private readonly IPlanRequests _requests;

		/// <summary>
		/// Коллекция подложек
		/// </summary>
		private readonly IProjectSheetDialogs _sheets;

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
		public CadCommandTypeEnum Type => CadCommandTypeEnum.Application;

		/// <summary>
		/// Действие команды
		/// </summary>
		public void Invoke()
		{
			// получаем запрос
			if (_requests.TakeCreatePlan() is var levelId and not null &&

				// создаём подложку
				_sheets.CreateSheet() is var paperId and not null)
			{
				// привязываем
				_plans.BindAtOrigin(paperId.Value, levelId.Value);
			}
		}
	}
}
