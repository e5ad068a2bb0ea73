/*
 * Places one schema of the first selected object on the drawing as a block. Invoke reads a schema
 * index into Index, has the object write that schema to a file, asks the user for a drop point,
 * then inserts the file as a block on a page from MakePageModalSpace and positions it using the
 * paper's unit size. Early exits return silently, while any exception inside the try block ends in
 * a warning message.
 */
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.CadCommand;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.ObjectService;
using Prisarix.CAE.Db;
using Prisarix.CAE.Db.DbDevice;
using Prisarix.Common.Guard;
using Prisarix.Platform.Localization;
using Prisarix.Platform.PlatformIfaces;
using Prisarix.Utils.Point3d;
using Prisarix;

namespace Prisarix.Acad.CadContextMenu.Commands.SchemaOnPlan
{
	/// <summary>
	/// Команда схемы на плане
	/// </summary>
	public abstract class SchemaOnPlanCadCommand<T> : ISchemaOnPlanCadCommand
		where T : class, IDwgSchemaListObject
	{
		protected SchemaOnPlanCadCommand(
			ICadDocumentScale documentScale,
			IEngProjectService engProjectService,
			IScaledSelectionService scaledSelectionService,
			IAcadReportService acadReportService,
			IAcadDBSetter acadDBSetter,
			IAcadWoLinker acadWoLinker,
			ICadOpenService openService,
			IMessageBox messageBox,
			IAcadArxService acadArxService)
		{
			Guard.ThrowIf.Argument.IsNull(acadArxService, nameof(acadArxService));
			Guard.ThrowIf.Argument.IsNull(openService, nameof(openService));
			Guard.ThrowIf.Argument.IsNull(messageBox, nameof(messageBox));
			Guard.ThrowIf.Argument.IsNull(engProjectService, nameof(engProjectService));
			Guard.ThrowIf.Argument.IsNull(scaledSelectionService, nameof(scaledSelectionService));
			Guard.ThrowIf.Argument.IsNull(acadReportService, nameof(acadReportService));
			Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
			Guard.ThrowIf.Argument.IsNull(acadWoLinker, nameof(acadWoLinker));
			Guard.ThrowIf.Argument.IsNull(documentScale, nameof(documentScale));

			_documentScale = documentScale;
			_engProjectService = engProjectService;
			_scaledSelectionService = scaledSelectionService;
			_acadReportService = acadReportService;
			_acadDBSetter = acadDBSetter;
			_acadWoLinker = acadWoLinker;
			_openService = openService;
			_messageBox = messageBox;
			_acadArxService = acadArxService;
		}


		/// <inheritdoc/>
		public string Group => "CONTEXT_MENU_COMMANDS";
		/// <inheritdoc/>
		public abstract string Name { get; }
		/// <inheritdoc/>
		public CadCommandTypeEnum Type => CadCommandTypeEnum.ContextMenu;
		/// <inheritdoc/>
		public int Index { get; set; }

		/// <inheritdoc/>
		public void Invoke()
		{
			var objects = _openService.GetSelectedAcadObjects();
			// The null check sits outside the try, so a missing selection throws to the caller
			// instead of showing the warning.
			Guard.ThrowIf.Variable.IsNull(objects, nameof(objects));

			try
			{
				CadWindowHelper.ActivateCadWindow(_engProjectService);

				// The value comes from acadGetDouble with an empty prompt and is truncated by the
				// int cast, so 2.9 becomes 2; this overwrites any Index set from outside.
				Index = (int)_acadArxService.acadGetDouble(string.Empty);

				var movingObject = objects.FirstOrDefault() as T;
				var dwgSchemaObject = movingObject?.DbDwgSchemaObject;
				// Stops when the first object is not T, has no schema object, or the index is at
				// or past the end of the list, such as Index 3 with three schemas.
				if (dwgSchemaObject == null || dwgSchemaObject.DbDwgSchemaList.Count <= Index)
				{
					return;
				}
				movingObject.CreateSchemaFile(dwgSchemaObject, Index);

				var dropPoint = new Point3d();
				var scaledSelectionResult = _scaledSelectionService.SelectUserPoint(out dropPoint, "\n" + PlatformLocalizationDictionary.COMMAND_PLAN_PICK_TO_POINT.GetLocalizedString());
				// Any result other than eOk from the point pick ends the command before a block is
				// made.
				if (scaledSelectionResult != ErrCode.eOk)
				{
					return;
				}

				var rpDocument = _acadReportService.CurDocument();
				var rpPage = rpDocument.MakePageModalSpace(string.Empty);
				var rpBlock = rpPage?.MakeBlock(movingObject.DwgSchemaFilePath, dropPoint, true);
				// A null page or a null block ends the command without a message.
				if (rpBlock == null)
				{
					return;
				}

				// The stored position is the picked point divided by the CAD unit size of the
				// current paper.
				rpBlock.Position = dropPoint / _documentScale.GetCadUnitSize(_acadDBSetter.GetCurrentPaperId());
				_acadWoLinker.CheckEvents();
				// The linker is notified only on this success path, after the block has been
				// positioned.
				_acadWoLinker.CommandEnded();
			}
			catch
			{
				// Every exception from the window activation through the linker calls lands here
				// and is replaced by this warning; it is not rethrown.
				_messageBox.Show(PlatformLocalizationDictionary.PLAN_SCHEMA_IS_BROKEN.GetLocalizedString(),
					PlatformLocalizationDictionary.PLAN_SCHEMA_IS_BROKEN_TITLE.GetLocalizedString(),
					MessageBoxButton.OK, MessageBoxImage.Warning);
			}
		}

		private readonly IAcadReportService _acadReportService;
		private readonly IAcadWoLinker _acadWoLinker;
		private readonly IAcadDBSetter _acadDBSetter;
		private readonly ICadDocumentScale _documentScale;
		private readonly IMessageBox _messageBox;
		private readonly ICadOpenService _openService;
		private readonly IEngProjectService _engProjectService;
		private readonly IScaledSelectionService _scaledSelectionService;
		private readonly IAcadArxService _acadArxService;
	}
}
