using System;
using System.Collections.Generic;

namespace Prisarix.Acad;

/// <summary>
/// Builds plan nodes from symbol library data; both methods return a list, so one request can yield
/// several nodes.
/// </summary>
public interface IAcadNodeFromUgoCreator
{
    /// <summary>
    /// With no <paramref name="objType"/> the whole symbol library is offered.
    /// </summary>
    List<IAcadNode> CreateFromUgoBase(IAcadNet net, Type objType = null, bool isShowDbAgent = false);
    List<IAcadNode> CreateByUgoData(IAcadNet net, WoUgoData ugoData);
}
