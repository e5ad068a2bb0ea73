/*
 * Draws a report table in model space from template blocks. An optional header block comes first,
 * and its "NEXT" widget marks where rows begin. Each row is a copy of the row block whose BASE
 * widgets mark the column borders, and IRowFiller fills it and returns its height. The row gets
 * vertical border lines, and the last row also gets a bottom line. Rows stack downward, then each
 * is scaled and moved relative to the user's point. Any missing block or widget, or an exception
 * from the filler, makes Draw return false.
 */
using System;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Extensions;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.Report.ModelSpaceTables
{
	/// <summary>
	///     Отрисовщик таблицы на листе.
	/// </summary>
	[Component]
	internal sealed class ModelSpaceTableDrawer : IModelSpaceTableDrawer
	{
		private readonly IAcadDBSetter _acadDBSetter;
		private readonly IAcadWoLinker _acadServicesLinkService;
		private readonly ICwDatabaseInfo _cwDatabaseInfo;
		private readonly ICadDocumentScale _documentScale;

		public ModelSpaceTableDrawer(ICadDocumentScale documentScale,
			IAcadDBSetter acadDBSetter,
			IAcadWoLinker acadServicesLinkService,
			ICwDatabaseInfo cwDatabaseInfo)
		{
			Guard.ThrowIf.Argument.IsNull(acadServicesLinkService, nameof(acadServicesLinkService));
			Guard.ThrowIf.Argument.IsNull(cwDatabaseInfo, nameof(cwDatabaseInfo));
			Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
			Guard.ThrowIf.Argument.IsNull(documentScale, nameof(documentScale));
			_documentScale = documentScale;
			_acadDBSetter = acadDBSetter;
			_acadServicesLinkService = acadServicesLinkService;
			_cwDatabaseInfo = cwDatabaseInfo;
		}

		/// <summary>
		///     Отрисовка таблицы.
		/// </summary>
		/// <param name="document">Документ.</param>
		/// <param name="templateInformation">Данные о шаблонах.</param>
		/// <param name="rowFiller">Заполнитель строк.</param>
		public bool Draw(
			Point3d userPoint,
			IRpDocument document,
			TemplateInformation templateInformation,
			IRowFiller rowFiller)
		{
			Guard.ThrowIf.Argument.IsNull(rowFiller, nameof(rowFiller));
			Guard.ThrowIf.Argument.IsNull(templateInformation, nameof(templateInformation));
			Guard.ThrowIf.Argument.IsNull(document, nameof(document));
			var currentPosition = userPoint;
			// One paper-to-unit factor scales both the header and every row.
			var scaleCoef = _cwDatabaseInfo.GetPaperScaleToUnit();
			IRpBlock blockParent = document.MakePageModalSpace();
			if (blockParent == null)
				return false;
			// When a header is used, rows are created inside it and start at its NEXT widget, not
			// at the user's point.
			if (templateInformation.HeaderBlockName != null)
			{
				{
					var blockHeader =
						blockParent.MakeBlock(
							templateInformation.FileName,
							templateInformation.HeaderBlockName,
							currentPosition);
					var next = blockHeader?.GetWidget("NEXT");
					if (next == null)
						return false;
					// The header is placed at the user's point divided by the current paper's CAD
					// unit size and is then scaled.
					blockHeader.Position = userPoint / _documentScale.GetCadUnitSize(_acadDBSetter.GetCurrentPaperId());
					blockHeader.SetScale(scaleCoef, scaleCoef);
					currentPosition = next.Position;
					blockParent = blockHeader;
				}
			}

			if (!FillRows(
				userPoint,
				templateInformation,
				rowFiller,
				blockParent,
				currentPosition,
				scaleCoef))
				return false;

			// Reached only when every row has been drawn.
			_acadServicesLinkService.CheckEvents();
			_acadServicesLinkService.CommandEnded();
			return true;
		}

		/// <summary>
		/// Produces BASE, BASE1, BASE2 and so on.
		/// </summary>
		private static string GetBasePointName(int number) =>
			number == 0 ? "BASE" : "BASE" + number;

		private bool FillRows(
			Point3d userPoint,
			TemplateInformation templateInformation,
			IRowFiller rowFiller,
			IRpBlock blockParent,
			Point3d currentPosition,
			double scaleCoef)
		{
			// A table with n columns has n+1 borders. For example, ColumnCount 3 gives BASE,
			// BASE1, BASE2 and BASE3.
			var names = Enumerable.Range(0, templateInformation.ColumnCount + 1).Select(GetBasePointName).ToArray();
			for (var i = 0; i < templateInformation.RowsCount; i++)
			{
				var block = blockParent.MakeBlock(templateInformation.FileName, templateInformation.RowBlockName, currentPosition);

				if (block is null)
				{
					return false;
				}


				// SelectNotNull drops widgets that are absent, so the length check below catches
				// any missing base point.
				var basePoints = names
					.SelectNotNull(block.GetWidget)
					.Select(static widget => widget.Position)
					.ToArray();

				if (basePoints.Length != names.Length)
					return false; // Не удалось найти все базовые точки

				double currentHeightRow;
				try
				{
					currentHeightRow = rowFiller.FillRow(
						i,
						userPoint,
						currentPosition,
						basePoints,
						block);
				}
				catch (Exception)
				{
					return false;
				}

				// Lines are drawn in the block's local coordinates, offset from the first border
				// and running down from 0 to minus the row height. For example, borders at X 10,
				// 40 and 70 give lines at 0, 30 and 60.
				var firstPosX = basePoints[0].X;

				foreach (var basePoint in basePoints)
				{
					var xPoint = basePoint.X - firstPosX;
					block.MakeLine(new Point3d(xPoint, 0, 0), new Point3d(xPoint, -currentHeightRow, 0));
				}

				// Only the last row gets a closing bottom line here.
				if (i == templateInformation.RowsCount - 1)
				{
					block.MakeLine(new Point3d(0, -currentHeightRow, 0),
						new Point3d(basePoints.Last().X - firstPosX, -currentHeightRow, 0));
				}

				// The next row starts one row height lower, measured in unscaled coordinates.
				currentPosition = new Point3d(currentPosition.X, currentPosition.Y - currentHeightRow, currentPosition.Z);
				block.SetScale(scaleCoef, scaleCoef);
				// The block's offset from the user's point is multiplied by the scale factor and
				// added to the scaled base position. For example, an offset of (0,-10) with factor
				// 2 becomes (0,-20).
				block.Position = userPoint / _documentScale.GetCadUnitSize(_acadDBSetter.GetCurrentPaperId()) +
				                 ((block.Position - userPoint) * scaleCoef);
			}

			return true;
		}
	}
}
