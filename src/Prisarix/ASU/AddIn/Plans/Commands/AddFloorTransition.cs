using System;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Acad;
using Prisarix.Acad.Net;
using Prisarix.ObjectLib.WireCommon.Traces;
using Prisarix.ObjectLib.ASU.Db.Localization;
using Prisarix.Acad.CadCommand;

namespace Prisarix.ASU.AddIn.Plans.Commands
{
	/// <summary>
	/// Команда добавления перехода между этажами
	/// </summary>
	[CadCommand]
	public sealed class AddFloorTransition : ICadCommand
	{
		/// <summary>
		/// Создаёт команду
		/// </summary>
		/// <param name="creator">Создатель площадок для клемников по подложке</param>
		/// <param name="nets">Источник новых связей</param>
		public AddFloorTransition(IAcadNodeFromUgoCreator creator, IAcadNetFactory nets)
		{
			// Both dependencies are required before the command can run.
			Guard.ThrowIf.Argument.IsNull(creator);
			Guard.ThrowIf.Argument.IsNull(nets);

			// Each Invoke asks the factory for a new net, so each floor transition gets its own
			// net.
			_creator = creator;
			_nets = nets;
		}

		/// <summary>
		/// Наименование команды
		/// </summary>
		public const string CommandName = "ASU_ADD_FLOOR_TRANSITION";

		/// <summary>
		/// Создатель площадок для клемников по подложке
		/// </summary>
		private readonly IAcadNodeFromUgoCreator _creator;

		/// <summary>
		/// Источник новых связей
		/// </summary>
		private readonly IAcadNetFactory _nets;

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
			// создаём площадку
			_creator.CreateFromUgoBase(_nets.NewNet(), typeof(Prisarix.ObjectLib.WireCommon.Traces.Trace.ScsVerticalStand), false);
		}
	}
}
