using System;
using System.Collections.Immutable;
using System.IO;
using DocumentFormat.OpenXml.Packaging;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.ASU.AddIn.Localization;
using Prisarix.ASU.AddIn.ProjectFiles;
using Prisarix.ASU.AddIn.Reconciliation;
using Prisarix.ASU.ProjectEditor.Checks;
using Prisarix.ASU.ProjectEditor.Composition;
using Prisarix.CAE.RoomsAndFloors.IfcRoomImport.Interfaces;
using Prisarix.ObjectLib.Spatial.Import;
using Prisarix.Platform.Localization;
using Prisarix.Utils;

namespace Prisarix.ASU.AddIn.CadCommand
{
	/// <summary> Служба работы с документами проекта </summary>
	[Component]
	public sealed class AsuProjectDocuments : IAsuProjectDocuments
	{
		readonly IAcadCmdService _commands;
		readonly IIfcBuildingImporter _ifcBuildings;
		readonly IDocumentRequests _requests;

		/// <summary> CTOP </summary>
		/// <param name="commands"> Сервис для работы с транзакциями САПР </param>
		/// <param name="ifcBuildings"> Библиотека по работе с файлами IFC </param>
		/// <param name="requests"> Служба отправки запросов к документам </param>
		public AsuProjectDocuments(IAcadCmdService commands, IIfcBuildingImporter ifcBuildings,
											IDocumentRequests requests)
		{
			Guard.ThrowIf.Argument.IsNull(commands);
			Guard.ThrowIf.Argument.IsNull(ifcBuildings);
			Guard.ThrowIf.Argument.IsNull(requests);

			_commands = commands;
			_ifcBuildings = ifcBuildings;
			_requests = requests;
		}

		/// <summary> Отправить пользовательскую команду построения схемы деления </summary>
		public void DrawDivisionScheme()
		{
			// The trailing newline acts as Enter, so the CAD command runs without further input.
			_commands.SendStringToExecute("ASU_DIVISION_SCHEME\n");
		}

		/// <summary> Отправить пользовательскую команду для построения схемы расстановки технических средств АСУ ТС </summary>
		public void DrawStructuralScheme()
		{
			_commands.SendStringToExecute("ASU_STRUCTURAL_SCHEME\n");
		}

		/// <summary> Отправить пользовательскую команду построения схемы автоматизации </summary>
		public void DrawAutomationScheme()
		{
			_commands.SendStringToExecute("ASU_AUTOMATION_SCHEME\n");
		}

		/// <summary>
		/// The node ids are stored before the command is sent, because the command runs later and
		/// takes them from the request service.
		/// </summary>
		public void DrawAutomationSchemeOf(ImmutableArray<int> nodeIds)
		{
			_requests.AutomationScheme(nodeIds);

			_commands.SendStringToExecute("ASU_PICKED_AUTOMATION_SCHEME\n");
		}

		public ReconciliationReading ReadIoTable(string path)
		{
			Guard.ThrowIf.Argument.IsNull(path);


			var name = Path.GetFileName(path);

			try
			{
				// ReadWrite sharing lets the table be read while another program still has it
				// open.
				using var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
				var table = IoTableFile.Read(stream, name);
				// A null table means the file holds no I/O table; this is reported as a failed
				// reading rather than thrown.
				return table is null
					? ReconciliationReading.Failed(
						string.Format(AsuAddinLocalizationDictionary.В_0_НетТаблицыIO.GetLocalizedString(),
										name))
					: ReconciliationReading.Read(
						new IoReconciliation(table));
			}
			catch (Exception e) when (e is IOException
											or UnauthorizedAccessException
											//---  IoTableFile.Read() ---
											or InvalidDataException
											or FormatException
											or OpenXmlPackageException
											or System.Xml.XmlException)
			{
				// Read and format errors become a failed reading that carries the file name and
				// the error message; other exception types still propagate.
				return ReconciliationReading.Failed(string.Format(
															   AsuAddinLocalizationDictionary.НеУдалосьПрочитать_0__1_.GetLocalizedString(),
															   name, e.Message)
				);
			}
		}

		public SourceBuilding ReadIfcRooms()
		{
			var views = _ifcBuildings.GetBuildings();
			// No buildings gives null instead of an empty source.
			return views.Count == 0
					  ? null
					  : BuildingViews.ToSource(views);
		}
	}
}
