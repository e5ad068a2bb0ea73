/*
 * Static helpers that link canals to traces and fittings. They read the canals at a joint, create
 * a fitting data object on an Acad object, and sort the angle between traces into a bend type
 * using a fixed tolerance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad;
using Prisarix.Acad.SlopeTraceKit;
using Prisarix.Common.Nets;
using Prisarix.Extensions;
using Prisarix.ModuleBase;
using Prisarix.ObjectLib.WireCommon.Db;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TrayCanal.DbGutterConfig;
using Prisarix.ObjectLib.WireCommon.Db.DbWireCanals.TubeCanal.DbFittings;
using Prisarix.Platform;
using Prisarix.Utils.Point3d;

namespace Prisarix.SCS;

public class ScsCanalAutoLink : CwComponent
{
    #region Приватные поля

    private const double AngleTolerance = 0.04363323129985824; // 2,5 градуса

    #endregion

    #region Методы

    public static List<IScsCanal> GetJointCanals(INode node)
    {
        Guard.ThrowIf.Argument.IsNull(node);
        // Segments whose real trace is not an ScsTrace, or whose trace has no canal, are dropped.
        return node.Nodes.OfType<ITraceSegment>().Select(nodeIter => GetTraceCanal(nodeIter.RealTrace as ScsTrace)).Where(canal => canal != null).ToList();
    }

    public static IScsCanal GetTraceCanal(ScsTrace trace) => trace?.Canal;

    public static TFittingType CreateNewFitting<TFittingType>(IAcadObject acadObject) where TFittingType : AcadData
    {
        Guard.ThrowIf.Argument.IsNull(acadObject);
        // Created on the same paper id as the owner and added to its content list; both objects
        // are then marked modified.
        var fittings = acadObject.Net.ObjectFactory.CreateDo<TFittingType>(acadObject.AcId.paperId);
        acadObject.ContentList.Add(fittings);
        fittings.Modify();
        acadObject.Modify();
        return fittings;
    }

    /// <summary>
    /// Angles are in radians, and bendType stays OUT even when false is returned. The tests run in
    /// order, so the equality checks take priority over the ranges, and angles near 180 degrees
    /// return false before they reach the IN45 range.
    /// </summary>
    public static bool GetBendType(double angle, out ScsBendTypeEnum bendType)
    {
        bendType = ScsBendTypeEnum.OUT;

        if (IsAngleEqual(angle, Math.PI))
        {
            return false; //угол = 180 градусов
        }

        if (IsAngleEqual(angle, 0.0))
        {
            return false; //угол = 0 градусов
        }

        if (IsAngleEqual(angle, Math.PI / 2))
        {
            bendType = ScsBendTypeEnum.IN;
            return true; //угол = 90 градусов
        }

        if (IsAngleEqual(angle, 2.356194490192345))
        {
            bendType = ScsBendTypeEnum.OUT45;
            return true; //угол = 135 градусов
        }

        if (angle is >= 2.3125612588924866 and <= Math.PI)
        {
            bendType = ScsBendTypeEnum.IN45; //угол = 135-180 градусов
            return true;
        }

        if (angle is >= 1.5271630954950384 and <= Math.PI)
        {
            bendType = ScsBendTypeEnum.ANGLE; //угол = 90-135 градусов
            return true;
        }

        return false;
    }

    /// <summary>
    /// Compares the absolute difference with AngleTolerance; e.g. 1.60 against PI/2 (about 1.5708)
    /// differs by about 0.029 and counts as equal.
    /// </summary>
    public static bool IsAngleEqual(double fAngle, double sAngle)
    {
        var d = fAngle - sAngle;
        if (d < 0)
        {
            d *= -1;
        }

        if (d <= AngleTolerance)
        {
            return true;
        }

        return false;
    }

    #endregion
}
