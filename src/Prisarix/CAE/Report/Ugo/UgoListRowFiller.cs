/*
 * Fills the rows of a model-space table for the UGO list report with symbols and text. Each row
 * comes from the data list passed to the constructor and is picked by row number. FillRow reads
 * the row block's named widgets and sizes the row from its description text. MakeUgo then places
 * one of two things at the row's vertical middle: a copy of the source element's symbol, or a
 * short trace drawn between two point symbols. It then writes the note into the title widget.
 * FillRow returns the unscaled row height, which the caller uses as the step to the next row.
 */
namespace Prisarix.CAE.Report.Ugo
{
	using System;
	using System.Collections.Generic;
	using Prisarix.Acad;
	using Prisarix.Acad.Interop.NativeComponent;
	using Prisarix.Acad.Net;
	using Prisarix.CAE.Report.ModelSpaceTables;
	using Prisarix.CAE.Report.UgoList;
	using Prisarix.Studio;
	using Prisarix.Studio.Utils;
	using Prisarix.Utils;
	using Prisarix.Utils.Point3d;


	[Prisarix.Utils.Component(Singletone = false)]
	internal sealed class UgoListRowFiller : IUgoListRowFiller, IRowFiller
	{
		/// <summary>
		/// Symbol name looked up in CreateTrace for the two end points of a sample trace.
		/// </summary>
		private const string PointUgo = "UGO_LIST_POINT";
		/// <summary>
		/// Share of the distance from the row start to the BASE1 position given to the symbol. It
		/// sets the note's X offset and is also passed to the location corrector.
		/// </summary>
		private const double UgoRawOccupiedSpace = 0.6;
		private readonly IReadOnlyList<UgoDataRow> _ugoDataRows;
		private readonly ICadDocumentScale _documentScale;
		private readonly IAcadDBSetter _acadDBSetter;
		private readonly IWoUgoManager _woUgoManager;
		private readonly IWoObjectFactory _woObjectFactory;
		private readonly IAcadTraceManager _acadTraceManager;
		private readonly ICwDatabaseInfo _cwDatabaseInfo;
		private readonly IUgoCreateParams _ugoCreateParams;
		private readonly IUgoLocationCorrector _ugoLocationCorrector;


		public UgoListRowFiller(
			IReadOnlyList<UgoDataRow> ugoDataRows,
			ICadDocumentScale documentScale,
			IAcadDBSetter acadDBSetter,
			IWoUgoManager woUgoManager,
			IWoObjectFactory woObjectFactory,
			IAcadTraceManager acadTraceManager,
			ICwDatabaseInfo cwDatabaseInfo,
			IUgoLocationCorrector ugoLocationCorrector,
			IUgoCreateParams ugoCreateParams)
		{
			Guard.ThrowIf.Argument.IsNull(cwDatabaseInfo, nameof(cwDatabaseInfo));
			Guard.ThrowIf.Argument.IsNull(acadTraceManager, nameof(acadTraceManager));
			Guard.ThrowIf.Argument.IsNull(woUgoManager, nameof(woUgoManager));
			Guard.ThrowIf.Argument.IsNull(woObjectFactory, nameof(woObjectFactory));
			Guard.ThrowIf.Argument.IsNull(acadDBSetter, nameof(acadDBSetter));
			Guard.ThrowIf.Argument.IsNull(documentScale, nameof(documentScale));
			Guard.ThrowIf.Argument.IsNull(ugoDataRows, nameof(ugoDataRows));
			Guard.ThrowIf.Argument.IsNull(ugoLocationCorrector, nameof(ugoLocationCorrector));
			Guard.ThrowIf.Argument.IsNull(ugoCreateParams, nameof(ugoCreateParams));
			_ugoDataRows = ugoDataRows;
			_documentScale = documentScale;
			_acadDBSetter = acadDBSetter;
			_woUgoManager = woUgoManager;
			_woObjectFactory = woObjectFactory;
			_acadTraceManager = acadTraceManager;
			_cwDatabaseInfo = cwDatabaseInfo;
			_ugoLocationCorrector = ugoLocationCorrector;
			_ugoCreateParams = ugoCreateParams;
		}


