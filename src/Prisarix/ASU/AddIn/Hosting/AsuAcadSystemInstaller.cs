using Prisarix.ASU.AddIn.Reports;
using Prisarix.Data.DataBaseMager;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.Hosting
{
	/// <summary> Установщик системы EvviVel/EvviVel-APS </summary>
	[Component]
	public sealed class AsuAcadSystemInstaller : IAsuAcadSystemInstaller
	{
		readonly Acad.IWoObjectFactory _woObjectFactory;
		readonly IDataBaseManager _dataBaseManagerSrv;
		readonly IAsuReportsInstaller _reportsInstaller;
		readonly IAsuNotesInstaller _notesInstaller;


		public AsuAcadSystemInstaller(Acad.IWoObjectFactory woObjectFactory, IDataBaseManager dataBaseManagerSrv,
											IAsuReportsInstaller reportsInstaller, IAsuNotesInstaller notesInstaller)
		{
			Guard.ThrowIf.Argument.IsNull(woObjectFactory);
			Guard.ThrowIf.Argument.IsNull(dataBaseManagerSrv);
			Guard.ThrowIf.Argument.IsNull(reportsInstaller);
			Guard.ThrowIf.Argument.IsNull(notesInstaller);

			_woObjectFactory = woObjectFactory;
			_dataBaseManagerSrv = dataBaseManagerSrv;
			_reportsInstaller = reportsInstaller;
			_notesInstaller = notesInstaller;
		}

		/// <summary>
		/// Sets the record codes and the project database file name before the report and callout
		/// services are installed, so those services start with the subsystem's own values.
		/// </summary>
		public void InstallAcadSystem()
		{
			// Указоние утилитам, ЧТО в проекте АСУ ПС объекты записываются в базу данных
			// с иными кодами, нежели чем в прочих проектах Welteren
			_woObjectFactory.WoDataSettings.NodeDataId = 2025;
			// The three codes are fixed per subsystem; objects written with one set of codes are
			// told apart from those of other projects, so changing them affects how stored objects
			// are read.
			_woObjectFactory.WoDataSettings.ConnDataId = 2001;
			_woObjectFactory.WoDataSettings.FittDataId = 2060;

			// указание ИМЕНИ файла базы данных проекта
			// определит начальное значение пути для записи / чтения базы данных проекта
			_dataBaseManagerSrv.DbNewFile = "asu_dbnew";

			// Установка сервиса графических отчётов
			_reportsInstaller.Install();

			// Установка сервиса выносок
			_notesInstaller.Install();
		}
	}
}
