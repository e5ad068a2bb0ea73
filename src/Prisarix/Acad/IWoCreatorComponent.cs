/*
 * Creates wrapper objects of many kinds: complexes, dot fields, plain objects, fittings,
 * connectors, contours, block objects and text elements. Inputs are type ids, Type objects, Ugo
 * data or drawing ids. It also registers rotation-mode types and exposes its creator settings.
 */
using System;
using System.Collections.Generic;
using Prisarix.Utils.Point3d;

namespace Prisarix.Acad;

public interface IWoCreatorComponent
{
    void AddRotationModeType(Type rotationType);
    WoDataCreatorInfo WoDataSettings { get; }

    IWsWoWrapper CreateEmptyComplex(int typeId);
    IWsWoWrapper CreateDotField(int typeId);
    IWsWoWrapper CreateEmptyObject(ObjectId viewId, Type objType);
    IWsWoWrapper CreateEmptyObject(WoUgoData ugoData);
    IWsWoWrapper CreateObject(WoUgoData ugoData);
    IWsWoWrapper AddFitting(bool isDraw, WoUgoData ugoData);
    IWsWoWrapper CreateConnector(Type objType, bool isDrawMode);
    IWsWoWrapper AddCurveConnector(ObjectId selectedCurve);
    /// <summary>
    /// byUserInput defaults to true when omitted.
    /// </summary>
    IWsWoWrapper CreateContour(string dataTypeName, int typeId, bool byUserInput = true);
    /// <summary>
    /// Takes lists of block names, block ids, block data ids and positions; PlaceBlockObject also
    /// takes a center point.
    /// </summary>
    IWsWoWrapper CreateBlockObject(string dataTypeName, int typeId, List<string> blockNames, List<ObjectId> blockIds, List<ObjectId> blockDatas, List<Point3d> blockPositions);
    IWsWoWrapper PlaceBlockObject(string dataTypeName, int typeId, List<string> blockNames, List<ObjectId> blockIds, List<ObjectId> blockDatas, List<Point3d> blockPositions, Point3d center);
    IWsWoWrapper CreateTextElement(string dataTypeName, int typeId);
    IWsWoWrapper CreateTextElementInZeroCoords(string dataTypeName, int typeId);
}
