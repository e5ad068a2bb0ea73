/*
 * Reads and writes a WoConnectionContainer through a filer as a point count, then the IsNodeRefHp
 * flag, then each point's fields and links. The stream has no tags, so DataIn and DataOut must
 * keep exactly the same field order. The flag and each point's type together decide whether links
 * are stored as hard or soft pointer ids. On read, versionId selects the older layouts for thread
 * ids and soft links.
 */
using System;
using JetBrains.Annotations;
using Prisarix.Acad;
using Prisarix.Cad.CadDataSerialization;
using Prisarix.Cad.Impl.DataContainers.DataSerializer;
using Prisarix.Utils;

namespace Prisarix.Cad.Impl.DataContainers.Entity.CwWiseObject;

[Component]
public sealed class WoConnectionContainerSerializer : DataSerializer<WoConnectionContainer>, IWoConnectionContainerSerializer
{
    public override ErrCode DataIn(IDataObjectFiler filer, WoConnectionContainer data, int versionId)
    {
        int count = filer.ReadInt();
        // The flag is read before any point because LoadConnectionPoint uses it to choose the
        // pointer kind for every link.
        data.IsNodeRefHp = filer.ReadBool();
        // Existing points are dropped so that a load replaces the list rather than appending to
        // it.
        data.ConnectionPoints.Clear();
        for (int i = 0; i < count; ++i)
        {
            WoConnectionPoint cp = new WoConnectionPoint();
            LoadConnectionPoint(filer, data, cp, versionId);
            data.ConnectionPoints.Add(cp);
        }
        return filer.FilerStatus();
    }

    public override ErrCode DataOut(IDataObjectFiler filer, WoConnectionContainer data)
    {
        filer.WriteInt(data.ConnectionPoints.Count);
        filer.WriteBool(data.IsNodeRefHp);
        foreach (WoConnectionPoint cp in data.ConnectionPoints)
        {
            SaveConnectionPoint(filer, data, cp);
        }
        return filer.FilerStatus();
    }

    private void LoadConnectionPoint(IDataObjectFiler filer, WoConnectionContainer data, WoConnectionPoint cp, int versionId)
    {
        cp.CpPos = filer.ReadPoint();
        cp.CpType = (ConnectionType)filer.ReadInt();
        cp.IdUniq = filer.ReadInt();
        cp.IdUser = filer.ReadInt();
        // This int is the placeholder that DataOut writes as 1; it is read and dropped only to
        // keep the stream aligned.
        filer.ReadInt();
        cp.LinkLimit = filer.ReadInt();
        cp.CpSegVertexId = filer.ReadInt();
        cp.CpSegPos = filer.ReadDouble();
        // Likewise, this is the bool that DataOut always writes as false; it is read and
        // discarded.
        filer.ReadBool();
        // Streams with versionId up to 11 carry no ThreadId, so the point keeps its empty default.
        if (versionId > 11)
        {
            cp.ThreadId = filer.ReadStr();
        }
        int linksCount = filer.ReadInt();
        cp.Links.Clear();
        bool isHp = false;
        // With IsNodeRefHp true, a Node or Contain point reads its links as hard pointers.
        // Undefined, Contact and Vertex points use soft pointers, and any other type value throws.
        // With the flag false, every point uses soft pointers.
        if (data.IsNodeRefHp)
        {
            switch (cp.CpType)
            {
                case ConnectionType.Undefined:
                case ConnectionType.Contact:
                case ConnectionType.Vertex:
                    break;
                case ConnectionType.Node:
                case ConnectionType.Contain:
                    isHp = true;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        for (int i = 0; i < linksCount; ++i)
        {
            Link link = LoadLink(filer, data, isHp, versionId);
            ObjectId id = link.HpId;
            // Links whose id comes back null are dropped, so a point can load with fewer links
            // than linksCount.
            if (!id.IsNull)
            {
                cp.Links.Add(link);
            }
        }
    }

    private void SaveConnectionPoint([NotNull] IDataObjectFiler filer, [NotNull] WoConnectionContainer data, [NotNull] WoConnectionPoint cp)
    {
        filer.WritePoint(cp.CpPos);
        filer.WriteInt((int)cp.CpType);
        filer.WriteInt(cp.IdUniq);
        filer.WriteInt(cp.IdUser);
        filer.WriteInt(1);//Для старых версий оставлено.
        filer.WriteInt(cp.LinkLimit);
        filer.WriteInt(cp.CpSegVertexId);
        filer.WriteDouble(cp.CpSegPos);
        filer.WriteBool(false);
        filer.WriteStr(cp.ThreadId);
        Int32 linkCount = cp.Links.Count;
        filer.WriteInt(linkCount);
        // This must pick the same pointer kind as LoadConnectionPoint, or the saved links cannot
        // be read back.
        bool isHp = false;
        if (data.IsNodeRefHp)
        {
            switch (cp.CpType)
            {
                case ConnectionType.Node:
                case ConnectionType.Contain:
                    isHp = true;
                    break;
            }
        }
        cp.Links.ForEach(link => SaveLink(filer, link, isHp));
    }

    private void SaveLink(IDataObjectFiler filer, Link link, bool isHp)
    {
        filer.WriteInt(link.CpInd);
        if (isHp)
        {
            filer.WriteHardPointerId(link.HpId);
        }
        else
        {
            filer.WriteSoftPointerId(link.HpId);
        }
    }

    private Link LoadLink(IDataObjectFiler filer, WoConnectionContainer data, bool isHp, int versionId)
    {
        int cpInd = filer.ReadInt();
        ObjectId id;
        if (isHp)
        {
            id = filer.ReadHardPointerId();
            if (id.IsNull)
            {
                // A null hard pointer marks the whole container as not fully loaded; the
                // controller reports this through IsTrueLoaded.
                data.IsTrueLoad = false;
            }
        }
        else
        {
            // Before version 15, soft links were stored as raw handles, which the filer resolves
            // to ids.
            if (versionId < 15)
            {
                HandleId handle = filer.ReadHandle();
                id = filer.GetObjectIdByHandle(handle);
            }
            else
            {
                id = filer.ReadSoftPointerId();
            }
        }
        return new Link(filer.GetHandleById(id), cpInd, id);
    }
}
