/*
 * Manages an entity's connection points through a private WoConnectionContainer. It adds and
 * removes points, finds them by user index, position or link, and edits their positions, limits,
 * thread ids and links. Points are addressed by IdUniq, and most accessors go through GetCp, which
 * throws ArgumentException for an unknown id. Mutating calls first run Modify, which sets
 * IsModified and asks the owning object to assert write access. When a transform is set, stored
 * positions are local: GetCpPosition maps them out through the matrix, and SetCpPositionByWcs maps
 * world points back through its inverse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Cad.DataContainers;
using Prisarix.Utils.Point3d;

namespace Prisarix.Cad.Impl.DataContainers.Entity.CwWiseObject;

public sealed class WoConnectionController : IWoConnectionController
{
    /// <summary>
    /// The owning entity; it receives empty-point notifications and, when it is also an
    /// ICadCliObject, the write assertions.
    /// </summary>
    private readonly ICadCliEntity _cadObject;

    private WoConnectionContainer ConnData { get; } = new WoConnectionContainer();

    public WoConnectionController(ICadCliEntity cadObject)
    {
        _cadObject = cadObject;
    }

    /// <summary>
    /// Converts the handle in GcHandle to a native pointer; GcHandle has to be allocated before
    /// this is read.
    /// </summary>
    public nint ToIntPtr => GCHandle.ToIntPtr(GcHandle);
    public GCHandle GcHandle { get; set; }

    private void Modify()
    {
        IsModified = true;
        (_cadObject as ICadCliObject)?.AssertWrite();
    }

    private void AppearEmptyConnectionPoint(int id) => _cadObject?.AppearEmptyConnectionPoint(id);

    #region IConnData implement

    /// <summary>
    /// Only another WoConnectionController is accepted, because its private ConnData is what gets
    /// deep-copied.
    /// </summary>
    public void CopyFrom(IWoConnectionController ci)
    {
        Modify();
        if (ci is not WoConnectionController obj)
        {
            throw new Exception("Wrong type of ci");
        }
        ConnData.CopyFrom(obj.ConnData);
    }

    public int AddConnectionPoint(Point3d point, ConnectionType type, int idUser, int linkLimit)
    {
        Modify();
        // Each pair of user id and type must be unique; the same idUser may repeat across
        // different types.
        if (GetCpIndexByUserIndex(idUser, type) != -1)
        {
            throw new ArgumentException("Connection point already exists");
        }
        WoConnectionPoint cp = new WoConnectionPoint {CpPos = point, CpType = type, IdUser = idUser, LinkLimit = linkLimit, IdUniq = GetNewIdUniq()};
        ConnData.ConnectionPoints.Add(cp);
        // The returned IdUniq, not the list position, is the id that every other method takes.
        return cp.IdUniq;
    }

    public void RemConnectionPoint(int ind)
    {
        Modify();
        // GetCpIndex yields the list position; an unknown id is ignored rather than thrown.
        int i = GetCpIndex(ind);
        if (i == -1)
        {
            return;
        }
        ConnData.ConnectionPoints.RemoveAt(i);
    }

    public List<int> GetConnPointList(ConnectionType type)
    {
        // Undefined acts as a wildcard and returns the ids of points of every type.
        return type == ConnectionType.Undefined
            ? ConnData.ConnectionPoints.Select(cp => cp.IdUniq).ToList()
            : ConnData.ConnectionPoints.Where(x => x.CpType == type).Select(cp => cp.IdUniq).ToList();
    }

    public int GetCpIndexByUserIndex(int index, ConnectionType type)
    {
        WoConnectionPoint? cp = ConnData.ConnectionPoints.FirstOrDefault(cp => cp.CpType == type && cp.IdUser == index);
        return cp == null ? -1 : cp.IdUniq;
    }

    public int GetCpIndexByPosition(Point3d point, ConnectionType type)
    {
        // Matches against the transformed position from GetCpPosition using exact equality, so
        // point is compared with world positions.
        WoConnectionPoint? cp = ConnData.ConnectionPoints.FirstOrDefault(cp => cp.CpType == type && GetCpPosition(cp.IdUniq) == point);
        return cp == null ? -1 : cp.IdUniq;
    }

    public int GetCpIndexByLink(Link link)
    {
        // Links are matched with ==, and the first point holding the link wins.
        WoConnectionPoint? cp =
            ConnData.ConnectionPoints.FirstOrDefault(cp => cp.Links.FindIndex(l => l == link) != -1);
        return cp == null ? -1 : cp.IdUniq;
    }

    public int GetUserIndexByCpIndex(int id)
    {
        WoConnectionPoint? cp = ConnData.ConnectionPoints.FirstOrDefault(x => x.IdUniq == id);
        if (cp == null)
        {
            throw new ArgumentException("Not found cp point by cpInd");
        }
        return cp.IdUser;
    }

    public int GetNewCpUserIndex(ConnectionType cptype)
    {
        // Returns the smallest free user index, starting from 1, for the given type; for example,
        // indices 1, 2 and 4 in use give 3.
        int newIndex = 1;
        while (GetCpIndexByUserIndex(newIndex, cptype) != -1)
        {
            ++newIndex;
        }
        return newIndex;
    }

    public bool IsConnectionPoint(int id) => ConnData.ConnectionPoints.FirstOrDefault(cp => cp.IdUniq == id) != null;

    public Point3d GetCpPosition(int id)
    {
        Point3d cpPos = GetCp(id).CpPos;
        if (ConnData.IsTransformMatrix)
        {
            cpPos *= ConnData.TransformMatrix;
        }
        return cpPos;
    }

    public void SetCpPosition(int id, Point3d pos)
    {
        WoConnectionPoint cp = GetCp(id);
        // An unchanged position returns early and leaves IsModified untouched.
        if (cp.CpPos == pos)
        {
            return;
        }
        Modify();
        cp.CpPos = pos;
    }

    public void SetCpPositionByWcs(int id, Point3d pos)
    {
        WoConnectionPoint cp = GetCp(id);
        Point3d newPos = pos;
        if (ConnData.IsTransformMatrix)
        {
            // Maps the world point into the local frame, so that GetCpPosition later returns pos
            // again.
            newPos = pos * ConnData.TransformMatrix.Inverse();
        }
        if (cp.CpPos == newPos)
        {
            return;
        }
        Modify();
        cp.CpPos = newPos;
    }

    public string GetThreadId(int id) => GetCp(id).ThreadId;

    public void SetThreadId(int id, string threadId)
    {
        WoConnectionPoint cp = GetCp(id);
        Modify();
        cp.ThreadId = threadId;
    }

    public int GetCpLimit(int id) => GetCp(id).LinkLimit;

    public void SetCpLimit(int id, int limit)
    {
        WoConnectionPoint cp = GetCp(id);
        if (cp.LinkLimit == limit)
        {
            return;
        }
        Modify();
        cp.LinkLimit = limit;
    }

    public void SetCpSegPosition(int id, int vertexId, double pos)
    {
        WoConnectionPoint cp = GetCp(id);
        Modify();
        cp.CpSegPos = pos;
        cp.CpSegVertexId = vertexId;
    }

    public void GetCpSegPosition(int id, out int vertexId, out double pos)
    {
        WoConnectionPoint cp = GetCp(id);
        vertexId = cp.CpSegVertexId;
        pos = cp.CpSegPos;
    }

    public ConnectionType GetType(int id) => GetCp(id).CpType;

    public bool AddLink(int id, Link link)
    {
        Modify();
        // The point's AddLink returns false for a link already present; IsModified is set either
        // way.
        return GetCp(id).AddLink(link);
    }

    public bool RemLink(int id, Link link)
    {
        Modify();
        WoConnectionPoint cp = GetCp(id);
        bool res = cp.RemoveLink(link);
        // The notification fires whenever the point is left with no links, even if the link was
        // not found, unless DoEmptyCpCheck turned it off.
        if (!cp.IsLinked && ConnData.SendEmptyCpCheckEvent)
        {
            AppearEmptyConnectionPoint(id);
        }
        return res;
    }

    /// <summary>
    /// Returns the point's own list, so changes made through it bypass Modify.
    /// </summary>
    public List<Link> GetLinks(int id) => GetCp(id).Links;

    public bool IsLinked(int id) => GetCp(id).IsLinked;

    public void CheckEmptyLinks()
    {
        if (!ConnData.SendEmptyCpCheckEvent)
        {
            return;
        }
        // Ids are collected into a list first, so handlers run only after enumeration of the
        // points has finished.
        ConnData.ConnectionPoints.Where(cp => !cp.IsLinked).Select(x => x.IdUniq).ToList().ForEach(AppearEmptyConnectionPoint);
    }

    public void DoEmptyCpCheck(bool value) => ConnData.SendEmptyCpCheckEvent = value;

    public void ClearLinks()
    {
        Modify();
        ConnData.ConnectionPoints.ForEach(cp => cp.Links.Clear());
    }

    public bool IsModified { get; set; }

    public bool IsTrueLoaded() => ConnData.IsTrueLoad;

    public void WorkWithNodeRefAsHardPointer(bool isNodeRefHp) => ConnData.IsNodeRefHp = isNodeRefHp;

    public List<ObjectId> NodeIds
    {
        get
        {
            List<ObjectId> ids = new List<ObjectId>();
            // Without hard-pointer mode no ids are reported. Otherwise, the ids of all links on
            // Node and Contain points are gathered, with duplicates kept.
            if (!ConnData.IsNodeRefHp)
            {
                return ids;
            }
            ConnData.ConnectionPoints.ForEach(cp =>
            {
                switch (cp.CpType)
                {
                    case ConnectionType.Node:
                    case ConnectionType.Contain:
                        ids.AddRange(cp.Links.Select(link => link.HpId));
                        break;
                }
            });
            return ids;
        }
    }

    public void SetTransformMatrix(Matrix3d matrix)
    {
        // Copies into the existing matrix; the flag then makes GetCpPosition and
        // SetCpPositionByWcs apply it.
        ConnData.TransformMatrix.SetFromMatrix(matrix);
        ConnData.IsTransformMatrix = true;
    }

    public void SetTransformMatrix(Point3d orig, Point3d xAxis, Point3d yAxis, Point3d zAxis)
    {
        ConnData.TransformMatrix.SetToCoordinateSystem(orig, xAxis, yAxis, zAxis);
        ConnData.IsTransformMatrix = true;
    }

    public bool GetTransformMatrix(out Matrix3d matrix)
    {
        // The caller always gets its own Matrix3d; it stays freshly constructed when no transform
        // is set.
        matrix = new Matrix3d();
        if (ConnData.IsTransformMatrix)
        {
            matrix.SetFromMatrix(ConnData.TransformMatrix);
        }
        return ConnData.IsTransformMatrix;
    }

    public bool GetTransformMatrix(out Point3d orig, out Point3d xAxis, out Point3d yAxis, out Point3d zAxis)
    {
        // Without a transform, the axes come from a freshly constructed Matrix3d; the return value
        // tells the caller which case applied.
        Matrix3d matrix = ConnData.IsTransformMatrix ? ConnData.TransformMatrix : new Matrix3d();
        matrix.GetCoordinateSystem(out orig, out xAxis, out yAxis, out zAxis);
        return ConnData.IsTransformMatrix;
    }

    #endregion

    #region Private methods

    private WoConnectionPoint GetCp(int id)
    {
        WoConnectionPoint? cp = ConnData.ConnectionPoints.FirstOrDefault(x => x.IdUniq == id);
        if (cp == null)
        {
            throw new ArgumentException("Not found cp point by cpInd");
        }
        return cp;
    }

    private int GetCpIndex(int ind) => ConnData.ConnectionPoints.FindIndex(x => x.IdUniq == ind);

    private int GetNewIdUniq()
    {
        // Starting at -1 makes the first id 0. The result is the maximum plus 1, so ids 0 and 3
        // give 4, and removing the highest point lets its id be issued again.
        int res = -1;
        foreach (WoConnectionPoint cp in ConnData.ConnectionPoints)
        {
            if (cp.IdUniq > res)
            {
                res = cp.IdUniq;
            }
        }
        return res + 1;
    }

    #endregion

    /// <summary>
    /// Exposes the live container instance, not a copy.
    /// </summary>
    public object DataContainer => ConnData;
}
