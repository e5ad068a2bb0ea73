/*
 * The property returns a List, so callers can change the collection's contents in place.
 */
using System.Collections.Generic;
using Prisarix.SCS;

namespace Prisarix.ObjectLib.WireCommon.Traces.Trace;

public interface IUserCableProvider
{
    List<ScsCustomUserCable> UserCables { get; }
}
