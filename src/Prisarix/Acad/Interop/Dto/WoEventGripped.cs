/*
 * A native-marshalled event payload holding an object's id and a connection-point index.
 */
using Prisarix.NativeWrappersGenerator;

namespace Prisarix.Acad.Interop.Dto;

[NativeAPI]
public struct WoEventGripped
{
    private readonly ObjectId _woId;
    private readonly int _cpInd;

    public WoEventGripped(ObjectId woId, int cpInd)
    {
        _woId = woId;
        _cpInd = cpInd;
    }
}
