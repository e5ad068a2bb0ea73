using System;
using System.Collections.Generic;

namespace Prisarix.Acad;

/// <summary>
/// Builds plan nodes from symbol library data; both methods return a list, so one request can yield
/// several nodes.
/// </summary>
public interface IAcadNodeFromUgoCreator
{
    List<IAcadNode> CreateFromUgoBase(IAcadNet net, Type objType, bool isShowDbAgent);
    List<IAcadNode> CreateByUgoData(IAcadNet net, WoUgoData ugoData);
}