		/// <summary>
		/// The block must contain all six named widgets, or an ArgumentException is thrown.
		/// basePoints must hold at least two points, because index 1 is read. The bool result of
		/// MakeUgo is ignored, so the returned height is the same whether the symbol was created or
		/// not.
		/// </summary>
		public double FillRow(int rowNumber, Point3d userSelectPosition, Point3d currentPosition, IReadOnlyList<Point3d> basePoints, IRpBlock rowBlock)
		{
			Guard.ThrowIf.Argument.IsNull(basePoints, nameof(basePoints));
			Guard.ThrowIf.Argument.IsNull(rowBlock, nameof(rowBlock));
			var minSideWidget = rowBlock.GetWidget("SHIFT");
			var minHeightWidget = rowBlock.GetWidget("MIN_H");
			var descriptionText = rowBlock.GetWidget("DESCRIPTION") as IRpText;
			var titleText = rowBlock.GetWidget("TITLE") as IRpText;
			var basePoint1 = rowBlock.GetWidget("BASE");
			var basePoint2 = rowBlock.GetWidget("BASE1");

			if (minSideWidget == null
				|| minHeightWidget == null
				|| descriptionText == null
				|| titleText == null
				|| basePoint1 == null
				|| basePoint2 == null) 
			{
				throw new ArgumentException("Incorrect block format");
			}

			var row = _ugoDataRows[rowNumber];
			descriptionText.SetText(row.Description);

			// Height of the description after its text is set. The row grows with it.
			var rowDescriptionHeight = descriptionText.ActualHeight;

			// высота строки.
			var rowHeight = minSideWidget.Position.Y - currentPosition.Y;

			if (rowHeight < 0)
			{
				rowHeight *= -1;
			}

			// Twice the shift margin plus the text height, but never less than the distance down
			// to MIN_H. Example: SHIFT at Y -2 and current Y 0 give a margin of 2. With text
			// height 3 that is 7. If MIN_H is at Y -8 the minimum is 8, so the row height is 8.
			rowHeight = Math.Max(
				2 * rowHeight + rowDescriptionHeight,
				currentPosition.Y - minHeightWidget.Position.Y);

			double rowWidth = basePoint2.Position.X - basePoint1.Position.X;

			double scaleCoef = _cwDatabaseInfo.GetPaperScaleToUnit();

			// y is passed negative because rows grow downward. Height and width are scaled to
			// paper units for fitting the symbol, while the returned height stays unscaled.
			MakeUgo(
				userSelectPosition,
				currentPosition,
				scaleCoef,
				basePoints[1],
				titleText,
				row,
				-rowHeight,
				rowHeight * scaleCoef,
				rowWidth * scaleCoef);

			return rowHeight;
		}


		/// <summary>
		/// Создать УГО.
		/// </summary>
		/// <param name="startPoint">Точка вставки таблицы.</param>
		/// <param name="rowPos">Текущая позиция в таблице.</param>
		/// <param name="scaleCoef">Коефициент масштабирования.</param>
		/// <param name="base1WidgetPosition">Позиция виджета Base1.</param>
		/// <param name="textWidget">Виджет для текста отметки.</param>
		/// <param name="row">Строка с данными для отчета.</param>
		/// <param name="y">Смещение следующей строки таблицы.</param>
		/// <param name="rowHeight">Высота строки.</param>
		/// <param name="rowWidth">Ширина строки.</param>
		private bool MakeUgo(
			Point3d startPoint,
			Point3d rowPos,
			double scaleCoef,
			Point3d base1WidgetPosition,
			IRpText textWidget,
			UgoDataRow row,
			double y,
			double rowHeight,
			double rowWidth)
		{
			var planPosition = rowPos;
			// X is RelativeX of the way from the row start to BASE1. Y is half of y below the row
			// top, which puts it at the row's middle.
			planPosition = new Point3d(
				rowPos.X + (base1WidgetPosition.X - rowPos.X) * _ugoCreateParams.RelativeX,
				rowPos.Y + y * 0.5,
				planPosition.Z);
			// Scales only the offset from the table insertion point, so the insertion point itself
			// stays fixed. Example: start (0,0), plan (10,-4), combined factor 2, result (20,-8).
			var position = startPoint + (planPosition - startPoint) * scaleCoef * _documentScale.GetCadUnitSize(_acadDBSetter.GetCurrentPaperId());

			if (row.IsTrace)
			{
				if (!CreateTrace(_ugoCreateParams.Scale * scaleCoef, row, position))
				{
					return false;
				}
			}
			else if (!CreateElement(row, position, rowHeight, rowWidth))
			{
				return false;
			}

			if (textWidget == null)
			{
				return false;
			}

			// The note is placed at 60% of the distance to BASE1 and half a row down. These
			// offsets are not added to rowPos.
			textWidget.SetText(_ugoCreateParams.GetUgoText(row.UgoNote));
			var raw = (base1WidgetPosition.X - rowPos.X) * UgoRawOccupiedSpace;
			var col = y * 0.5;
			var posignForPos = new Point3d(raw, col, rowPos.Z);
			textWidget.Position = posignForPos;

			return true;
		}


