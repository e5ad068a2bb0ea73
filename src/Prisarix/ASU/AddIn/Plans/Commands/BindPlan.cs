using System;
using Prisarix.Acad.CadCommand;
using Prisarix.ObjectLib.Spatial.Cad.Commands;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands
{
	/// <summary>
	/// Команда привязки подложки
	/// </summary>
	[CadCommand]
	public sealed class BindPlan : ICadCommand
	{
		/// <summary>
		/// Создаёт команду
		/// </summary>
		/// <param name="plans">Комманды над планом здания</param>
		public BindPlan(IPlanCommands plans)
		{
			// BindActiveSheet works on whatever sheet is active, unlike BindPlanToLevelPoint.
			Guard.ThrowIf.Argument.IsNull(plans);

			_plans = plans;
		}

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
		public String Name => "ASU_BIND_PLAN";

		/// <summary>
		/// Тип команды
		/// </summary>
		public CadCommandTypeEnum Type => CadCommandTypeEnum.Document;

		/// <summary>
		/// Действие команды
		/// </summary>
		public void Invoke() { _plans.BindActiveSheet(); }
	}
}
