/*
 * Declares a placed node in the drawing. It merges the object, tree, net, area and view contracts
 * and adds its own members: binding to a wrapper, layer and scale, rotating and moving, and
 * connection points found by index, type or position. Symbol data and extents are read through an
 * ErrCode result with out parameters.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Prisarix.Acad.Cad.CadObjects;
using Prisarix.Acad.Objects;
using Prisarix.Common.Nets;
using Prisarix.CAE.Model.Markers;
using Prisarix.Data;
using Prisarix.Kit.Reflection;
using Prisarix.Studio.Tree;
using Prisarix.Utils.Point3d;
using System;

namespace Prisarix.Acad;

public interface IAcadNode : IAcadMasterSlaveObject, IAcadObject, INode, IRefToDb, IItemContainerOwner,
    INotifyPropertyChanged, I3DObjectView, IComparable, IMarkableObject, IExtensionableObject, ISaveObject, INetObject,
    IAreaObject,
    IComplexOwnerProvider, IObjectView
{
    void Attach(IWsWoWrapper woWrap);
    string LayerName { get; set; }
    WiseObjectType WiseObjectType { get; }
    GlobalId UgoId { get; }
    void OnSave(IObjectData wo);

    /// <summary>
    /// Returns the connection points as positions, while GetConnPointList returns them as integer
    /// indices.
    /// </summary>
    List<Point3d> GetConnectionPoints();

    /// <summary>
    /// Returns indices of the connection points that match the given connection type.
    /// </summary>
    int[] GetConnPointList(ConnectionType conType);

    Point3d GetUgoRotation();

    /// <summary>
    /// Rotate Ugo.
    /// </summary>
    /// <param name="angle">Angle of rotation.</param>
    /// <param name="rotAxe">Vector of axe rotation.</param>
    void Rotate(double angle, Point3d rotAxe);

    void MoveToPosition(Point3d point);
    ErrCode GetUgoData(out WoUgoData data);

    /// <summary>
    /// Ugo Layer.
    /// </summary>
    AcadSystemLayer Layer { get; }

    ErrCode GetWoExtensions(out Point3d min, out Point3d max);

    double ScaleFactor { get; set; }
    bool GetMainCpInfo(out Point3d pos, out int cpIndex);

    bool IsLinked(int cpInd);

    /// <summary>
    /// GetCpIndexByPosition and GetCpPosition convert between a connection point's position and its
    /// index.
    /// </summary>
    int GetCpIndexByPosition(Point3d pos);

    Point3d GetCpPosition(int index);
}
