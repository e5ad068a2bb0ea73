using System;
using Prisarix.Acad.CadCommand;
using Prisarix.ObjectLib.Spatial.Cad.Commands;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Plans.Commands
{
	/// <summary>
	/// Команда выбора обозначения обозначения
	/// </summary>
	[CadCommand]
	public sealed class ChooseSign : ICadCommand
	{
		/// <summary>
		/// Создаёт команду
		/// </summary>
		/// <param name="requests">Запросы</param>
		/// <param name="plans">Комманды над планом здания</param>
		public ChooseSign(IPlanRequests requests, IPlanCommands plans)
		{
			// Both dependencies are required.
			Guard.ThrowIf.Argument.IsNull(requests);
			Guard.ThrowIf.Argument.IsNull(plans);

			_requests = requests;
			_plans = plans;
		}

		/// <summary>
		/// Наименование команды
		/// </summary>
		public const String CommandName = "ASU_CHOOSE_SIGN";

		/// <summary>
		/// Запросы
		/// </summary>
		private readonly IPlanRequests _requests;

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
			if (_requests.TakeChooseSign() is var keys and { IsEmpty: false }) 
			{
				// запрашиваем обозначение
				_plans.ChooseSign(keys); 
			}
		}
	}
}
