/*
 * Edits the named rectangles kept on one contour by adding, removing, renaming and listing them.
 * AddRect makes a temporary auxiliary contour-rectangle object and has the user draw it. It then
 * reads the vertices scaled to the document's unit size, asks for a name through the name service
 * and stores the rectangle on the contour, deleting the temporary object whether or not this
 * succeeds. Renames and removals address a rectangle by its index, and GetAcadCountourRects turns
 * each stored rectangle into a RoomZoneModel with sizes divided by 1000.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Guard;
using Prisarix.Acad;
using Prisarix.Acad.Ifaces.Contours;
using Prisarix.CAE.Localization;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Platform.Localization;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.CAE.RoomsAndFloors.RoomZeonEditor.Model;

public sealed class RoomZoneEditorModel : IRoomZoneEditorModel
{
	private readonly IWoFactory _woFactory;
	private readonly IAcadContour _acadContour;
	private readonly IRoomZoneNameService _roomZoneNameService;
	private readonly ICadDocumentScale _cadDocumentScale;

	public RoomZoneEditorModel(IWoFactory woFactory, IAcadContour acadContour,
		IRoomZoneNameService roomZoneNameService, ICadDocumentScale cadDocumentScale)
	{
		Ensure.That(cadDocumentScale).IsNotNull();
		Ensure.That(woFactory).IsNotNull();
		Ensure.That(acadContour).IsNotNull();
		Ensure.That(roomZoneNameService).IsNotNull();
		
		_woFactory = woFactory;
		_acadContour = acadContour;
		_roomZoneNameService = roomZoneNameService;
		_cadDocumentScale = cadDocumentScale;
	}

	public bool ShowOnPlan
	{
		get => _acadContour.IsRectOnPlan;
		set => _acadContour.IsRectOnPlan = value;
	}

	public void AddRect()
	{
		using IWsWoWrapper woWrapper = _woFactory.NewWsWoWrapper();

		CreateWoWrapper(woWrapper);
		SetScaleFactor(woWrapper);

		try
		{
			ErrCode errCode = woWrapper.Draw(woWrapper.ObjId);
			if (errCode != ErrCode.exOk)
			{
				// Any draw result other than exOk adds nothing, and the finally block still
				// deletes the temporary object.
				return;
			}

			List<Point3d> rectVertices = [.. GetVertexArray(woWrapper)];

			ConstantSet<string> existingRectNames = _acadContour.CountourRectArray.ToConstantSet();
			string defaultName = GetDefaultName();
			string safeName = _roomZoneNameService.GetZoneName(defaultName, existingRectNames);
			// A cancelled name dialog returns null, so the rectangle is still added under the
			// default name.
			safeName = string.IsNullOrEmpty(safeName) ? defaultName : safeName;
			
			_acadContour.AddRect(rectVertices, safeName);
		}
		finally
		{
			woWrapper.Delete();
		}
	}

	public void RemoveRect(RoomZoneModel zone)
	{
		Ensure.That(zone).IsNotNull();

		_acadContour.RemRect(zone.Index);
	}

	public void RenameRect(RoomZoneModel zone)
	{
		Ensure.That(zone).IsNotNull();

		// The zone's own entry is left out by position, so keeping its current name does not count
		// as taken.
		ConstantSet<string> existingRectNames = _acadContour.CountourRectArray
			.Where((_, i) => i != zone.Index)
			.ToConstantSet();
		
		string newName = _roomZoneNameService.GetZoneName(zone.Name, existingRectNames);
		// Nothing changes when the dialog is cancelled or returns the same name.
		if (string.IsNullOrEmpty(newName) || newName == zone.Name)
		{
			return;
		}

		_acadContour.SetRectName(zone.Index, newName);
	}

	public IEnumerable<RoomZoneModel> GetAcadCountourRects()
	{
		int count = _acadContour.CountourRectArray.Count;

		List<RoomZoneModel> roomZoneModels = new List<RoomZoneModel>(count);
		for (int i = 0; i < count; i++)
		{
			var rect = _acadContour.GetContourRect(i);
			string name = _acadContour.CountourRectArray[i];

			int index = rect.Index;
			// Sizes are divided by 1000 and rounded to two places, and area uses the rounded
			// values: Hsize 2500 and Wsize 3200 give 2.5, 3.2 and 8.
			double height = Math.Round(rect.Hsize / 1000d, 2);
			double width = Math.Round(rect.Wsize / 1000d, 2);
			double area = Math.Round(height * width, 2);
			
			RoomZoneModel roomZone = new RoomZoneModel(index, name, height, width, area);
			roomZoneModels.Add(roomZone);
		}

		return roomZoneModels;
	}

	private static void CreateWoWrapper(IWsWoWrapper woWrapper)
	{
		ObjectId parentId = ObjectId.Null;
		woWrapper.Create(WiseObjectType.otAuxiliary, ClassType.ctContourRect, -1, parentId, parentId);
	}

	private static void SetScaleFactor(IWsWoWrapper woWrapper)
	{
		woWrapper.Open();

		((IWoWorker)woWrapper).ScaleFactor = 1;

		woWrapper.Close();
	}

	private IEnumerable<Point3d> GetVertexArray(IWsWoWrapper woWrapper)
	{
		woWrapper.Open();
		
		Point3d[] vertices = woWrapper.GetVertexArray();
		
		woWrapper.Close();

		// Vertices are multiplied by the unit size of the wrapper's paper, which is read after the
		// object is closed.
		double unitSize = _cadDocumentScale.GetCadUnitSize(woWrapper.GetPaperId());
		
		return vertices.Select(p => p * unitSize);
	}

	private string GetDefaultName()
	{
		// Numbering follows the current rectangle count, so with two rectangles stored the default
		// name ends in 3.
		int index = _acadContour.CountourRectArray.Count + 1;
		return $"{CaeProjectLocalizationDictionary.ПрямоугольнаяОбласть.GetLocalizedString()} {index}";
	}
}
