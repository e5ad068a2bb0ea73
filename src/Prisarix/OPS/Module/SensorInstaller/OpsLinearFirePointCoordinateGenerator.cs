/*
 * Computes start and end points of linear sensor beams for a rectangular zone, in drawing units
 * where one metre is 1000. SetCoefficients derives a coverage length from the sensor type and zone
 * height, and halves it for two-sensor coverage or double cover. GetByLength cuts the zone length
 * into equal cells and centres one segment in each. GetPoints repeats those segments at row
 * positions across the width taken from the grid row generator. GetLinearSensorByNumber repeats
 * them at a given count of evenly spaced positions, with the axes swapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.CAE.RoomsAndFloors.EntityInstaller;
using Prisarix.OPS.Db.Enums;
using Prisarix.Utils;
using Prisarix.Utils.Point3d;

namespace Prisarix.OPS.Module.SensorInstaller;

[Component]
internal sealed class OpsLinearFirePointCoordinateGenerator : IOpsLinearFirePointCoordGenerator
{
    private const double SensorOffset = 0.5;

    private readonly OpsFireLinearSensorTypeEnum _sensorType;
    private readonly bool _isDoubleCover;
    private readonly PointEntityRowGridCoordinatesGenerator _rowGridCoordinatesGenerator;

    public OpsLinearFirePointCoordinateGenerator(Quantizer quantizer, OpsFireLinearSensorTypeEnum fsType, bool isDoubleCover)
    {
        _sensorType = fsType;
        _isDoubleCover = isDoubleCover;
        _rowGridCoordinatesGenerator = new PointEntityRowGridCoordinatesGenerator(isDoubleCover, quantizer);
    }

    public IReadOnlyList<LinearSensorCoord> GetPoints(IEntityToRectZoneInstallData installData, double sensorMaxLength)
    {

        Guard.ThrowIf.Argument.IsNull(installData, nameof(installData));


        #region ПОСТАНОВКА ДЛИННОЙ СТОРОНЫ ЗОНЫ, вдоль оси Х ===

        const double mToInDvg = 1000.0;  // Cоответствие метров и чертежных координат 


        // maxWallLength is always half of maxPointLength, and it is the margin GetByLength
        // reserves at each end of the zone.
        SetCoefficients(out var maxPointLength, out var maxWallLength, installData);


        // sensorMaxLength, not the coefficient, becomes the cell step and the segment length
        // inside GetByLength. The coefficient only sets the end margins.
        var list1 = GetByLength(installData.ZoneLength, maxWallLength, sensorMaxLength);

        //--- распределяем по ширине ---

        var gridRow1 = new EntitiesGridRow(installData.ZoneWidth, installData.ZoneLength);

        var list2 = GetRowSensors(gridRow1, maxPointLength);


        var pointsList = new List<LinearSensorCoord>();

        // Rows are the outer loop, so the result lists every segment of the first row, then every
        // segment of the next. Its size is rows times segments.
        foreach (var item2 in list2)
        {
            foreach (var item1 in list1)
            {
                var x1 = item1.FirstC1.X * mToInDvg;
                var y1 = item1.FirstC2.X * mToInDvg;
                var x = item2.X * mToInDvg;

                // Both ends share the row position as Y and differ only in X, so each beam lies
                // parallel to the X axis.
                var coord1 = new Point3d(x1, x, 0);
                var coord2 = new Point3d(y1, x, 0);

                var linerPoint = new LinearSensorCoord(coord1, coord2);

                pointsList.Add(linerPoint);
            }
        }

        #endregion ПОСТАНОВКА ДЛИННОЙ СТОРОНЫ ЗОНЫ, вдоль оси Х ===

        return pointsList;
    }

    /// <summary>
    /// Splits length rL into linCount equal cells and centres a segment of half-length sEl1 in
    /// each. Example: rL 20, maxWallLength 2.5 and maxPointLength 12 give gridHeigth 15, linCount
    /// 2, and cells of 10 centred at 5 and 15. The half-length 6 exceeds 5, so it becomes 4.75,
    /// which yields segments [0.25, 9.75] and [10.25, 19.75]. Only X is set on the returned points.
    /// </summary>
    private List<LinearSensorCoord> GetByLength(double rL, double maxWallLength, double maxPointLength)
    {

        var listFirstCoordSensor = new List<LinearSensorCoord>();


        //--- расчет координат вдоль длинной стороны ---


        var minOffset = 0.25;   // Зазор получателя и зоны границы зоны/контура защиты


        //--- решение вопроса с мощщностью датчика,
        //--- если размер зоны больше чем мощность одного датчика в одном направлении
        var gridHeigth = rL - maxWallLength * 2d;


        //--- определение количества датчиков и шаг их расстановки --- 
        int linCount;

        // A zone no longer than both end margins gets a single segment centred on the whole
        // length.
        if (gridHeigth <= 0)      // ----- ЕСЛИ ГЕОМЕТРИЯ ПОМЕЩЕНИЯ МЕНЬШЕ МОЩНОСТИ ОДНОГО ДАТЧИКА
        {
            linCount = 1;
        }
        else
        {
            linCount = (int)Math.Ceiling(gridHeigth / maxPointLength);
        }


        var sEl = rL / linCount;

        var startPosEl = sEl / 2;
        var sEl1 = maxPointLength / 2;

        // Caps the segment so it stays minOffset short of each cell edge, which keeps neighbouring
        // segments apart.
        if (sEl1 > (sEl / 2))
        {
            sEl1 = (sEl / 2) - minOffset;
        }

        for (var i = 0; i < linCount; i++)
        {
            var df1 = startPosEl - sEl1;
            var df2 = startPosEl + sEl1;

            //--- точки начала и конца линии дыма (координаты)
            var firstC1 = new Point3d(df1, 0, 0);
            var firstC2 = new Point3d(df2, 0, 0);

            var linerPoint = new LinearSensorCoord(firstC1, firstC2);

            listFirstCoordSensor.Add(linerPoint);

            startPosEl = startPosEl + sEl;
        }
        return listFirstCoordSensor;
    }

    /// <summary>
    /// Example: a type other than SmokeLine at zone height 5 gets 4.5. With two sensors per zone or
    /// double cover it becomes 2.25, and maxWallLength is then 1.125. SmokeLine ignores height and
    /// starts from 9.0.
    /// </summary>
    private void SetCoefficients(out double maxPointLength, out double maxWallLength, IEntityToRectZoneInstallData data)
    {
        // --- Длина датчика, Предельная ширина помещения вдоль стены

        //--- определяем размер датчика

        if (_sensorType == OpsFireLinearSensorTypeEnum.SmokeLine)// ЕСЛИ ОТРАЖАТЕЛЬНЫЙ, ТО 9 берем
        {
            //--- ПОСТОЯННАЯ 9 ДЛЯ:  - ОТРАЖАТЕЛ ИЗВ
            maxPointLength = 9.0;
        }
        else
        {
            //---  ТАБЛИЧНОЕ ЗНАЧЕНИЕ ПРОСТЫЕ ЛУЧЕВЫЕ

            if (data.ZoneHeight <= 3.5)  //--- высота помещения в метрах
            {
                maxPointLength = 5.0;
            }
            else if (data.ZoneHeight > 3.5 && data.ZoneHeight <= 6)
            {
                maxPointLength = 4.5;
            }
            else if (data.ZoneHeight > 6 && data.ZoneHeight <= 9)
            {
                maxPointLength = 4.0;
            }
            else
            {
                // Every height above 6 gives 4.0, the same as the band up to 9.
                maxPointLength = 4.0;
            }
        }


        //--- определяем количество датчиков по высоте
        if (data.GetPointEntitiesToCoverZone() == 2 || _isDoubleCover)
        {
            //--- определяем длину линии дыма
            maxPointLength = maxPointLength / 2;
        }
        maxWallLength = maxPointLength / 2;
    }

    /// <summary>
    /// Places count evenly spaced lines across the width, each repeating every segment from
    /// GetByLength, with the width position as X and the segment ends as Y. Example: width 9 and
    /// count 2 give rowDistance 3 and X positions 3000 and 6000. A count of 0 or less returns an
    /// empty list.
    /// </summary>
    public IReadOnlyList<LinearSensorCoord> GetLinearSensorByNumber(IEntityToRectZoneInstallData installData,
        double sensorMaxLength,
        int count)
    {
        const double mToInDvg = 1000.0;  // Cоответствие метров и чертежных координат 


        var rowDistance = installData.ZoneWidth / (count + 1);

        SetCoefficients(out var maxPointLength,
            out var maxWallLength,
            installData);
        var list1 = GetByLength(installData.ZoneLength,
            maxWallLength,
            sensorMaxLength);

        var result = new List<LinearSensorCoord>();

        foreach (var item1 in list1)
        {
            // Reset for each segment, so every segment starts again from the first position.
            var startX = rowDistance * mToInDvg;
            var item1X1 = item1.FirstC1.X * mToInDvg;
            var item1X2 = item1.FirstC2.X * mToInDvg;

            for (int i = 0; i < count; i++)
            {
                var coord1 = new Point3d(startX, item1X1, 0);
                var coord2 = new Point3d(startX, item1X2, 0);
                var linerPoint = new LinearSensorCoord(coord1, coord2);

                result.Add(linerPoint);

                startX += rowDistance * mToInDvg;
            }
        }

        return result;
    }

    /// <summary>
    /// Double cover passes the coefficient unchanged because SetCoefficients has already halved it,
    /// and otherwise it is halved here. Example at height 3: single cover with algorithm A gives
    /// 2.5, double cover also gives 2.5, and algorithm C without double cover gives 1.25.
    /// </summary>
    private List<Point3d> GetRowSensors(EntitiesGridRow gridRow, double maxPointLength)
    {

        if (_isDoubleCover)
        {
            _rowGridCoordinatesGenerator.SetEntitiesInRow(gridRow, maxPointLength);
        }
        else
        {
            _rowGridCoordinatesGenerator.SetEntitiesInRow(gridRow, maxPointLength / 2);
        }

        // The row's Entities are read after SetEntitiesInRow, so that call must come first. ToList
        // copies them into a new list.
        return gridRow.Entities.ToList();
    }
}
