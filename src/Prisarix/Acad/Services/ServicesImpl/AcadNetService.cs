/*
 * Wraps the graph iterator to navigate an AutoCAD net around one object. It finds the object's
 * main joint or all its connection joints, the traces attached at those joints, and the
 * connection-point index linking two objects. Ids from the iterator are opened through the
 * object's own net, and null inputs or null ids give null, empty or -1 results.
 */
using System.Collections.Generic;
using System.Linq;
using Prisarix.Acad.Interop.NativeComponent;
using Prisarix.Acad.Objects;
using Prisarix.Common.Guard;
using Prisarix.Utils;

namespace Prisarix.Acad.Services.ServicesImpl;

/// <summary>Методы работы с сетью АвтоКАДа</summary>
[Component]
public sealed class AcadNetService : IAcadNetService
{
    private readonly IWoHLGraphIterator _woHlGraphIterator;

    public AcadNetService(IWoHLGraphIterator woHlGraphIterator)
    {
        ThrowIf.Argument.IsNull(woHlGraphIterator, nameof(woHlGraphIterator));
        _woHlGraphIterator = woHlGraphIterator;
    }

    /// <inheritdoc />
    public IJointObject? GetMainObjectJoint(IAcadObject obj)
    {
        // A null object or an object with a null id gives null without asking the iterator.
        if (obj is null)
            return null;

        if (obj.AcId.IsNull)
            return null;

        GlobalId outId = default;
        _woHlGraphIterator.GetMainObjectNode(out outId, obj.AcId);
        // The id is opened in the object's own net; anything that is not an IJointObject gives
        // null.
        return obj.Net.OpenObject(outId) as IJointObject;
    }

    /// <inheritdoc />
    public List<IJointObject> GetMainObjectJoints(IAcadObject obj)
    {
        if (obj is null)
            return new List<IJointObject>();

        if (obj.AcId.IsNull)
            return new List<IJointObject>();

        _woHlGraphIterator.GetConnectionNodes(out GlobalId[] outIds, obj.AcId);
        // Ids that do not open as IJointObject become null entries in the list.
        return outIds.Select(jId => obj.Net.OpenObject(jId) as IJointObject)!.ToList();
    }

    /// <inheritdoc />
    public List<IAcadTrace> GetConnectedTraces(IAcadNode nodeObj)
    {
        ThrowIf.Argument.IsNull(nodeObj, nameof(nodeObj));

        var tr = new List<IAcadTrace>();
        List<IJointObject> joints = GetMainObjectJoints(nodeObj);
        foreach (IJointObject jnt in joints)
        {
            // Skips null entries and joints of other types; a trace found at several joints is
            // added once per joint.
            if (jnt is AcadJoint joint)
            {
                _woHlGraphIterator.GetNodeObjects(out GlobalId[] outIds, out _, joint.AcId);
                foreach (var outId in outIds)
                {
                    if (nodeObj.Net.OpenObject(outId) is AcadTrace wt)
                    {
                        tr.Add(wt);
                    }
                }
            }
        }

        return tr;
    }

    /// <inheritdoc />
    public int GetThisObjCpIndConnectedToThatObj(IAcadNode thisObj, IAcadNode thatObj)
    {
        // Either id being null gives -1, the same value as "not connected".
        if (thisObj.AcId.IsNull)
        {
            return -1;
        }
        if (thatObj.AcId.IsNull)
        {
            return -1;
        }

        // Joints are taken from thatObj, and the index is looked up for thisObj, so swapping the
        // arguments changes the question.
        List<IJointObject> joints = GetMainObjectJoints(thatObj);
        foreach (IJointObject jnt in joints)
        {
            if (jnt is AcadJoint joint)
            {
                int cpIndex = _woHlGraphIterator.GetCpIndexByNode(joint.AcId, thisObj.AcId);
                if (cpIndex >= 0)
                {
                    // Returns the first non-negative index in joint order.
                    return cpIndex;
                }
            }
        }

        return -1;
    }
}
