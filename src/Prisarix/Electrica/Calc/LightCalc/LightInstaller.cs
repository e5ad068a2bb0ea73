using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.CAE.RoomsAndFloors;
using Prisarix.Extensions;
using Prisarix.ObjectLib.ESN;
using Prisarix.ObjectLib.ESN.CalcObject;
using Prisarix.ObjectLib.ESN.Db.DbImpl;
using Prisarix.ObjectLib.ESN.LumRoomData;
using Prisarix.ObjectLib.ESN.ElContours;
using Prisarix.SCS;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.Electrica.Calc.LightCalc
{
  using System;
  using static Prisarix.Acad.AcadContour;
  using Guard;

  [Component]
  public sealed class LightInstaller : ILightInstaller
  {
    private readonly IWoObjectFactory _woObjectFactory;
    private readonly IUgoBaseComponent _ugoBaseComponent;
    private readonly IUgoTypes _ugoTypes;

    public LightInstaller(IWoObjectFactory woObjectFactory, IUgoBaseComponent ugoBaseComponent, IUgoTypes ugoTypes)
    {
      _woObjectFactory = woObjectFactory;
      _ugoBaseComponent = ugoBaseComponent;
      _ugoTypes = ugoTypes;
    }

    /// <summary>
    /// Запускает расстановку выбранного УГО освещения в помещении (всего, не по столам).
    /// </summary>
    /// <param name="room">Помещение</param>
    /// <param name="lighting">УГО освещения</param>
    /// <param name="roomData">Данные расчета помещения</param>
    /// <param name="lightCoordCalcParams">Параметры расчета размещения УГО освещения в помещении</param>
    /// <param name="lightingCount">Тип количества уставновленных светильников</param>
    public bool InstallLightingsForRoom(
      RoomContour room,
      DbElLighting lighting,
      ElLumRoomData roomData,
      LightCoordCalcParams lightCoordCalcParams,
      LightingCountType lightingCount
    )
    {
      if (!_ugoBaseComponent.ShowUgoBase(out var lightingUgo, _ugoTypes.GetTypeId(typeof(ElLighting)), typeof(DbElLighting), lighting.DbId, isBackable: false))
        return false;

      return InstallLightingsForRoom(room, lighting, roomData, lightCoordCalcParams, lightingCount, lightingUgo);
    }

    /// <summary>
    /// Запускает расстановку выбранного УГО освещения в помещении (по отдельным столам).
    /// </summary>
    /// <param name="room">Помещение</param>
    /// <param name="lighting">УГО освещения</param>
    /// <param name="roomData">Данные расчета помещения</param>
    /// <param name="lightCoordCalcParams">Параметры расчета размещения УГО освещения в помещении</param>
    /// <param name="lightingCount">Тип количества уставновленных светильников</param>
    public bool InstallLightingsForRoom(
      RoomContour room,
      DbElLighting lighting,
      ElLumRoomData roomData,
      LightCoordCalcParams lightCoordCalcParams,
      LightingCountType lightingCount,
      WoUgoData lightingUgo
    )
    {
      // расставляем только по существующим раскетам, а не пересчитываем светильники в столах

      DetachAllLightingFromRoom(room, roomData);

      // Each work area in RectList is paired by index with the room's contour rectangle, so both
      // lists must stay in the same order and length.
      for (var rectIndex = 0; rectIndex < roomData.RectList.Count; rectIndex++)
      {
        var rectData = roomData.RectList[rectIndex];
        var contourRect = room.GetContourRect(rectIndex);

        InstallLightings(
          room,
          lighting,
          roomData,
          rectData,
          contourRect,
          lightingUgo,
          lightCoordCalcParams,
          lightingCount
        );
      }

      room.Save();

      return true;
    }

    /// <summary>
    /// Запускает расстановку выбранного УГО освещения в помещении (по отдельным столам).
    /// </summary>
    /// <param name="room">Помещение</param>
    /// <param name="lighting">УГО освещения</param>
    /// <param name="roomData">Данные расчета помещения</param>
    /// <param name="rectData">Данные расчета стола освещения</param>
    /// <param name="contourRect">Контур прямоугольника</param>
    /// <param name="lightCoordCalcParams">Параметры расчета размещения УГО освещения в помещении</param>
    /// <param name="lightingCount">Тип количества уставновленных светильников</param>
    public bool InstallLightingsForRect(
      RoomContour room,
      DbElLighting lighting,
      ElLumRoomData roomData,
      CwRoomRectData rectData,
      AcadCountourRect contourRect,
      LightCoordCalcParams lightCoordCalcParams,
      LightingCountType lightingCount
    )
    {
      // расставляем только по существующим раскетам, а не пересчитываем светильники в столах

      if (!_ugoBaseComponent.ShowUgoBase(out var lightingUgo, _ugoTypes.GetTypeId(typeof(ElLighting)), typeof(DbElLighting), lighting.DbId, isBackable: false))
        return false;

      DetachAllLightingFromRoomRect(room, contourRect, roomData);

      InstallLightings(
        room,
        lighting,
        roomData,
        rectData,
        contourRect,
        lightingUgo,
        lightCoordCalcParams,
        lightingCount
      );

      room.Save();

      return true;
    }


    private void InstallLightings(
      RoomContour room,
      DbElLighting lighting,
      ElLumRoomData roomData,
      CwRoomRectData rectData,
      AcadCountourRect contourRect,
      WoUgoData ugoData,
      LightCoordCalcParams lightCoordCalcParams,
      LightingCountType lightingCount
    )
    {
      // The Actual choice uses the installed count and illuminance; otherwise the calculated
      // values are used.
      var lightCount = lightingCount == LightingCountType.Actual ? rectData.ActualLightCount : rectData.CalculatedLightCount;
      var calcLux = lightingCount == LightingCountType.Actual ? rectData.ActualIllumination : rectData.Illumination;

      var lightInstData = new LightDataWrp(rectData.CalculatedLightCount, lightCount, rectData.Illumination, calcLux)
      {
        InstallationHeight = roomData.LumRoomData.LightingMountHeightMm
      };

      roomData.LumRoomData.CalcLux = lightInstData.ActIlumination;
      // Counts are added per work area, which is why every caller resets them before placing
      // lights (the mounted count to the luminaires left in the room's other work areas).
      roomData.LumRoomData.MountedLightingsCount += (int) lightInstData.ActualLightCount;
      roomData.LumRoomData.CalcLightingsCount += (int) lightInstData.CalculatedLightCount;

      roomData.LumRoomData.LightingDbId = lighting.DbId;
      roomData.LumRoomData.KiCalcComplete = true;
      // New positions make any earlier point-method result stale, so it is marked as not done.
      roomData.LumRoomData.PmCalcComplete = false;

      lightInstData.LightCoordCalcParams = lightCoordCalcParams;

      var roomExts = room.GetExtension<ElRoomExtension>();

      roomExts.LumRoomData.LightingMountHeightMm = lightInstData.InstallationHeight;
      roomExts.LumRoomData.CalcLux = Math.Round(calcLux, 0);

      // The room index and efficiency are shown only when the room has a single work area; with
      // several there is no one value, so a dash is stored.
      if (roomData.RectList.Count == 1 && rectData.CalcList.Count > 0)
      {
        var calc = rectData.CalcList[0];

        roomExts.LumRoomData.Ki = DoubleParser.ToString(Math.Round(calc.RoomIdx, 2), null);
        roomExts.LumRoomData.Eta = DoubleParser.ToString(Math.Round(calc.Eta, 2), null);
      }
      else
      {
        roomExts.LumRoomData.Ki = "-";
        roomExts.LumRoomData.Eta = "-";
      }

      // Only the sign of this edge's Y is used, to flip the rotation below. The unsigned angle
      // from the X axis cannot tell clockwise from counter-clockwise.
      var pntMin = contourRect.Vertecies[2] - contourRect.Vertecies[1];

      var roomRotation = MathUtils.AngleBetweenVectors(new Point3d(1, 0, 0), contourRect.Vertecies[2] - contourRect.Vertecies[1]);
      var rectRotation = CalculateLightingsRotateAngle(contourRect, roomRotation);

      if (pntMin.Y < 0)
      {
        roomRotation *= -1;
        rectRotation *= -1;
      }

      var setPositions = new List<Point3d>();

      // The precomputed positions are rotated into copies and stay as calculated, so placing
      // the same data again gives the same points.
      for (var i = 0; i < lightCount; i++)
      {
        var position = rectData.LightPositions[i].GetRotated(new Point3d(0, 0, 1), roomRotation);

        // Positions are relative to the corner the layout was computed from. That is vertex 1 for
        // a counter-clockwise contour and vertex 0 otherwise.
        var pntStart = contourRect.IsNotClockwise ? contourRect.Vertecies[1] : contourRect.Vertecies[0];

        setPositions.Add(pntStart + position);
      }

      SetLightingOnPlan(setPositions, lighting, lightInstData, ugoData, room, rectRotation);
    }

    /// <summary>
    /// Returns the rotation for the luminaire symbols. It adds a quarter turn when the first edge
    /// is longer than the second, so the symbols run along the longer side.
    /// </summary>
    private double CalculateLightingsRotateAngle(AcadCountourRect contourRect, double roomRotation)
    {
      var angle = roomRotation;

      // Only rectangles with four vertices get the long-side adjustment; any other contour keeps
      // the room rotation.
      if (contourRect.Vertecies.Count != 4)
      {
        return angle;
      }

      var v1 = contourRect.Vertecies[1] - contourRect.Vertecies[0];
      var v2 = contourRect.Vertecies[2] - contourRect.Vertecies[1];

      var v1Length = v1.Length();
      var v2Length = v2.Length();

      if (v1Length > v2Length) //если высота стола превышает длину - светильники надо развернуть вдоль высоты
        angle += Math.PI / 2;

      return angle;
    }

    private void SetLightingOnPlan(
      List<Point3d> setPositions,
      DbElLighting lighting,
      LightDataWrp lightInstData,
      WoUgoData ugoData,
      RoomContour room,
      double rectRotation
    )
    {
      // The property page is turned off while objects are created so that no dialog opens for each
      // luminaire. The finally block restores the caller's setting even if creation throws.
      var tmp = _woObjectFactory.IsShowPropPageOnCreate;

      _woObjectFactory.IsShowPropPageOnCreate = false;

      var net = room.Net;

      try
      {
        foreach (var pos in setPositions)
        {
          // If creation gives anything other than ElLighting, placement stops. Luminaires already
          // created stay on the plan.
          if (_woObjectFactory.CreateObject(net, ugoData, typeof(ElLighting), pos, rectRotation, new Point3d(0, 0, 1)) is not ElLighting esnLighting)
            return;

          esnLighting.DbId = lighting.DbId;
          esnLighting.MountingHeightMm = lightInstData.InstallationHeight;

          esnLighting.SaveMe();
          // UpdateView is needed after saving; without it the symbol may appear slightly offset
          // once the calculation is applied.
          esnLighting.UpdateView();        // обновляем вид для объекта, иначе после применения расчета может быть небольшое смещение
        }
      }
      finally
      {
        _woObjectFactory.IsShowPropPageOnCreate = tmp;
      }
    }

    /// <summary>
    /// Удаление всех Светильников со всех столов
    /// </summary>
    private void DetachAllLightingFromRoom(AcadContour room, IElLumRoomData roomData)
    {
      // Every luminaire inside the room contour is removed, whichever work area it belongs to.
      var lightToDelete = room.Net.ModelAreaData.GetObjectsInsideArea<ElLighting>(room, true);

      DeleteLightsAndResetLightsCount(roomData, lightToDelete);
    }

    private static void DeleteLightsAndResetLightsCount(IElLumRoomData roomData, List<ElLighting> lightToDelete)
    {
      foreach (var light in lightToDelete)
        light.Delete();

      roomData.LumRoomData.MountedLightingsCount = 0;
      roomData.LumRoomData.CalcLightingsCount = 0;
    }

    /// <summary>
    /// Удаление всех Светильников с нужного стола
    /// </summary>
    private void DetachAllLightingFromRoomRect(AcadContour room, AcadCountourRect contourRect, IElLumRoomData roomData)
    {
      // Only luminaires whose position lies inside this work area are removed. The mounted total
      // then counts the luminaires left in the other work areas; the calculated total is still
      // reset to zero, so it counts only the lights placed afterwards.
      var lightsInRoom = room.Net.ModelAreaData.GetObjectsInsideArea<ElLighting>(room, true);
      var lightToDelete = lightsInRoom
                              .Where(light => contourRect.IsPointInside(light.AreaPosition))
                              .ToList();

      DeleteLightsAndResetLightsCount(roomData, lightToDelete);
      roomData.LumRoomData.MountedLightingsCount = lightsInRoom.Count - lightToDelete.Count;
    }
  }
}