		/// <summary>
		/// Создать УГО-элемент.
		/// </summary>
		/// <param name="row">Строка с данными для отчета.</param>
		/// <param name="planPosition">Позиция для вставки.</param>
		/// <returns></returns>
		private bool CreateElement(UgoDataRow row, Point3d planPosition, double rowHeight, double rowWidth)
		{
			// Only AcadNode rows can be copied, and the node's symbol data must load. Otherwise
			// nothing is drawn and false is returned.
			if (!(row.UgoObject is AcadNode acadNode))
			{
				return false;
			}

			if (_woUgoManager.GetWoUgoData(acadNode.AcId, out WoUgoData ugoData) != ErrCode.WU_OK)
			{
				return false;
			}

			var newObjId = _woUgoManager.CopyUgoViewToDb(acadNode.UgoId);

			// A null copy still counts as success: true is returned with no element drawn.
			if (newObjId.IsNull)
			{
				return true;
			}

			if (!(_woObjectFactory.CreateObject(acadNode.Net, newObjId, typeof(AcadSchemaElement), planPosition,
				0.0, new Point3d(0, 0, 1)) is AcadSchemaElement newNode))
			{
				return false;
			}

			// The copy is cleared of its connection points.
			newNode.RemoveAllCpPoints();

			bool isOnTrace = ApplicationInformation.ApplicationType == ApplicationTypeEnum.CaeProject
				|| ApplicationInformation.ApplicationType == ApplicationTypeEnum.CaeBoM;

			// The corrector returns the scale and position that fit the symbol into the scaled row
			// height and width.
			var options = _ugoLocationCorrector.CorrectUgoPositionAndScale(
				newNode,
				rowHeight,
				rowWidth,
				planPosition,
				UgoRawOccupiedSpace,
				isOnTrace);

			newNode.ScaleFactor = options.Scale;
			newNode.MoveToPosition(options.Position);

			var sourceNode = (AcadNode)row.UgoObject;

			// The layer is copied before SetAcadLayer, so that it exists in the target paper when
			// the source lies on another one.
			if (sourceNode.AcId.paperId != newNode.AcId.paperId)
			{
				_woUgoManager.CopyLayerToDb(sourceNode.LayerName, sourceNode.AcId.paperId, newNode.AcId.paperId);
			}

			// назначить нужный слой.
			newNode.SetAcadLayer(sourceNode.LayerName);
			newNode.Save();

			return true;
		}


		/// <summary>
		/// Создать УГО-трассы.
		/// </summary>
		/// <param name="scaleCoef">Коефициент масштабирования.</param>
		/// <param name="row">Строка с данными для отчета.</param>
		/// <param name="planPosition">Позиция для вставки.</param>
		/// <returns></returns>
		private bool CreateTrace(double scaleCoef, UgoDataRow row, Point3d planPosition)
		{
			if (!(row.UgoObject is AcadTrace objTrace))
			{
				return false;
			}

			var objId = new ObjectId();

			// If the point symbol lookup fails, objId stays a default ObjectId and is still passed
			// to CreateObject for both ends.
			if (_woUgoManager.GetUgoData(PointUgo, out WoUgoData ugoData) == ErrCode.WU_OK)
			{
				_woUgoManager.GetUgoId(out objId, ugoData.FileName, ugoData.UgoName);
			}

			// The end points lie len either side of the position. Example: Scale 1 and scaleCoef 2
			// give len 10, so the segment is 20 long.
			double len = 5 * scaleCoef;
			var point1 = new Point3d(planPosition.X - len, planPosition.Y, planPosition.Z);
			var point2 = new Point3d(planPosition.X + len, planPosition.Y, planPosition.Z);

			var sourceObj1 = _woObjectFactory.CreateObject(objTrace.Net, objId, typeof(AcadSchemaElement), point1, 0.0, new Point3d(0, 0, 1)) as AcadSchemaElement;
			var sourceObj2 = _woObjectFactory.CreateObject(objTrace.Net, objId, typeof(AcadSchemaElement), point2, 0.0, new Point3d(0, 0, 1)) as AcadSchemaElement;

			if (sourceObj1 == null || sourceObj2 == null)
			{
				return false;
			}

			// A row-specific trace layer wins over the source trace's own layer.
			string layerName = !string.IsNullOrEmpty(row.TraceLayerName) ? row.TraceLayerName : objTrace.LayerName;

			if (objTrace.AcId.paperId != sourceObj1.AcId.paperId)
			{
				_woUgoManager.CopyLayerToDb(layerName, objTrace.AcId.paperId, sourceObj1.AcId.paperId);
			}

			// The new trace links the two point elements by their ids and end points.
			var newPTrace = _acadTraceManager.LinkObjects<AcadSchemaTrace>(
				sourceObj1.Net,
				sourceObj1.AcId,
				sourceObj2.AcId,
				point1,
				point2);

			row.AboveTraceTextCreator?.Create(newPTrace);

			newPTrace.SetAcadLayer(layerName);
			sourceObj1.SetAcadLayer(layerName);
			sourceObj2.SetAcadLayer(layerName);
			// The trace and both end points are saved.
			newPTrace.Save();
			sourceObj1.Save();
			sourceObj2.Save();

			return true;
		}
	}
}
